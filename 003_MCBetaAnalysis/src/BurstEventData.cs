/*
 * Carries the measurements of one detected burst: AnalyzeBurstEvent sets each field, and
 * BurstDataClass reads them for statistics and the spike table.
 */
namespace MultiChBurstAnalysis
{
    public class BurstEventData
    {
        /// <summary>
        /// Session-based time: the trace's start time plus the start bin multiplied by the bin
        /// width.
        /// </summary>
        private double m_eventStartTime;
        private double m_eventPeakRate;
        private double m_eventDuration;
        /// <summary>
        /// Spike estimate from the summed firing rate, truncated to an integer.
        /// </summary>
        private int m_eventNumSpikes;
        /// <summary>
        /// NaN for the first burst kept in a trace; otherwise the gap between the start times of
        /// consecutive kept bursts.
        /// </summary>
        private double m_interBurstInterval;
        private int[] m_numBurstSpikesByChannel;
        /// <summary>
        /// One entry per channel, holding the first-to-last spike span inside the burst, or NaN for
        /// fewer than two spikes.
        /// </summary>
        private double[] m_maxInterSpikeIntervalByChannel;
        private double m_eventPeakTime;

        public double EventStartTime
        {
            get { return m_eventStartTime; }
            set { m_eventStartTime = value; }
        }
        public double EventPeakRate
        {
            get { return m_eventPeakRate; }
            set { m_eventPeakRate = value; }
        }
        public double EventDuration
        {
            get { return m_eventDuration; }
            set { m_eventDuration = value; }
        }
        public int EventSpikes
        {
            get { return m_eventNumSpikes; }
            set { m_eventNumSpikes = value; }
        }
        public double InterBurstInterval
        {
            get { return m_interBurstInterval; }
            set { m_interBurstInterval = value; }
        }
        public int[] NumBurstSpikesByChannel
        {
            get { return m_numBurstSpikesByChannel; }
            set { m_numBurstSpikesByChannel = value; }
        }
        public double[] MaxInterSpikeIntervalByChannel
        {
            get { return m_maxInterSpikeIntervalByChannel; }
            set { m_maxInterSpikeIntervalByChannel = value; }
        }
        public double EventPeakTime
        {
            get { return m_eventPeakTime; }
            set { m_eventPeakTime = value; }
        }
    }
}
