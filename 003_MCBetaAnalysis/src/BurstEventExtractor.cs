/*
 * Turns detected burst events into a CSV of smoothed firing-rate windows, one row per burst, each
 * window centred on either the burst's start time or its peak time. SaveBurstEventsAsCSV opens the
 * file and asks GetDataStrList for every row. GetDataStrList builds a header of time offsets, then
 * calls ExtractBurstEvents once for each requested trace that is marked as analyzed. All data
 * comes from the shared DataManager.Instance, so the burst, firing-rate and input data must
 * already be filled in before saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// The Mode for burst event extraction of detected burst events.
    /// </summary>
    public enum BurstEventExtractionMode
    {
        /// <summary>
        /// Start time.
        /// </summary>
        StartTime,
        /// <summary>
        /// Peak time.
        /// </summary>
        PeakTime,
    }

    /// <summary>
    /// Holds the extraction settings, a centring mode and a half window width, that every export
    /// made by this instance uses.
    /// </summary>
    public class BurstEventExtractor
    {
        #region Variables
        /// <summary>
        /// Defaults to StartTime, the enum's first value, until it is set.
        /// </summary>
        private BurstEventExtractionMode m_burstEventExtractionMode;
        /// <summary>
        /// The window spans this many ms before and after the centre, so the default of 1000 gives
        /// a 2000 ms window.
        /// </summary>
        private int m_halfDuration = 1000;
        #endregion

        #region Properties

        /// <summary>
        /// The mode for burst event extraction.
        /// </summary>
        public BurstEventExtractionMode BurstEventExtractionMode
        {
            get { return m_burstEventExtractionMode; }
            set { m_burstEventExtractionMode = value; }
        }

        /// <summary>
        /// The duration between the center and each edge of the extraction range. Unit: ms.
        /// </summary>
        public int HalfDuration
        {
            get { return m_halfDuration; }
            set { m_halfDuration = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Constructor.
        /// </summary>
        public BurstEventExtractor()
        {
        }

        /// <summary>
        /// Saves the burst events at the specified file path.
        /// </summary>
        /// <param name="filePath"></param>
        public void SaveBurstEventsAsCSV(string filePath, int[] traceList, int binWidth)
        {
            // Every failure, including one raised while the rows are being built, is rethrown as
            // an MCBAException carrying one generic message, and the original exception is
            // dropped.
            try
            {
                // Passing false overwrites any existing file; the file is created before any row
                // is computed, so a failure while rows are built can leave it empty or partly
                // written.
                using (StreamWriter writer = new StreamWriter(filePath, false))
                {
                    List<string[]> dataStrList = GetDataStrList(traceList, binWidth);
                    for (int i = 0; i < dataStrList.Count; i++)
                    {
                        string[] strArray = dataStrList[i];
                        // Null cells, such as those in the blank separator rows, are joined as
                        // empty text, so those rows come out as bare commas.
                        string strElements = string.Join(",", strArray);
                        writer.WriteLine(strElements);
                    }
                }
            }
            catch (Exception)
            {
                throw new MCBAException("Cannot create a file.");
            }
        }

        /// <summary>
        /// Calculates list of firing rate data in each trace. This data is stored in a list of string. Unit of firing rate is spikes per second.
        /// </summary>
        /// <param name="traceList"> Numbers of traces to be listed. </param>
        /// <param name="binWidth"> Bin Width of histogram. Unit: ms. </param>
        /// <returns></returns>
        private List<string[]> GetDataStrList(int[] traceList, int binWidth)
        {
            // Row 0 is the header; trace rows follow in the order of traceList.
            List<string[]> dataStrList = new List<string[]>();

            // Integer division truncates: with half 1000 and bin 100 this gives 2000/100+1 = 21
            // points, and with bin 300 it gives 6+1 = 7 points.
            int numDataPoints = m_halfDuration * 2 / binWidth + 1;

            // The two label columns come first, followed by one column per time point.
            string[] headerStrArray = new string[2 + numDataPoints];
            headerStrArray[0] = "trace #";
            headerStrArray[1] = "burst #";
            for (int j = 0; j < numDataPoints; j++)
            {
                // Offsets run from -halfDuration in steps of binWidth, e.g. -1000, -900, ..., 1000
                // for a bin of 100; with a bin of 300 they end at 800.
                int time = m_halfDuration * -1 + binWidth * j;
                headerStrArray[2 + j] = time.ToString();
            }
            dataStrList.Add(headerStrArray);

            List<TraceBurstData> traceBurstDataList = DataManager.Instance.BurstData.TraceBurstDataList;
            bool[] analyzedTraces = DataManager.Instance.InputData.DataParameters.AnalyzedTraces;

            for (int traceIndex = 0; traceIndex < traceList.Length; traceIndex++)
            {
                int traceNum = traceList[traceIndex];
                // Trace numbers are 1-based, so number n reads analyzedTraces[n-1]; traces that
                // are not analyzed add no rows at all, not even a separator.
                if (analyzedTraces[traceNum - 1] == true)
                {
                    ExtractBurstEvents(dataStrList, traceNum - 1, binWidth, 2, numDataPoints);
                }
            }
            return dataStrList;
        }

        /// <summary>
        /// Adds one row per burst of the trace, then one empty separator row; traceNumMinusOne is
        /// the 0-based trace index.
        /// </summary>
        private void ExtractBurstEvents(List<string[]> strDataList, int traceNumMinusOne, int binWidth, int numLabelColumns, int numDataPoints)
        {
            // One smoothed rate value per bin of the trace; the window indices below read from
            // this array.
            double[] smoothRateList = DataManager.Instance.FiringRateData.SmoothedTotalChFiringRateList[traceNumMinusOne];
            List<BurstEventData> burstEventDataList = DataManager.Instance.BurstData.TraceBurstDataList[traceNumMinusOne].BurstEventDataList;
            double startTime = DataManager.Instance.InputData.DataParameters.TraceStartTimeList[traceNumMinusOne];
            // Last valid bin index; for a 10000 ms trace with 100 ms bins it is 99.
            int maxDataIndex = (int)(DataManager.Instance.InputData.DataParameters.TraceDuration / binWidth) - 1;

            for (int burstIndex = 0; burstIndex < burstEventDataList.Count; burstIndex++)
            {
                BurstEventData burstEventData = burstEventDataList[burstIndex];
                // If the mode matches neither case the centre stays 0.
                double time = 0;
                switch (m_burstEventExtractionMode)
                {
                    case BurstEventExtractionMode.StartTime:
                        time = burstEventData.EventStartTime;
                        break;
                    case BurstEventExtractionMode.PeakTime:
                        time = burstEventData.EventPeakTime;
                        break;
                    default:
                        break;
                }

                string[] dataStrings = new string[numLabelColumns + numDataPoints];
                // Label columns show the 1-based trace number and the 1-based burst number.
                dataStrings[0] = (traceNumMinusOne + 1).ToString();
                dataStrings[1] = (burstIndex + 1).ToString();

                // Converts the window start into a bin index relative to the trace's own start
                // time: a burst at 5000 ms in a trace starting at 0, with half 1000 and bin 100,
                // gives floor(4000/100) = 40, so bins 40 to 60 are read.
                int startIndex = (int)Math.Floor((time - m_halfDuration - startTime) / binWidth);
                for (int i = 0; i < numDataPoints; i++)
                {
                    int dataIndex = startIndex + i;
                    // Window bins that fall before the trace start or past its end are left as
                    // empty cells rather than being clamped.
                    if (dataIndex >= 0 && dataIndex <= maxDataIndex)
                    {
                        // NaN rates are written as empty cells, and other values use invariant
                        // culture so that the decimal point never clashes with the comma
                        // delimiter.
                        dataStrings[numLabelColumns + i] = double.IsNaN(smoothRateList[dataIndex]) ? string.Empty : smoothRateList[dataIndex].ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        dataStrings[numLabelColumns + i] = string.Empty;
                    }
                }
                // Each burst row has the same width as the header.
                strDataList.Add(dataStrings);
            }
            // This all-null row separates one trace's block from the next and is written even when
            // the trace has no bursts.
            strDataList.Add(new string[numLabelColumns + numDataPoints]);
        }

        #endregion

    }

}
