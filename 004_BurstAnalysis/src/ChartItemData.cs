/*
 * Carries the arrays that one channel's burst charts are plotted from, most of them as X/Y pairs
 * of equal length. BurstData.GetChartData fills them after each detection. The arrays start null
 * and are replaced whole through the setters. Clone makes a new holder that points at the same
 * arrays, so changing an element through either object shows in both.
 */
namespace Burst_Analysis
{
    class ChartItemData//===============================20181121
    {
        /// <summary>
        /// Time of every spike that lies within a detected burst, boundaries included, listed burst
        /// by burst; it has no Y partner.
        /// </summary>
        private double[] _chartOfSpikeEvent_X;
        /// <summary>
        /// Burst start times, paired with each burst's spike count in the _Y array.
        /// </summary>
        private double[] _chartOfNumberOfSpikesInABurst_X;
        private double[] _chartOfNumberOfSpikesInABurst_Y;

        /// <summary>
        /// Burst start times, paired with end minus start of each burst.
        /// </summary>
        private double[] _chartOfDurationOfABurst_X;
        private double[] _chartOfDurationOfABurst_Y;

        /// <summary>
        /// Start time of each burst, paired with the start-to-start gap to the next one; the last Y
        /// entry is NaN, and both arrays are empty when fewer than two bursts were found.
        /// </summary>
        private double[] _chartOfInterBurstInterval_X;
        private double[] _chartOfInterBurstInterval_Y;

        private double[] _chartOfBurstPerMinite_X;
        private double[] _chartOfBurstPerMinite_Y;

        /// <summary>
        /// Trace numbers counted from 1, paired with how many bursts one channel had in each trace.
        /// </summary>
        private double[] _chartOfNumberOfBurstInATrace_X;
        private double[] _chartOfNumberOfBurstInATrace_Y;



        /// <summary>
        /// Leaves every array null, so reading a chart before GetChartData runs gives null.
        /// </summary>
        public ChartItemData() {
        }

        public ChartItemData Clone() {
            ChartItemData chtData = new ChartItemData();
            chtData._chartOfDurationOfABurst_X = this._chartOfDurationOfABurst_X;
            chtData._chartOfDurationOfABurst_Y = this._chartOfDurationOfABurst_Y;
            chtData._chartOfInterBurstInterval_X = this._chartOfInterBurstInterval_X;
            chtData._chartOfInterBurstInterval_Y = this._chartOfInterBurstInterval_Y;
            chtData._chartOfNumberOfBurstInATrace_X = this._chartOfNumberOfBurstInATrace_X;
            chtData._chartOfNumberOfBurstInATrace_Y = this._chartOfNumberOfBurstInATrace_Y;
            chtData._chartOfNumberOfSpikesInABurst_X = this._chartOfNumberOfSpikesInABurst_X;
            chtData._chartOfNumberOfSpikesInABurst_Y = this._chartOfNumberOfSpikesInABurst_Y;
            chtData._chartOfSpikeEvent_X = this._chartOfSpikeEvent_X;
            return chtData;
        }

        #region write
        public double[] ChartOfSpikeEvent_X
        {
            get
            {
                return _chartOfSpikeEvent_X;
            }
            set
            {
                _chartOfSpikeEvent_X = value;
            }
        }

        public double[] ChartOfNumberOfSpikesInABurst_X
        {
            get
            {
                return _chartOfNumberOfSpikesInABurst_X;
            }
            set
            {
                _chartOfNumberOfSpikesInABurst_X = value;
            }
        }

        public double[] ChartOfNumberOfSpikesInABurst_Y
        {
            get
            {
                return _chartOfNumberOfSpikesInABurst_Y;
            }
            set
            {
                _chartOfNumberOfSpikesInABurst_Y = value;
            }
        }

        public double[] ChartDurationOfABurst_X
        {
            get
            {
                return _chartOfDurationOfABurst_X;
            }
            set
            {
                _chartOfDurationOfABurst_X = value;
            }
        }

        public double[] ChartDurationOfABurst_Y
        {
            get
            {
                return _chartOfDurationOfABurst_Y;
            }
            set
            {
                _chartOfDurationOfABurst_Y = value;
            }
        }

        public double[] ChartInterBurstInterval_X
        {
            get
            {
                return _chartOfInterBurstInterval_X;
            }
            set
            {
                _chartOfInterBurstInterval_X = value;
            }
        }

        public double[] ChartInterBurstInterval_Y
        {
            get
            {
                return _chartOfInterBurstInterval_Y;
            }
            set
            {
                _chartOfInterBurstInterval_Y = value;
            }
        }

        public double[] ChartNumberOfBurstInATrace_X
        {
            get
            {
                return _chartOfNumberOfBurstInATrace_X;
            }
            set
            {
                _chartOfNumberOfBurstInATrace_X = value;
            }
        }

        public double[] ChartNumberOfBurstInATrace_Y
        {
            get
            {
                return _chartOfNumberOfBurstInATrace_Y;
            }
            set
            {
                _chartOfNumberOfBurstInATrace_Y = value;
            }
        }
        #endregion
    }
}
