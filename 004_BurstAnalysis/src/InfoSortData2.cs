/*
 * Bundles one burst's figures (trace and channel indices, start time, interval, spike count and
 * duration) into settable properties that the constructor fills from its arguments.
 */
namespace Burst_Analysis
{
    public class InfoSortData2 {
        public InfoSortData2(int trace,int ch ,double burstStTime, double interBurstInterval, int numSpike, double duration) {
            this.trace = trace;
            this.channel = ch;
            this.burstStartTime = burstStTime;
            this.interBurstInterval = interBurstInterval;
            NumberOfSpikeInABurst = numSpike;
            DurationOfABurst = duration;
        }

        public int trace { get; set; }
        public int channel { get; set; }

        public double burstStartTime { get; set; }

        public double interBurstInterval { get; set; }


        public int NumberOfSpikeInABurst { get; set; }


        public double DurationOfABurst { get; set; }
    }
}
