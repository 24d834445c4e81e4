/*
 * Fills DataTables with analysis results taken from the shared DataManager.Instance. The summary
 * table gets a general block, with the overall mean firing rate, burst counts and burst rate,
 * followed by one statistics block each for interburst interval, peak rate, duration and spikes
 * per burst. Each block has a total row and then one row per listed trace. The individual table
 * gets two header rows and then one row per burst, with per-channel spike counts and per-channel
 * intervals. Every row is written through SetRow or the same null/NaN filter, and RoundValue turns
 * numbers into text, optionally with two decimals.
 */
using System.Collections.Generic;
using System.Data;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// The Summary of analysis results data.
    /// </summary>
    public class SummaryData
    {
        /// <summary>
        /// These two tables are set either by the property setters or by the sizing constructor.
        /// </summary>
        private DataTable m_summaryResultsTable;
        private DataTable m_individualResultsTable;

        /// <summary>
        /// The table of summary result.
        /// </summary>
        public DataTable SummaryResultsTable { get => m_summaryResultsTable; set => m_summaryResultsTable = value; }

        /// <summary>
        /// The table of individual result.
        /// </summary>
        public DataTable IndividualResultsTable { get => m_individualResultsTable; set => m_individualResultsTable = value; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SummaryData()
        {
        }

        /// <summary>
        /// Only creates empty tables: the summary table gets as many columns as the given table's
        /// inner table has, the individual table gets 7 columns, and no rows are added.
        /// </summary>
        public SummaryData(SummaryResultsTable summaryResultsTable)
        {
            m_summaryResultsTable = new DataTable("SummaryResultsTable");
            for (int i = 0; i < summaryResultsTable._summaryResultsTable.Columns.Count; i++)
            {
                m_summaryResultsTable.Columns.Add();
            }
            m_individualResultsTable = new DataTable("IndividualResultsTable");
            for (int i = 0; i < 7; i++)
            {
                m_individualResultsTable.Columns.Add();
            }
        }

        #region Methods for summary results table

        /// <summary>
        /// Appends rows to the given table in a fixed order: the general block, then interburst
        /// interval, peak, duration and spikes; the table needs at least 5 columns, because each
        /// row writes up to index 4.
        /// </summary>
        public void CreateSummaryResultsTable(DataTable dataTable, int[] traceList, bool isRounded)
        {
            FiringRateData firingRateData = DataManager.Instance.FiringRateData;
            BurstDataClass burstDataClass = DataManager.Instance.BurstData;
            bool[] analyzedTraces = DataManager.Instance.InputData.DataParameters.AnalyzedTraces;

            WriteGeneralStatsToTable(firingRateData, burstDataClass, traceList, analyzedTraces, dataTable, isRounded);
            WriteTraceStatsToTable(BurstEventDataType.InterBurstInterval, burstDataClass, traceList, analyzedTraces, dataTable, isRounded);
            WriteTraceStatsToTable(BurstEventDataType.EventPeakRate, burstDataClass, traceList, analyzedTraces, dataTable, isRounded);
            WriteTraceStatsToTable(BurstEventDataType.EventDuration, burstDataClass, traceList, analyzedTraces, dataTable, isRounded);
            WriteTraceStatsToTable(BurstEventDataType.EventSpikes, burstDataClass, traceList, analyzedTraces, dataTable, isRounded);
        }

        /// <summary>
        /// Its ordinals double as indices into the stats arrays: total 0, mean 1, SD 2, median 3;
        /// SEM is read further down at the literal index 4.
        /// </summary>
        enum StatsType { total, mean, SD, median }

        private void WriteGeneralStatsToTable(FiringRateData firingRateData, BurstDataClass burstDataClass, int[] traceList, bool[] analyzedTraces, DataTable dataTable, bool isRounded)
        {
            // The "\r" inside each label places a line break inside the header cell.
            SetRow(dataTable, "trace #", "ASDR\r(spikes/s)", "number of bursts\r(bursts)", "burst rate\r(bursts/min)", "total spikes in\rbursts (spikes)");
            // The total row uses the aggregates stored across all traces, so it does not depend on
            // which traces appear in traceList.
            SetRow(dataTable, "total", RoundValue(firingRateData.MeanTotalChFiringRate, isRounded), burstDataClass.NumBurstEvents, RoundValue(burstDataClass.BurstRate, isRounded), burstDataClass.EventSpikesStats[(int)StatsType.total]);
            double[] firingRates = firingRateData.MeanTotalChFiringRateInTrace;
            List<TraceBurstData> traceBurstDataList = burstDataClass.TraceBurstDataList;

            for (int traceIndex = 0; traceIndex < traceList.Length; traceIndex++)
            {
                int traceNum = traceList[traceIndex];
                // traceList holds 1-based trace numbers; a trace that is not analyzed still gets a
                // row, but that row holds only its number.
                if (analyzedTraces[traceNum - 1] == true)
                {
                    TraceBurstData traceBurstData = traceBurstDataList[traceNum - 1];
                    SetRow(dataTable, traceNum.ToString(), RoundValue(firingRates[traceNum - 1], isRounded), traceBurstData.NumBurstEvents, RoundValue(traceBurstData.BurstRate, isRounded), traceBurstData.EventSpikesStats[(int)StatsType.total]);
                }
                else
                {
                    SetRow(dataTable, traceNum.ToString());
                }
            }
        }

        private void WriteTraceStatsToTable(BurstEventDataType dataType, BurstDataClass burstDataClass, int[] traceList, bool[] analyzedTraces, DataTable dataTable, bool isRounded)
        {
            // A type without a case keeps the empty string, which is not null, so the block's
            // title row gets an empty cell.
            string strHeader = "";
            switch (dataType)
            {
                case BurstEventDataType.EventPeakRate:
                    strHeader = "peak (spikes/s)";
                    break;
                case BurstEventDataType.EventDuration:
                    strHeader = "duration (ms)";
                    break;
                case BurstEventDataType.EventSpikes:
                    strHeader = "spikes in a burst (spikes)";
                    break;
                case BurstEventDataType.InterBurstInterval:
                    strHeader = "interburst interval (ms)";
                    break;
                default:
                    break;
            }
            SetRow(dataTable, strHeader);
            SetRow(dataTable, "trace #", "mean", "SD", "SEM", "median");

            // The columns are laid out as mean, SD, SEM and median, taken from indices 1, 2, 4 and
            // 3 of the returned array.
            double[] analysisResults = burstDataClass.GetStats(dataType);
            SetRow(dataTable, "total", RoundValue(analysisResults[(int)StatsType.mean], isRounded), RoundValue(analysisResults[(int)StatsType.SD], isRounded), RoundValue(analysisResults[4], isRounded), RoundValue(analysisResults[(int)StatsType.median], isRounded));

            List<TraceBurstData> traceBurstDataList = burstDataClass.TraceBurstDataList;
            for (int traceIndex = 0; traceIndex < traceList.Length; traceIndex++)
            {
                int traceNum = traceList[traceIndex];
                if (analyzedTraces[traceNum - 1] == true)
                {
                    TraceBurstData traceBurstData = traceBurstDataList[traceNum - 1];
                    // Per-trace stats come from that trace's own data and use the same index
                    // layout as the total row.
                    analysisResults = traceBurstData.GetStats(dataType);
                    SetRow(dataTable, traceNum.ToString(), RoundValue(analysisResults[(int)StatsType.mean], isRounded), RoundValue(analysisResults[(int)StatsType.SD], isRounded), RoundValue(analysisResults[4], isRounded), RoundValue(analysisResults[(int)StatsType.median], isRounded));
                }
                else
                {
                    SetRow(dataTable, traceNum.ToString());
                }
            }

        }
        #endregion

        #region Methods for individual results table
        /// <summary>
        /// Appends NUM_GENERAL_ITEMS + 2 * numChannels columns to whatever columns the table
        /// already has, writes two header rows, and then adds one row per burst of each analyzed
        /// trace in traceList.
        /// </summary>
        public void CreateIndividualResultsTable(DataTable dataTable, int[] traceList, bool isRounded)
        {
            int numChannels = DataManager.Instance.InputData.DataParameters.NumChannels;
            // Add as many columns as necessary
            for (int i = 0; i < ConstProvider.NUM_GENERAL_ITEMS + numChannels * 2; i++)
            {
                dataTable.Columns.Add();
            }

            // The two header rows occupy rows 0 and 1, which is why the separator test below
            // compares the row count with 2.
            SetFirstHeader(dataTable);
            SetSecondHeader(dataTable);

            BurstDataClass burstDataClass = DataManager.Instance.BurstData;
            List<TraceBurstData> traceBurstDataList = burstDataClass.TraceBurstDataList;
            bool[] analyzedTraces = DataManager.Instance.InputData.DataParameters.AnalyzedTraces;

            for (int traceIndex = 0; traceIndex < traceList.Length; traceIndex++)
            {
                int traceNum = traceList[traceIndex];
                if (analyzedTraces[traceNum - 1] == true)
                {
                    List<BurstEventData> burstEventDataList = traceBurstDataList[traceNum - 1].BurstEventDataList;

                    // Adds a blank separator before a trace's bursts unless only the headers exist
                    // so far; traces with no bursts add nothing, so no blank row appears twice in
                    // a row.
                    if (burstEventDataList.Count > 0 && dataTable.Rows.Count > 2)
                    {
                        // With no elements SetRow adds a row in which every cell is empty.
                        SetRow(dataTable); // Insert blank row except for first place.
                    }
                    for (int burstIndex = 0; burstIndex < burstEventDataList.Count; burstIndex++)
                    {
                        BurstEventData burstEventData = burstEventDataList[burstIndex];
                        WriteDataToTable(dataTable, traceNum, burstIndex + 1, burstEventData, DataManager.Instance.InputData.DataParameters.NumChannels, isRounded);
                    }
                }
            }
        }

        private void SetFirstHeader(DataTable dataTable)
        {
            int numChannels = DataManager.Instance.InputData.DataParameters.NumChannels;

            // Cells without a label stay null and are skipped below, so they stay empty in the
            // row.
            object[] stringArray = new object[ConstProvider.NUM_GENERAL_ITEMS + numChannels * 2];
            stringArray[0] = "trace #";
            stringArray[1] = "burst #";
            stringArray[2] = "start time\r(ms)";
            stringArray[3] = "interburst\rinterval (ms)";
            stringArray[4] = "peak\r(spikes/s)";
            stringArray[5] = "duration\r(ms)";
            stringArray[6] = "spikes in a burst (spikes)";
            // Placed just past the per-channel spike-count columns, as the label over the block of
            // interval columns.
            stringArray[6 + numChannels + 1] = "interval between 1st and last spike (ms)";

            DataRow row = dataTable.NewRow();
            for (int i = 0; i < stringArray.Length; i++)
            {
                if (stringArray[i] != null)
                {
                    row[i] = stringArray[i];
                }
            }
            dataTable.Rows.Add(row);
        }

        private void SetSecondHeader(DataTable dataTable)
        {
            int numChannels = DataManager.Instance.InputData.DataParameters.NumChannels;
            // The nulls for 0 to 5 leave those cells empty; under the first header this row labels
            // only the spike column "All" and then the two per-channel blocks.
            object[] stringArray = new object[ConstProvider.NUM_GENERAL_ITEMS + numChannels * 2];
            stringArray[0] = null;
            stringArray[1] = null;
            stringArray[2] = null;
            stringArray[3] = null;
            stringArray[4] = null;
            stringArray[5] = null;
            stringArray[6] = "All";
            for (int i = 0; i < numChannels; i++)
            {
                // Channel labels are 1-based, e.g. ch1 to ch4 for four channels, and the second
                // loop repeats them for the interval block.
                stringArray[ConstProvider.NUM_GENERAL_ITEMS + i] = "ch" + (i + 1).ToString();
            }
            for (int i = 0; i < numChannels; i++)
            {
                stringArray[ConstProvider.NUM_GENERAL_ITEMS + numChannels + i] = "ch" + (i + 1).ToString();
            }
            
            DataRow row = dataTable.NewRow();
            for (int i = 0; i < stringArray.Length; i++)
            {
                if (stringArray[i] != null)
                {
                    row[i] = stringArray[i];
                }
            }
            dataTable.Rows.Add(row);
        }

        private void WriteDataToTable(DataTable dataTable, int traceNum, int burstNum, BurstEventData burstEventData, int numChannels, bool isRounded)
        {
            object[] elementArray = new object[ConstProvider.NUM_GENERAL_ITEMS + numChannels * 2];
            elementArray[0] = traceNum.ToString();
            elementArray[1] = burstNum.ToString();
            // Times, rates and intervals go through RoundValue; the spike counts are written as
            // raw numbers.
            elementArray[2] = RoundValue(burstEventData.EventStartTime, isRounded);
            elementArray[3] = RoundValue(burstEventData.InterBurstInterval, isRounded);
            elementArray[4] = RoundValue(burstEventData.EventPeakRate, isRounded);
            elementArray[5] = RoundValue(burstEventData.EventDuration, isRounded);
            elementArray[6] = burstEventData.EventSpikes;
            // Reads numChannels entries, so the per-channel arrays must hold at least that many
            // values.
            int[] numChSpikes = burstEventData.NumBurstSpikesByChannel;
            for (int i = 0; i < numChannels; i++)
            {
                elementArray[ConstProvider.NUM_GENERAL_ITEMS + i] = numChSpikes[i];
            }

            double[] maxInterSpikeIntervals = burstEventData.MaxInterSpikeIntervalByChannel;
            for (int i = 0; i < numChannels; i++)
            {
                elementArray[ConstProvider.NUM_GENERAL_ITEMS + numChannels + i] = RoundValue(maxInterSpikeIntervals[i], isRounded);
            }

            DataRow row = dataTable.NewRow();
            double notANumber = double.NaN;
            for (int i = 0; i < elementArray.Length; i++)
            {
                // A cell is left empty when its value is null or when its text equals the text of
                // NaN in the current culture, so NaN results appear as blank cells.
                if (elementArray[i] != null && elementArray[i].ToString() != notANumber.ToString())
                {
                    row[i] = elementArray[i];
                }
            }

            dataTable.Rows.Add(row);
        }

        /// <summary>
        /// Sets a row of the data table.
        /// </summary>
        private void SetRow(DataTable dataTable, params object[] elements)
        {
            // Elements fill columns from 0 upward; passing more elements than the table has
            // columns makes the row indexer throw.
            DataRow row = dataTable.NewRow();
            double notANumber = double.NaN;
            for (int i = 0; i < elements.Length; i++)
            {
                if (elements[i] != null && elements[i].ToString() != notANumber.ToString())
                {
                    row[i] = elements[i];
                }
            }
            dataTable.Rows.Add(row);
        }

        /// <summary>
        /// Rounds the value with keeping the two fixed decimal points.
        /// </summary>
        /// <param name="value"> A value to be rounded. </param>
        /// <param name="enabled"> A boolean value indicates whether the value is rounded or not. </param>
        /// <returns> A string of rounded value. </returns>
        private string RoundValue(double value, bool enabled)
        {
            if (enabled)
            {
                // Uses the current culture with two fixed decimals, e.g. 3.14159 becomes "3.14",
                // while the decimal separator follows the culture.
                return value.ToString("f2");
            }
            else
            {
                // Non-NaN values use invariant culture; NaN uses the current culture, so it
                // matches the NaN text test in SetRow and ends up as a blank cell.
                return double.IsNaN(value) ? value.ToString() : value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        #endregion

    }
}
