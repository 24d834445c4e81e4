/*
 * Holds the five thresholds that BurstData.GetBurst applies in turn: a gap short enough to open a
 * burst, a gap long enough to close it, then the least spike count, duration and start-to-start
 * spacing a burst needs to be kept.
 */
namespace Burst_Analysis
{
    /// <summary>
    /// パラメータ管理
    /// </summary>
    public class BurstDetectionParameters//==========================20181120
    {
        #region "properties"
        private double     _maxIntervalToStartBurst;
        private double     _maxIntervalToEndBurst;
        /// <summary>
        /// Kept as a double but compared with an integer spike count, so a value of 2.5 keeps only
        /// bursts of 3 or more spikes.
        /// </summary>
        private double     _minNumberOfSpikesInABurst;
        private double     _minDurationOfABurst;
        private double     _minIntervalBetweenBurst;

        #region 読み書き
        public double MaxIntervalToStartBurst
        {
            get { return _maxIntervalToStartBurst; }
            set { _maxIntervalToStartBurst = value; }
        }
        public double MaxIntervalToEndBurst
        {
            get { return _maxIntervalToEndBurst; }
            set { _maxIntervalToEndBurst = value; }
        }
        public double MinNumberOfSpikesInABurst
        {
            get { return _minNumberOfSpikesInABurst; }
            set { _minNumberOfSpikesInABurst = value; }
        }
        public double MinDurationOfABurst
        {
            get { return _minDurationOfABurst; }
            set { _minDurationOfABurst = value; }
        }
        public double MinIntervalBetweenBurst
        {
            get { return _minIntervalBetweenBurst; }
            set{ _minIntervalBetweenBurst = value; }
        }
        #endregion
        #endregion
    }
}
