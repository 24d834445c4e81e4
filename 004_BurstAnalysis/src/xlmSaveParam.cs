/*
 * Collects the settings kept in BurstIni.xml: burst detection parameters per channel, per-chart
 * appearance and axis ranges, and batch export choices with their postfixes. The chart arrays are
 * flat, with one slot per channel, chart and trace. They stay null until SetSaveParamInXml sizes
 * them for a trace count. The export fields carry their defaults from construction. FontData and
 * ColorData hold a font and a color as plain fields.
 */
namespace Burst_Analysis
{
    /// <summary>
    /// BurstIni.xmlに保存する設定
    /// </summary>
    public class xlmSaveParam
    {
        /// <summary>
        /// Both constants size the arrays in SetSaveParamInXml.
        /// </summary>
        const int CHANNEL_COUNT = 64;
        const int CHART_COUNT = 5;

        /// <summary>
        /// One entry per channel, filled with new objects by SetSaveParamInXml.
        /// </summary>
        public BurstDetectionParameters[] Param;

        //グラフ設定 (ch * 5 + chart) * traceCount + trace
        public FontData[] XTitleFont;
        /// <summary>
        /// Slot index example: channel 2, chart 1, trace 0 with 3 traces gives (2*5+1)*3+0 = 33;
        /// every chart array here shares that indexing.
        /// </summary>
        public FontData[] YTitleFont;
        public FontData[] XLabelFont;
        public FontData[] YLabelFont;
        public FontData[] TitleFont;
        public ColorData[] LineColor;
        public ColorData[] MerkerColor;
        public ColorData[] ColomnColor;
        public ColorData[] BGColor;
        public double[] LineWidth;
        public double[] MerkerWidth;
        public double[] ColomnWidth;
        public string[] ChartType;
        /// <summary>
        /// Axis range per chart slot, indexed like the arrays above.
        /// </summary>
        public double[] _xMax;
        public double[] _xMin;
        public double[] _yMax;
        public double[] _yMin;

        //バッチエクスポート設定
        public string m_saveFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        /// <summary>
        /// The folder defaults to the user's Personal folder and the image format to emf.
        /// </summary>
        public ExportTraceMode m_exportTraceMode;
        public string m_imageFormat = "emf";

        /// <summary>
        /// Which chart images the batch export saves; all are off by default.
        /// </summary>
        public bool m_isSpikesImageSaved = false;
        public bool m_isNumBurstsImageSaved = false;
        public bool m_isNumSpikesImageSaved = false;
        public bool m_isIBIImageSaved = false;
        public bool m_isDurationImageSaved = false;

        /// <summary>
        /// Which data tables the batch export saves; all are off by default.
        /// </summary>
        public bool m_isNumBurstsSaved = false;
        public bool m_isNumSpikesSaved = false;
        public bool m_isIBISaved = false;
        public bool m_isDurationSaved = false;
        public bool m_isInformationSaved = false;

        /// <summary>
        /// Default postfixes for the exported images, one per chart kind.
        /// </summary>
        public string m_spikesImagePostfix = "Spike events";
        public string m_numBurstsImagePostfix = "Number of bursts in a trace";
        public string m_numSpikesImagePostfix = "Number of spikes in a burst";
        public string m_ibiImagePostfix = "Inter-burst interval";
        public string m_durationImagePostfix = "Duration of a burst";

        /// <summary>
        /// Default postfixes for the exported data, matching the image ones except for the
        /// whole-table export.
        /// </summary>
        public string m_numBurstsPostfix = "Number of bursts in a trace";
        public string m_numSpikesPostfix = "Number of spikes in a burst";
        public string m_ibiPostfix = "Inter-burst interval";
        public string m_durationPostfix = "Duration of a burst";
        public string m_informationPostfix = "All";

        /// <summary>
        /// 64ch x 5グラフ x トレース数の領域を確保します
        /// </summary>
        public void SetSaveParamInXml(int traceCount)
        {
            // Param is replaced by 64 fresh parameter objects on each call, dropping any earlier
            // values.
            Param = new BurstDetectionParameters[CHANNEL_COUNT];
            for (int i = 0; i < CHANNEL_COUNT; i++)
                Param[i] = new BurstDetectionParameters();

            // count = 64 * 5 * traceCount, e.g. 640 for two traces; a trace count of 0 gives empty
            // arrays and a negative one throws OverflowException.
            int count = CHANNEL_COUNT * CHART_COUNT * traceCount;
            // Reference-type arrays start with null entries; only Param gets objects here, so font
            // and color slots must be filled before their fields are read.
            XTitleFont = new FontData[count];
            YTitleFont = new FontData[count];
            XLabelFont = new FontData[count];
            YLabelFont = new FontData[count];
            TitleFont = new FontData[count];
            LineColor = new ColorData[count];
            MerkerColor = new ColorData[count];
            ColomnColor = new ColorData[count];
            BGColor = new ColorData[count];
            LineWidth = new double[count];
            MerkerWidth = new double[count];
            ColomnWidth = new double[count];
            ChartType = new string[count];
            // Numeric slots start at 0.
            _xMax = new double[count];
            _xMin = new double[count];
            _yMax = new double[count];
            _yMin = new double[count];
        }
    }

    /// <summary>
    /// フォントの保存形式
    /// </summary>
    public class FontData
    {
        /// <summary>
        /// A font stored as its name, size and style.
        /// </summary>
        public string FontName;
        public float FontSize;
        public System.Drawing.FontStyle FontStyle;
    }

    /// <summary>
    /// 色の保存形式
    /// </summary>
    public class ColorData
    {
        /// <summary>
        /// Color channels as ints; nothing here limits them to 0–255.
        /// </summary>
        public int A;
        public int R;
        public int G;
        public int B;
    }
}
