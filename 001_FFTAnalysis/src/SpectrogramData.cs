/*
 * Holds one spectrogram's byte grid, its rendered bitmap and the time and frequency values for its
 * two axes, plus two fixed axis offsets of 1.0e-3 exposed read-only.
 */
using System.Drawing;

namespace FFTAnalysis
{
    /// <summary>
    /// スペクトログラム情報のクラス
    /// </summary>
    public class SpectrogramData
    {
        /// <summary>
        /// x軸のスケールオフセット
        /// </summary>
        private const double m_xScaleViewOffset = 1.0e-3;

        /// <summary>
        /// y軸のスケールオフセット
        /// </summary>
        private const double m_yScaleViewOffset = 1.0e-3;

        /// <summary>
        /// byte配列で表現されたスペクトログラムデータ
        /// </summary>
        private byte[,] m_byteSpectrogramData;

        /// <summary>
        /// スペクトログラム
        /// </summary>
        private Bitmap m_spectrogramBitmap;

        /// <summary>
        /// スペクトログラムのx軸データ（時間）
        /// </summary>
        private double[] m_timeDomain;

        /// <summary>
        /// スペクトログラムのy軸データ（周波数）
        /// </summary>
        private double[] m_frequencyDomain;

        /// <summary>
        /// byte配列で表現されたスペクトログラムデータ
        /// </summary>
        public byte[,] ByteSpectrogramData
        {
            get
            {
                return m_byteSpectrogramData;
            }

            set
            {
                // Stores the array reference as given, so later writes through another reference
                // to the same array show up here.
                m_byteSpectrogramData = value;
            }
        }

        /// <summary>
        /// スペクトログラム
        /// </summary>
        public Bitmap SpectrogramBitmap
        {
            get
            {
                return m_spectrogramBitmap;
            }

            set
            {
                // Stores the bitmap reference as given.
                m_spectrogramBitmap = value;
            }
        }

        /// <summary>
        /// スペクトログラムのx軸データ（時間）
        /// </summary>
        public double[] TimeDomain
        {
            get
            {
                return m_timeDomain;
            }

            set
            {
                // Stores the array reference as given; the x-axis values are not copied.
                m_timeDomain = value;
            }
        }

        /// <summary>
        /// スペクトログラムのy軸データ（周波数）
        /// </summary>
        public double[] FrequencyDomain
        {
            get
            {
                return m_frequencyDomain;
            }

            set
            {
                m_frequencyDomain = value;
            }
        }

        /// <summary>
        /// x軸のスケールオフセット
        /// </summary>
        public double XScaleViewOffset
        {
            get
            {
                // A constant, so every instance reports the same offset.
                return m_xScaleViewOffset;
            }
        }

        /// <summary>
        /// y軸のスケールオフセット
        /// </summary>
        public double YScaleViewOffset
        {
            get
            {
                // A constant of 1.0e-3, the same for every instance and unaffected by the axis
                // arrays.
                return m_yScaleViewOffset;
            }
        }
    }
}
