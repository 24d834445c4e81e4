/*
 * Holds the burst detection results for every trace and turns them into summary numbers and a
 * spike table. The constructor makes one TraceBurstData slot per trace counted in the shared
 * DataManager input. BurstDetector later replaces these slots by trace number minus one, so this
 * object must be built after the trace count is known. Event count, burst rate and the five-value
 * statistics all walk the same list on each read, so they reflect whichever slots are filled at
 * that moment. The spike table reads spike times back from the input data, limited to each stored
 * burst's time window.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MultiChBurstAnalysis
{
    public class BurstDataClass
    {
        /// <summary>
        /// Detection settings from the latest BurstDetector.GetBurstData call; one set is kept for
        /// all traces, so earlier traces may have been detected with other values.
        /// </summary>
        private DetectionMethod m_detectionMethod;
        private double m_startThreshold;
        private double m_endThreshold;
        private int m_numBinsForSmoothing;
        private List<TraceBurstData> m_traceBurstDataList;

        public DetectionMethod DetectionMethod
        {
            get { return m_detectionMethod; }
            set { m_detectionMethod = value; }
        }
        public double StartThreshold
        {
            get { return m_startThreshold; }
            set { m_startThreshold = value; }
        }
        public double EndThreshold
        {
            get { return m_endThreshold; }
            set { m_endThreshold = value; }
        }
        public int NumBinsForSmoothing
        {
            get { return m_numBinsForSmoothing; }
        }

        public List<TraceBurstData> TraceBurstDataList
        {
            get { return m_traceBurstDataList; }
            set { m_traceBurstDataList = value; }
        }

        public int NumBurstEvents
        {
            get { return GetNumEvents(); }
        }
        public double BurstRate
        {
            get
            {
                // Only traces flagged true in AnalyzedTraces add time, each adding the same
                // TraceDurationAnalyzed divided by 60000. For example, 3 analyzed traces at 120000
                // give acqMin 6, and 12 events then give a rate of 2.
                double acqMin = 0;
                bool[] analyzed = DataManager.Instance.InputData.DataParameters.AnalyzedTraces;
                double durationMin = DataManager.Instance.InputData.DataParameters.TraceDurationAnalyzed / 60000;
                for (int i = 0; i < analyzed.Length; i++)
                {
                    if (analyzed[i])
                    {
                        acqMin += durationMin;
                    }
                }
                // With no analyzed trace the divisor is zero, so NaN is returned instead of
                // dividing.
                if (acqMin == 0)
                {
                    return double.NaN;
                }
                // The event count covers every slot in the list, analyzed or not, while the
                // divisor covers analyzed traces only.
                return GetNumEvents() / acqMin;
            }
        }
        public double[] EventPeakRateStats
        {
            get { return GetStats(BurstEventDataType.EventPeakRate); }
        }
        public double[] EventDurationStats
        {
            get { return GetStats(BurstEventDataType.EventDuration); }
        }
        public double[] EventSpikesStats
        {
            get { return GetStats(BurstEventDataType.EventSpikes); }
        }
        public double[] InterEventIntervalStats
        {
            get { return GetStats(BurstEventDataType.InterBurstInterval); }
        }
        public BurstDataClass()
        {
            m_traceBurstDataList = new List<TraceBurstData>();
            for (int i = 0; i < DataManager.Instance.InputData.DataParameters.NumTraces; i++)
            {
                m_traceBurstDataList.Add(new TraceBurstData());
            }
        }

        /// <summary>
        /// Returns five values in fixed order: total, mean, SD, median and standard error, which is
        /// SD over the square root of the number of kept values. All five stay NaN when no trace
        /// has any event.
        /// </summary>
        public double[] GetStats(BurstEventDataType dataType)
        {
            double[] stats = new double[5];
            for (int i = 0; i < stats.Length; i++)
            {
                stats[i] = double.NaN;
            }
            // This counts events, not usable values: with one event per trace, every
            // InterBurstInterval is NaN and dataList ends up empty.
            int numEvents = GetNumEvents();
            if (numEvents > 0)
            {
                List<double> dataList = new List<double>();
                foreach(var traceData in m_traceBurstDataList)
                {
                    foreach(var burstData in traceData.BurstEventDataList)
                    {
                        double value = GetEventData(burstData, dataType);
                        // NaN values, such as the InterBurstInterval of a trace's first kept
                        // burst, are dropped so they do not turn every statistic into NaN.
                        if (!double.IsNaN(value))
                        {
                            dataList.Add(value);
                        }
                    }
                }
                stats[0] = Utilities.GetTotal(dataList.ToArray());
                stats[1] = Utilities.GetMean(dataList.ToArray());
                stats[2] = Utilities.GetSD(dataList.ToArray());
                stats[3] = Utilities.GetMedian(dataList.ToArray());
                // Example: an SD of 4 over 16 kept values gives a standard error of 1.
                stats[4] = stats[2] / Math.Sqrt(dataList.Count);
            }
            return stats;
        }
        private int GetNumEvents()
        {
            int numEvents = 0;
            foreach(var trace in m_traceBurstDataList)
            {
                numEvents += trace.BurstEventDataList.Count;
            }
            return numEvents;
        }

        /// <summary>
        /// Maps a statistic kind to the matching event field; a kind not handled by the switch
        /// yields 0, which GetStats would then include.
        /// </summary>
        private double GetEventData(BurstEventData burstEventData, BurstEventDataType dataType)
        {
            double data = 0;
            switch(dataType)
            {
                case BurstEventDataType.EventPeakRate:
                    {
                        data = burstEventData.EventPeakRate;
                        break;
                    }
                case BurstEventDataType.EventDuration:
                    {
                        data = burstEventData.EventDuration;
                        break;
                    }
                case BurstEventDataType.EventSpikes:
                    {
                        data = burstEventData.EventSpikes;
                        break;
                    }
                case BurstEventDataType.InterBurstInterval:
                    {
                        data = burstEventData.InterBurstInterval;
                        break;
                    }
            }
            return data;
        }

        /// <summary>
        /// Builds rows of trace, burst, channel and time under a header row, for the 1-based trace
        /// numbers in traceList. Traces not flagged in AnalyzedTraces are skipped, and within each
        /// burst the spikes of all channels are merged in time order.
        /// </summary>
        public List<string[]> GetSortedBurstSpikes(int[] traceList)
        {
            int numTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
            bool[] analyzedTraces = DataManager.Instance.InputData.DataParameters.AnalyzedTraces;
            List<string[]> strDataList = new List<string[]>();
            strDataList.Add(new string[] { "trace #", "burst #", "ch", "time (ms)" });
            for (int i = 0; i < traceList.Length; i++)
            {
                int traceNum = traceList[i];
                if (analyzedTraces[traceNum - 1])
                {
                    // Reads the slot from the BurstData held by DataManager, not from this
                    // instance's own list.
                    TraceBurstData traceBurstData = DataManager.Instance.BurstData.TraceBurstDataList[traceNum - 1];
                    // Adds a blank row between traces that have events, but only once a data row
                    // follows the header, so the table never starts with a blank row.
                    if ((traceBurstData.BurstEventDataList.Count > 0) && (strDataList.Count > 1))
                    {
                        strDataList.Add(new string[] { "", "", "", "" });
                    }
                    for (int burstNum = 0; burstNum < traceBurstData.NumBurstEvents; burstNum++)
                    {
                        BurstEventData burstEventData = traceBurstData.BurstEventDataList[burstNum];
                        double eventStartTime = burstEventData.EventStartTime;
                        // The burst window is start to start plus duration, end excluded; burst
                        // numbers in the table start at 1.
                        double eventEndTime = eventStartTime + burstEventData.EventDuration;
                        AddSpikeData(strDataList, traceNum, burstNum + 1, eventStartTime, eventEndTime);
                    }
                }
            }
            return strDataList;
        }
        /// <summary>
        /// Appends one row per spike on any channel that falls in the window. It uses session-based
        /// spike times because EventStartTime already includes the trace's start time.
        /// </summary>
        private void AddSpikeData(List<string[]> strDataList, int traceNum, int burstNum, double startTime, double endTime)
        {
            int numChannels = DataManager.Instance.InputData.DataParameters.NumChannels;
            TraceData traceData = DataManager.Instance.InputData[traceNum - 1];
            List<BurstSpikeData> burstSpikeData = new List<BurstSpikeData>();
            for (int i = 0; i < numChannels; i++)
            {
                List<double> singleChBurstRasterData = BurstDetector.GetSingleChBurstRasterData(traceData[i].EventTimeBySession, startTime, endTime);
                for (int j = 0; j < singleChBurstRasterData.Count; j++)
                {
                    BurstSpikeData dataset = new BurstSpikeData(traceNum, burstNum, i + 1, singleChBurstRasterData[j]);
                    burstSpikeData.Add(dataset);
                }
            }
            // OrderBy is a stable sort, so spikes with equal times keep their channel order.
            foreach (var data in burstSpikeData.OrderBy(n => n.spikeTime).ToArray())
            {
                string[] strData = new string[4];
                strData[0] = data.traceNumber.ToString();
                strData[1] = data.burstNumber.ToString();
                strData[2] = data.channelNumber.ToString();
                // InvariantCulture keeps a dot as the decimal separator whatever the machine's
                // locale.
                strData[3] = data.spikeTime.ToString(System.Globalization.CultureInfo.InvariantCulture);
                strDataList.Add(strData);
            }
        }
    }
}
