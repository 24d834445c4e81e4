/*
 * Holds the burst events found in one trace and derives figures from them: the event count, a rate
 * per minute over the analyzed trace duration, and five-value summaries for peak rate, duration,
 * spike count and inter-burst interval. Each summary property calls GetStats. GetStats takes one
 * field from every event through GetEventData, drops NaN values and computes the total, mean, SD,
 * median and standard error with Utilities.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MultiChBurstAnalysis
{
    public class TraceBurstData
    {
        public List<BurstEventData> BurstEventDataList
        {
            get { return m_burstEventDataList; }
            set { m_burstEventDataList = value; }
        }

        public int NumBurstEvents
        {
            get{ return m_burstEventDataList.Count; }
        }

        // NumBurstEvents/minute
        public double BurstRate
        {
            get
            {
                // The duration is divided by 60000, so it is taken as milliseconds; for example, 5
                // bursts over 120000 ms is 2 minutes, giving 2.5 per minute. A zero duration gives
                // infinity, or NaN when there are no events.
                double durationOfAnalysisMin = DataManager.Instance.InputData.DataParameters.TraceDurationAnalyzed / 60000.0;
                return m_burstEventDataList.Count / durationOfAnalysisMin;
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

        private List<BurstEventData> m_burstEventDataList = new List<BurstEventData>();

        public TraceBurstData()
        {
        }

        public double[] GetStats(BurstEventDataType dataType)
        {
            // The result order is total, mean, SD, median, standard error; all five stay NaN when
            // the trace has no events.
            double[] stats = new double[5];
            for (int i = 0; i < stats.Length; i++)
            {
                stats[i] = Double.NaN;
            }

            if (m_burstEventDataList.Count > 0)
            {
                List<double> eventDataList = new List<double>();

                for (int i = 0; i < m_burstEventDataList.Count; i++)
                {
                    double eventData = GetEventData(m_burstEventDataList[i], dataType);

                    // NaN values are left out, so they affect none of the five figures, and the
                    // count used for the standard error covers only the values that were kept.
                    if (!Double.IsNaN(eventData))
                    {
                        eventDataList.Add(eventData);
                    }
                }

                stats[0] = Utilities.GetTotal(eventDataList.ToArray());
                stats[1] = Utilities.GetMean(eventDataList.ToArray());
                stats[2] = Utilities.GetSD(eventDataList.ToArray());
                stats[3] = Utilities.GetMedian(eventDataList.ToArray());
                // Standard error is the SD divided by the square root of the kept count; for
                // example, an SD of 4 with 16 values gives 1.
                stats[4] = stats[2] / Math.Sqrt(eventDataList.Count);
            }

            return stats;
        }

        private double GetEventData(BurstEventData burstEventData, BurstEventDataType dataType)
        {
            // A data type not handled by the switch returns 0.0, which, unlike NaN, is included in
            // the statistics.
            double returnVal = 0.0;

            switch (dataType)
            {
                case BurstEventDataType.EventPeakRate:
                    returnVal = burstEventData.EventPeakRate;
                    break;

                case BurstEventDataType.EventDuration:
                    returnVal = burstEventData.EventDuration;
                    break;

                case BurstEventDataType.EventSpikes:
                    returnVal = burstEventData.EventSpikes;
                    break;

                case BurstEventDataType.InterBurstInterval:
                    returnVal = burstEventData.InterBurstInterval;
                    break;
            }

            return returnVal;
        }
    }
}
