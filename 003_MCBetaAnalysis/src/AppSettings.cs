using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// Application settings
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// Application MainForm size
        /// </summary>
        public Size MainFormSize;

        /// <summary>
        /// Raster plot marker type
        /// </summary>
        public RasterMarkerType[] m_rasterMarkerType;

        /// <summary>
        /// Firing rate chart type
        /// </summary>
        public SeriesChartType[] m_chartType;

        /// <summary>
        /// Firing rate chart line color
        /// </summary>
        public ColorData[] m_lineColor;

        /// <summary>
        /// Firing rate chart line width
        /// </summary>
        public int[] m_lineWidth;

        /// <summary>
        /// Firing rate chart column color
        /// </summary>
        public ColorData[] m_colomnColor;

        /// <summary>
        /// Firing rate chart column width
        /// </summary>
        public double[] m_colomnWidth;

        /// <summary>
        /// Firing rate chart background color
        /// </summary>
        public ColorData[] m_backgroundColor;

        /// <summary>
        /// Firing rate chart X axis minimum
        /// </summary>
        public double[] m_xMin;

        /// <summary>
        /// Firing rate chart X axis maximum
        /// </summary>
        public double[] m_xMax;

        /// <summary>
        /// Firing rate chart Y axis minimum
        /// </summary>
        public double[] m_yMin;

        /// <summary>
        /// Firing rate chart Y axis maximum
        /// </summary>
        public double[] m_yMax;

        /// <summary>
        /// Firing rate chart X axis auto scale
        /// </summary>
        public bool[] m_xAutoScale;

        /// <summary>
        /// Firing rate chart Y axix auto scale
        /// </summary>
        public bool[] m_yAutoScale;

        /// <summary>
        /// Firing rate chart X axis title font
        /// </summary>
        public FontData[] m_xTitleFont;

        /// <summary>
        /// Firing rate chart Y axis title font
        /// </summary>
        public FontData[] m_yTitleFont;

        /// <summary>
        /// Firing rate chart X axis label font
        /// </summary>
        public FontData[] m_xLabelFont;

        /// <summary>
        /// Firing rate chart Y axis label font
        /// </summary>
        public FontData[] m_yLabelFont;

        /// <summary>
        /// Firing rate chart smoothing width
        /// </summary>
        public int m_numBinsForSmoothing;

        /// <summary>
        /// Bin width for firing rate calculation
        /// </summary>
        public int m_binWidth = 1000;

        /// <summary>
        /// Detection method for burst events
        /// </summary>
        public DetectionMethod m_detectionMethod;

        /// <summary>
        /// High Threshold for burst events
        /// </summary>
        public double m_highThreshold = 1000;

        /// <summary>
        /// Low Threshold for burst events
        /// </summary>
        public double m_lowThreshold = 500;

        /// <summary>
        /// Median multiple (%)
        /// </summary>
        public int m_medianMultiple = 500;

        /// <summary>
        /// Half duration
        /// </summary>
        public int m_halfDuration = 1000;

        /// <summary>
        /// Burst event extraction mode
        /// </summary>
        public BurstEventExtractionMode m_burstEventExtractionMode;

        /// <summary>
        /// Select rasterplot display pattern (all or one channel)
        /// </summary>
        public RasterChannelDisplayMode[] m_rasterChannelDisplayMode;

        /// <summary>
        /// Folder path to save
        /// </summary>
        public string m_saveFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

        /// <summary>
        /// Save image format
        /// </summary>
        public string m_imageFormat = "emf";

        /// <summary>
        /// Export Trace Mode
        /// </summary>
        public ExportTraceMode m_exportTraceMode;

        /// <summary>
        /// The select chart image to save
        /// </summary>
        public bool m_isChartImageSaved;

        /// <summary>
        /// Chart image file postfix
        /// </summary>
        public string m_chartImagePostfix = "Spike events";

        /// <summary>
        /// The select ASDR to save
        /// </summary>
        public bool m_isASDRSaved;

        /// <summary>
        /// ASDR file postfix
        /// </summary>
        public string m_asdrPostfix = "Chart";

        /// <summary>
        /// The select burst traces to save
        /// </summary>
        public bool m_isBurstTraceSaved;
        
        /// <summary>
        /// Burst traces file postfix
        /// </summary>
        public string m_burstTracePostfix = "Burst";

        /// <summary>
        /// The select summary results to save
        /// </summary>
        public bool m_isSummaryResultsSaved;

        /// <summary>
        /// Summary results file postfix
        /// </summary>
        public string m_summaryResultsPostfix = "Summary values";

        /// <summary>
        /// The select individual results to save
        /// </summary>
        public bool m_isIndividualResultsSaved;

        /// <summary>
        /// Individual results file postfix
        /// </summary>
        public string m_individualResultsPostfix = "Individual values";

        /// <summary>
        /// The select details to save
        /// </summary>
        public bool m_isDetailsSaved;

        /// <summary>
        /// Details file postfix
        /// </summary>
        public string m_detailPostfix = "Details";

        /// <summary>
        /// Initializes a new instance of the <see cref="AppSettings"/> class.
        /// </summary>
        public AppSettings()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppSettings"/> class.
        /// </summary>
        /// <param name="numCharts">the number of charts</param>
        public AppSettings(int numCharts)
        {
            // Only this overload allocates the per-chart arrays. The parameterless constructor
            // leaves every one of them null, so code using that constructor must fill them before
            // indexing.
            InitializeParameters(numCharts);
        }

        /// <summary>
        /// Initializes the parameters.
        /// </summary>
        /// <param name="numCharts">the number of charts</param>
        private void InitializeParameters(int numCharts)
        {
            // Every per-chart array gets the same length, and index i means chart i in all of
            // them. An array added here needs the same length and a default in the loop below, or
            // indexing by chart will throw. A numCharts of 0 gives empty arrays. A negative value
            // makes the array allocation throw OverflowException.
            m_rasterMarkerType = new RasterMarkerType[numCharts];
            m_chartType = new SeriesChartType[numCharts];
            m_lineColor = new ColorData[numCharts];
            m_lineWidth = new int[numCharts];
            m_colomnColor = new ColorData[numCharts];
            m_colomnWidth = new double[numCharts];
            m_backgroundColor = new ColorData[numCharts];
            m_xMin = new double[numCharts];
            m_xMax = new double[numCharts];
            m_yMin = new double[numCharts];
            m_yMax = new double[numCharts];
            m_xAutoScale = new bool[numCharts];
            m_yAutoScale = new bool[numCharts];
            m_xTitleFont = new FontData[numCharts];
            m_yTitleFont = new FontData[numCharts];
            m_xLabelFont = new FontData[numCharts];
            m_yLabelFont = new FontData[numCharts];
            m_rasterChannelDisplayMode = new RasterChannelDisplayMode[numCharts];

            // Each chart gets its own ColorData and FontData instances. If one instance were
            // shared across the slots, editing one chart's color or font would change every chart.
            for (int i = 0; i < numCharts; i++)
            {
                // A new chart starts as a black-marker raster showing all channels, with a
                // point-style firing rate chart.
                m_rasterMarkerType[i] = RasterMarkerType.Black;
                m_chartType[i] = SeriesChartType.Point;
                // The color objects keep the default field values: A, R, G and B are all 0 until
                // they are assigned.
                m_lineColor[i] = new ColorData();
                // Line and column widths start at 0 rather than a visible width. Callers must set
                // them before the values are useful for drawing.
                m_lineWidth[i] = 0;
                m_colomnColor[i] = new ColorData();
                m_colomnWidth[i] = 0;
                m_backgroundColor[i] = new ColorData();
                // NaN marks an axis limit as unset. It matches the charting library's own use of
                // NaN on Axis.Minimum and Axis.Maximum for automatic scaling. Any ordering check
                // such as min < max is false while either limit is NaN, so a limit must be
                // assigned before it is compared.
                m_xMin[i] = double.NaN;
                m_xMax[i] = double.NaN;
                m_yMin[i] = double.NaN;
                m_yMax[i] = double.NaN;
                // Auto scale starts on for both axes, which agrees with the NaN limits above.
                m_xAutoScale[i] = true;
                m_yAutoScale[i] = true;
                // The font objects keep their default fields: a null name, size 0 and the
                // FontStyle whose value is 0. These must be filled before a font is built from
                // them.
                m_xTitleFont[i] = new FontData();
                m_yTitleFont[i] = new FontData();
                m_xLabelFont[i] = new FontData();
                m_yLabelFont[i] = new FontData();
                m_rasterChannelDisplayMode[i] = RasterChannelDisplayMode.All;
            }
        }
    }

    /// <summary>
    /// Color Data class
    /// </summary>
    public class ColorData
    {
        /// <summary>
        /// A
        /// </summary>
        public int A;

        /// <summary>
        /// R
        /// </summary>
        public int R;

        /// <summary>
        /// G
        /// </summary>
        public int G;

        /// <summary>
        /// B
        /// </summary>
        public int B;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorData"/> class.
        /// </summary>
        public ColorData()
        {

        }
    }

    /// <summary>
    /// Font Data class
    /// </summary>
    public class FontData
    {
        /// <summary>
        /// Font Name
        /// </summary>
        public string FontName;

        /// <summary>
        /// Font Size
        /// </summary>
        public int FontSize;

        /// <summary>
        /// Font Style
        /// </summary>
        public FontStyle FontStyle;

        /// <summary>
        /// Initializes a new instance of the <see cref="FontData"/> class.
        /// </summary>
        public FontData()
        {

        }
    }
}
