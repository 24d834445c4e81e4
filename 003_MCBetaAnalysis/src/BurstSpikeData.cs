/*
 * Holds one spike's position by trace, burst and channel number, plus its spike time; the
 * constructor copies each argument into the matching settable property.
 */
namespace MultiChBurstAnalysis
{
    class BurstSpikeData
    {
        public int traceNumber { get; set; }
        public int burstNumber { get; set; }
        public int channelNumber { get; set; }
        public double spikeTime { get; set; }

        public BurstSpikeData(int traceNumber, int burstNumber, int channelNumber, double spikeTime)
        {
            this.traceNumber = traceNumber;
            this.burstNumber = burstNumber;
            this.channelNumber = channelNumber;
            this.spikeTime = spikeTime;
        }
    }
}
