/*
 * Groups one channel's results within a trace: burst data, spike data and inter-burst interval
 * data, each held in its own object.
 */
namespace Burst_Analysis.data
{
    /// <summary>
    /// Chごとのデータ保管用クラス
    /// </summary>
    public class ChannelData
    {
        /// <summary>
        /// //バーストのデータX,Y
        /// </summary>
        private BurstData _burstData;
        /// <summary>
        /// スパイクデータのデータ
        /// </summary>
        private SpikeData _spikeData;
        //IBIのデータ
        private InterBurstIntervalDat _iBIData;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ChannelData()
        {
  
            // All three parts exist from construction, but the setters accept any value, including
            // null, which is why IBICalclator checks BurstData and IBIData for null before using
            // them.
            _burstData = new BurstData();
            _spikeData = new SpikeData();
            _iBIData = new InterBurstIntervalDat();
        }
        /// <summary>
        /// バーストのデータを格納
        /// </summary>
        public BurstData BurstData
        {
            get { return _burstData;}
            set { _burstData = value; }
        }

        /// <summary>
        /// 生波形のデータを格納
        /// </summary>
        public SpikeData SpikeData
        {
            get { return _spikeData; }
            set { _spikeData = value; }
        }
        /// <summary>
        /// IBIを格納
        /// </summary>
        public InterBurstIntervalDat IBIData
        {
            get { return _iBIData; }
            set { _iBIData = value; }
        }
    }
}
