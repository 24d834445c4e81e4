/*
 * Holds the look of a power spectrum density chart: chart type, line and column colors and widths,
 * background color, axis limits, auto-scale flags, tick and title fonts, and axis titles, each
 * with a built-in default and a plain get/set property. LoadSettings copies values from an
 * AppSettings object into these fields, and WriteSettings copies them back, converting colors and
 * fonts through Utilities in both directions. Chart type, colors and widths sit in single
 * AppSettings fields. Axis limits, auto-scale flags and fonts sit in arrays indexed by
 * commonSettingsArrayIndex, so each index keeps its own copy of those values.
 */
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace FFTAnalysis
{
    public class ChartDisplayParams
    {
        //**** PSDグラフ用データ ****
        private SeriesChartType m_chartType = SeriesChartType.Column; // チャートの種類
        private Color m_lineColor = Color.Green;                      // 線の色
        private int m_lineWidth = 1;                                  // 線の太さ
        private Color m_colomnColor = Color.Green;                    // Column(棒)の色
        private double m_colomnWidth = 1;                             // Column(棒)の幅
        private Color m_backgroundColor = Color.White;                     // 背景色

        /// <summary>
        /// The four axis limits start as NaN, meaning no value has been set, while XAutoScale and
        /// YAutoScale start true.
        /// </summary>
        private double m_xMin = double.NaN;                           // X軸の下限値
        private double m_xMax = double.NaN;                           // X軸の上限値
        private double m_yMin = double.NaN;                           // Y軸の下限値
        private double m_yMax = double.NaN;                           // Y軸の上限値
        private bool m_xAutoScale = true;                             // X軸の目盛りの自動表示
        private bool m_yAutoScale = true;                             // Y軸の目盛りの自動表示

        private Font m_xLabelFont = new Font("Arial", 8, FontStyle.Regular);      // X軸目盛りのフォント
        private Font m_yLabelFont = new Font("Arial", 8, FontStyle.Regular);      // Y軸目盛りのフォント
        /// <summary>
        /// The two titles are never read by LoadSettings or written by WriteSettings, so a title
        /// set through XTitle or YTitle is kept only in this instance.
        /// </summary>
        private string m_xTitle = "Frequency (Hz)";                                // X軸見出し
        private string m_yTitle = "Power Spectrum Density (microV^2 / Hz)";        // Y軸見出し
        private Font m_xTitleFont = new Font("Arial", 9, FontStyle.Bold); // X軸見出しのフォント
        private Font m_yTitleFont = new Font("Arial", 9, FontStyle.Bold); // Y軸見出しのフォント

        public ChartDisplayParams()
        {
        }

        /// <summary>
        /// Every property stores and returns its field as given, with no checks, so a zero or
        /// negative LineWidth or an XMin above XMax is accepted unchanged.
        /// </summary>
        public SeriesChartType ChartType
        {
            get { return m_chartType; }
            set { m_chartType = value; }
        }
        public Color LineColor
        {
            get { return m_lineColor; }
            set { m_lineColor = value; }
        }
        public int LineWidth
        {
            get { return m_lineWidth; }
            set { m_lineWidth = value; }
        }
        public Color ColomnColor
        {
            get { return m_colomnColor; }
            set { m_colomnColor = value; }
        }
        public double ColomnWidth
        {
            get { return m_colomnWidth; }
            set { m_colomnWidth = value; }
        }
        public Color BackgroundColor
        {
            get { return m_backgroundColor; }
            set { m_backgroundColor = value; }
        }
        public double XMin
        {
            get { return m_xMin; }
            set { m_xMin = value; }
        }
        public double XMax
        {
            get { return m_xMax; }
            set { m_xMax = value; }
        }
        public double YMin
        {
            get { return m_yMin; }
            set { m_yMin = value; }
        }
        public double YMax
        {
            get { return m_yMax; }
            set { m_yMax = value; }
        }
        public bool XAutoScale
        {
            get { return m_xAutoScale; }
            set { m_xAutoScale = value; }
        }
        public bool YAutoScale
        {
            get { return m_yAutoScale; }
            set { m_yAutoScale = value; }
        }
        public Font XLabelFont
        {
            get { return m_xLabelFont; }
            set { m_xLabelFont = value; }
        }
        public Font YLabelFont
        {
            get { return m_yLabelFont; }
            set { m_yLabelFont = value; }
        }
        public string XTitle
        {
            get { return m_xTitle; }
            set { m_xTitle = value; }
        }
        public string YTitle
        {
            get { return m_yTitle; }
            set { m_yTitle = value; }
        }
        public Font XTitleFont
        {
            get { return m_xTitleFont; }
            set { m_xTitleFont = value; }
        }
        public Font YTitleFont
        {
            get { return m_yTitleFont; }
            set { m_yTitleFont = value; }
        }

        /// <summary>
        /// 設定情報をファイルから読み込んで反映する。
        /// </summary>
        /// <param name="appSettings">設定を読み込むファイルのデータ</param>
        /// <param name="commonSettingsArrayIndex">Common Settingsの配列インデックス</param>
        public void LoadSettings(AppSettings appSettings, int commonSettingsArrayIndex)
        {
            // The index selects one slot in each per-axis array of AppSettings. It must be within
            // those arrays' bounds, or the array reads below throw IndexOutOfRangeException.
            int index = commonSettingsArrayIndex;

            // Chart type, colors and widths come from single fields rather than arrays, so loading
            // with any index gives the same values for these.
            m_chartType = appSettings.m_chartType;
            // Colors are stored in AppSettings in another form and are turned back into Color by
            // Utilities.SetColorData.
            m_lineColor = Utilities.SetColorData(appSettings.m_lineColor);
            m_lineWidth = appSettings.m_lineWidth;
            m_colomnColor = Utilities.SetColorData(appSettings.m_colomnColor);
            m_colomnWidth = appSettings.m_colomnWidth;
            m_backgroundColor = Utilities.SetColorData(appSettings.m_backgroundColor);
            // Loading index 2, for example, reads m_xMin[2] through m_yTitleFont[2], and every one
            // of these arrays must have at least three elements.
            m_xMin = appSettings.m_xMin[index];
            m_xMax = appSettings.m_xMax[index];
            m_yMin = appSettings.m_yMin[index];
            m_yMax = appSettings.m_yMax[index];
            m_xAutoScale = appSettings.m_xAutoScale[index];
            m_yAutoScale = appSettings.m_yAutoScale[index];
            // Each font is rebuilt from its stored form, so the Font objects created as field
            // defaults are replaced.
            m_xLabelFont = Utilities.SetFontData(appSettings.m_xLabelFont[index]);
            m_yLabelFont = Utilities.SetFontData(appSettings.m_yLabelFont[index]);
            m_xTitleFont = Utilities.SetFontData(appSettings.m_xTitleFont[index]);
            m_yTitleFont = Utilities.SetFontData(appSettings.m_yTitleFont[index]);
        }

        /// <summary>
        /// 設定情報をファイルに書き込む。
        /// </summary>
        /// <param name="appSettings">設定を書き込むファイルのデータ</param>
        /// <param name="commonSettingsArrayIndex">Common Settingsの配列インデックス</param>
        public void WriteSettings(AppSettings appSettings, int commonSettingsArrayIndex)
        {
            // The same index as in LoadSettings. The arrays must already exist in appSettings and
            // be long enough, because this method writes into them without creating them.
            int index = commonSettingsArrayIndex;

            // These fields are not indexed, so when several instances write to one AppSettings,
            // the last writer's chart type, colors and widths are kept.
            appSettings.m_chartType = m_chartType;
            appSettings.m_lineColor = Utilities.ConvertColorStruct(m_lineColor);
            appSettings.m_lineWidth = m_lineWidth;
            appSettings.m_colomnColor = Utilities.ConvertColorStruct(m_colomnColor);
            appSettings.m_colomnWidth = m_colomnWidth;
            appSettings.m_backgroundColor = Utilities.ConvertColorStruct(m_backgroundColor);
            // Only the slot at index changes, and values held by other indices are left as they
            // were.
            appSettings.m_xMin[index] = m_xMin;
            appSettings.m_xMax[index] = m_xMax;
            appSettings.m_yMin[index] = m_yMin;
            appSettings.m_yMax[index] = m_yMax;
            appSettings.m_xAutoScale[index] = m_xAutoScale;
            appSettings.m_yAutoScale[index] = m_yAutoScale;
            // Fonts are turned into their stored form by Utilities.ConvertFontStruct, the reverse
            // of the SetFontData step in LoadSettings.
            appSettings.m_xLabelFont[index] = Utilities.ConvertFontStruct(m_xLabelFont);
            appSettings.m_yLabelFont[index] = Utilities.ConvertFontStruct(m_yLabelFont);
            appSettings.m_xTitleFont[index] = Utilities.ConvertFontStruct(m_xTitleFont);
            appSettings.m_yTitleFont[index] = Utilities.ConvertFontStruct(m_yTitleFont);
        }

    }
}
