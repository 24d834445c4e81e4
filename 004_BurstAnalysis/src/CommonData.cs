/*
 * Two small holders of shared settings. TraceTime keeps a start and end time for each of 64
 * channels in plain arrays, and CommonAppSettings supplies the application name and a default
 * display size of 1280 by 1024 pixels.
 */
using System.Windows.Forms;
using System.Drawing;
using Burst_Analysis.data;

namespace Burst_Analysis
{
    /// <summary>
    /// トレースごとの時刻データ
    /// </summary>
    public class TraceTime
    {
        /// <summary>
        /// Fixes the length of both arrays; valid indexes are 0 to 63.
        /// </summary>
        private const int CHANNEL_COUNT = 64;
        private double[] _startTime;
        private double[] _endTime;

        /// <summary>
        /// トレースの開始時刻
        /// </summary>
        public double[] StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        /// <summary>
        /// トレースの終了時刻
        /// </summary>
        public double[] EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        /// <summary>
        /// Both arrays start zero-filled until a caller writes times into them.
        /// </summary>
        public TraceTime()
        {
            //オブジェクトを入れ込んだりすると、遅延処理が重くなる可能性がある
            //現状は数字を格納する形にしている
            _startTime = new double[CHANNEL_COUNT];
            _endTime   = new double[CHANNEL_COUNT];
        }
    }

    /// <summary>
    //共通で利用する設定情報
    /// </summary>
    public class CommonAppSettings
    {
        public string         m_applicationName;
        public System.Drawing.Size  m_displaySize;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonAppSettings()
        {
            m_applicationName = "Single-Channel Burst Analysis";
            m_displaySize     = new System.Drawing.Size(1280,1024);
        }
    }
}
