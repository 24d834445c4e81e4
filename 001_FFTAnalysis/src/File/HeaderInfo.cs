using System;
using System.IO;

namespace FFTAnalysis.File
{
    /// <summary>
    /// ファイルヘッダーのクラス
    /// </summary>
    public class HeaderInfo
    {
        /// <summary>
        /// アクティブチャネルの最大値
        /// </summary>
        public const int MAX_CHANNEL_COUNT = 64;

        /// <summary>
        /// トレース数
        /// </summary>
        private int m_traceCount;

        /// <summary>
        /// トレースあたりのブロック数
        /// </summary>
        private int m_blockPerTrace;

        /// <summary>
        /// ファイルフォーマットのバージョン
        /// </summary>
        private byte m_formatVersion;

        /// <summary>
        /// サンプリング周波数 [Hz]
        /// </summary>
        private double m_frequency;

        /// <summary>
        /// トレース時間幅 [s]
        /// </summary>
        private double m_traceDuration;

        /// <summary>
        /// ボルトレンジ
        /// </summary>
        private double m_voltageRange;

        /// <summary>
        /// ショートデータからmVへの変換係数
        /// </summary>
        private double m_shortConversionFactor;

        /// <summary>
        /// アクティブチャネルリスト
        /// </summary>
        private byte[] m_activeChannelList;

        /// <summary>
        /// 開始日時 (年)
        /// </summary>
        private short m_startYear;

        /// <summary>
        /// 開始日時 (月)
        /// </summary>
        private byte m_startMonth;

        /// <summary>
        /// 開始日時 (日)
        /// </summary>
        private byte m_startDay;

        /// <summary>
        /// 開始日時 (ミリ秒)
        /// </summary>
        private int m_startMilliSecond;

        /// <summary>
        /// 開始日時 (分)
        /// </summary>
        private short m_startMinutes;

        /// <summary>
        /// 開始日時
        /// </summary>
        private long m_startDateTime;

        /// <summary>
        /// トレース数
        /// </summary>
        public int TraceCount
        {
            get
            {
                return m_traceCount;
            }
        }

        /// <summary>
        /// トレースあたりのブロック数
        /// </summary>
        public int BlockPerTrace
        {
            get
            {
                return m_blockPerTrace;
            }
        }

        /// <summary>
        /// ファイルフォーマットのバージョン
        /// </summary>
        public byte FormatVersion
        {
            get
            {
                return m_formatVersion;
            }
        }

        /// <summary>
        /// サンプリング周波数 [Hz]
        /// </summary>
        public double SamplingFrequency
        {
            get
            {
                return m_frequency;
            }
        }

        /// <summary>
        /// トレース時間幅 [s]
        /// </summary>
        public double TraceDuration
        {
            get
            {
                return m_traceDuration;
            }
        }

        /// <summary>
        /// ボルトデータのフルスケールレンジ(±mV) [mV]
        /// </summary>
        public double DAQVoltageRange
        {
            get
            {
                return m_voltageRange;
            }
        }

        /// <summary>
        /// ショートデータからmVへの変換係数
        /// </summary>
        public double ToMvConversionFactor
        {
            get
            {
                return m_shortConversionFactor;
            }
        }

        /// <summary>
        /// 指定したインデックスのチャネルが取得対象かどうか（1 or 0 # 0:off,1:on）
        /// </summary>
        /// <param name="index">index番目のチャネル</param>
        /// <returns>1 or 0</returns>
        public byte IsActiveChannel(int index)
        {
            // The index is not range-checked here. Valid values are 0 to 63, and others throw
            // IndexOutOfRangeException.
            return m_activeChannelList[index];
        }

        /// <summary>
        /// アクティブチャネルの個数
        /// </summary>
        public int ActiveChannelCount
        {
            get
            {
                // Sums the raw flag bytes, so the count is right only while each flag is 0 or 1.
                // It is recomputed on every read.
                int count = 0;
                for (int i = 0; i < m_activeChannelList.Length; i++)
                {
                    count += m_activeChannelList[i];
                }
                return count;
            }
        }

        /// <summary>
        /// 開始日時 (年)
        /// </summary>
        public short StartYear
        {
            get
            {
                return m_startYear;
            }
        }

        /// <summary>
        /// 開始日時 (月)
        /// </summary>
        public byte StartMonth
        {
            get
            {
                return m_startMonth;
            }
        }

        /// <summary>
        /// 開始日時 (日)
        /// </summary>
        public byte StartDay
        {
            get
            {
                return m_startDay;
            }
        }

        /// <summary>
        /// 開始日時 (ミリ秒)
        /// </summary>
        public int StartMilliSecond
        {
            get
            {
                return m_startMilliSecond;
            }
        }

        /// <summary>
        /// 開始日時 (分)
        /// </summary>
        public short StartMinute
        {
            get
            {
                return m_startMinutes;
            }
        }

        /// <summary>
        /// 開始日時
        /// </summary>
        public long StartDateTime
        {
            get
            {
                return m_startDateTime;
            }
        }

        /// <summary>
        /// 引数でファイルヘッダを初期化するコンストラクタ
        /// </summary>
        /// <param name="src">生ファイルヘッダ</param>
        public HeaderInfo(byte[] src)
        {
            // Fixed packed layout, read with BitConverter in the machine's byte order: 0 trace
            // count, 4 blocks per trace, 8 version, 9–40 four doubles with no padding, 41–104
            // channel flags, 105 year, 107 month, 108 day, 109 ms, 113 minutes, 115 eight-byte
            // start value. src needs at least 123 bytes.
            try
            {
                m_traceCount = BitConverter.ToInt32(src, 0);
                m_blockPerTrace = BitConverter.ToInt32(src, 4);
                // The offsets below are the same whatever this version byte holds.
                m_formatVersion = src[8];
                m_frequency = BitConverter.ToDouble(src, 9);
                m_traceDuration = BitConverter.ToDouble(src, 17);
                m_voltageRange = BitConverter.ToDouble(src, 25);
                m_shortConversionFactor = BitConverter.ToDouble(src, 33);
                m_activeChannelList = new byte[MAX_CHANNEL_COUNT];
                // 41 + 64 = 105, which is where the year field starts, so changing
                // MAX_CHANNEL_COUNT would shift every later offset.
                Array.Copy(src, 41, m_activeChannelList, 0, MAX_CHANNEL_COUNT);
                m_startYear = BitConverter.ToInt16(src, 105);
                m_startMonth = src[107];
                m_startDay = src[108];
                m_startMilliSecond = BitConverter.ToInt32(src, 109);
                m_startMinutes = BitConverter.ToInt16(src, 113);
                m_startDateTime = BitConverter.ToInt64(src, 115);
            }
            catch (Exception e)
            {
                // Null input, input that is too short and any other read error all surface as
                // FAException, with the original as the inner exception.
                throw new FAException("Failed to read the file header.", e);
            }
        }
    }
}
