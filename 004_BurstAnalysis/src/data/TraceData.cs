/*
 * Holds one trace: its start and end times and a fixed array of 64 ChannelData objects, one per
 * channel. ChartForm divides these times by 1000 and then by 60 to get minutes, so they are in
 * milliseconds.
 */
namespace Burst_Analysis.data
{
    /// <summary>
    /// トレースごとのデータ管理
    /// </summary>
    public class TraceData
    {
        /// <summary>
        /// IBICalclator loops up to this count, so ChannelData must keep at least this many
        /// entries.
        /// </summary>
        public const int CHANNEL_COUNT = 64;//それぞれに入る部品の数（定数）

        /// <summary>
        /// Trace内のChごとのピークの数、幅、インターバルのデータを格納するクラス
        /// </summary>
        private ChannelData[] _channelData;
        /// <summary>
        /// トレースの開始時刻
        /// </summary>
        private double _traceStartTime;
        /// <summary>
        /// トレースの終了時刻
        /// </summary>
        private double _traceEndTime;

        /// <summary>
        /// トレースの開始時刻
        /// </summary>
        public double TraceStartTime
        {
            get { return _traceStartTime; }
            set { _traceStartTime = value; }
        }
        /// <summary>
        /// トレースの終了時刻
        /// </summary>
        public double TraceEndTime
        {
            get { return _traceEndTime; }
            set { _traceEndTime = value; }
        }
        /// <summary>
        /// Chごとのピーク、幅、間隔の格納クラス
        /// </summary>
        public ChannelData[] ChannelData
        {
            get { return _channelData; }
            set { _channelData = value; }
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TraceData()
        {
            // Every slot gets its own ChannelData, so ChannelData[ch] is never null for a newly
            // created trace.
            _channelData = new ChannelData[CHANNEL_COUNT];
            for (int ch = 0; ch < CHANNEL_COUNT; ch++)
            {
                _channelData[ch] = new ChannelData();
            }
        }
    }
}
