/*
 * Holds the application's settings as public fields with defaults, so a whole object can be saved
 * and loaded as one unit. Colours and fonts are kept as plain ColorData and FontData values,
 * converted from System.Drawing objects through Utilities. Per-chart axis limits, autoscale flags
 * and fonts live in parallel arrays. Only the numCharts constructor allocates these arrays; the
 * parameterless one leaves them null.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms.DataVisualization.Charting;

namespace FFTAnalysis
{
    public class AppSettings
    {
        public string m_minTraceTimeBox = "";
        public string m_maxTraceTimeBox = "";
        public int m_stepFrequencyComboBox = default;
        public bool m_logButton = default;
        public bool m_linearButton = true;
        public string m_minBandWidthBox = "";
        public string m_maxBandWidthBox = "";
        public bool m_hannButton = true;
        public bool m_hammingButton = default;
        /// <summary>
        /// Stored as text like the other box values, starting at "0".
        /// </summary>
        public string m_windowOverlapBox = "0";
        public int m_humNoiseComboBox = default;

        public bool m_meanButton = true;
        public bool m_peakButton = default;
        public ExportTraceMode m_exportTraceMode = default;
        public SeriesChartType m_chartType = SeriesChartType.Column;
        public ColorData m_lineColor = Utilities.ConvertColorStruct(Color.Green);
        public int m_lineWidth = 1;
        public ColorData m_colomnColor = Utilities.ConvertColorStruct(Color.Green);
        public double m_colomnWidth = 1;
        public ColorData m_backgroundColor = Utilities.ConvertColorStruct(Color.White);
        public string m_saveFolderPath =
                Environment.GetFolderPath(
                            Environment.SpecialFolder.Personal);
        public string m_imageFormat = "emf";
        public bool m_isSpectrogramSaved = default;
        public string m_spectrogramPostfix = "Spectrogram";
        public bool m_isPSDSaved = default;
        public string m_psdPostfix = "Power spectrum density";
        public double m_minPowerThreshold = default;
        /// <summary>
        /// Starts as NaN, while the minimum threshold starts at zero.
        /// </summary>
        public double m_maxPowerThreshold = Double.NaN;
        public bool m_isAutoQuantization = true;
        public bool m_showPSDThresholds = true;
        public bool m_isColorScale = true;
        public int m_minLevel = default;
        public int m_maxLevel = 255;
        /// <summary>
        /// These arrays stay null until InitializeParameters runs. Index i of each array belongs to
        /// the same chart.
        /// </summary>
        public double[] m_xMin = default;
        public double[] m_xMax = default;
        public double[] m_yMin = default;
        public double[] m_yMax = default;
        public bool[] m_xAutoScale = default;
        public bool[] m_yAutoScale = default;
        public double m_xMinByTrace = Double.NaN;
        public double m_xMaxByTrace = Double.NaN;
        public FontData[] m_xLabelFont = default;
        public FontData[] m_yLabelFont = default;
        public FontData[] m_xTitleFont = default;
        public FontData[] m_yTitleFont = default;

        /// <summary>
        /// Leaves every per-chart array null, so code that reads them needs an instance built with
        /// numCharts.
        /// </summary>
        public AppSettings()
        {
        }

        public AppSettings(int numCharts)
        {
            InitializeParameters(numCharts);
        }

        /// <summary>
        /// A numCharts of zero gives empty arrays. A negative count makes the array creation throw
        /// OverflowException before any field is filled.
        /// </summary>
        private void InitializeParameters(int numCharts)
        {
            m_xMin = new double[numCharts];
            m_xMax = new double[numCharts];
            m_yMin = new double[numCharts];
            m_yMax = new double[numCharts];
            m_xAutoScale = new bool[numCharts];
            m_yAutoScale = new bool[numCharts];
            m_xLabelFont = new FontData[numCharts];
            m_yLabelFont = new FontData[numCharts];
            m_xTitleFont = new FontData[numCharts];
            m_yTitleFont = new FontData[numCharts];

            // Every chart starts with NaN limits and autoscale on for both axes. Axis labels use
            // Arial 8 regular and axis titles use Arial 9 bold.
            for (int i = 0; i < numCharts; i++)
            { 
                m_xMin[i] = Double.NaN;
                m_xMax[i] = Double.NaN;
                m_yMin[i] = Double.NaN;
                m_yMax[i] = Double.NaN;
                m_xAutoScale[i] = true;
                m_yAutoScale[i] = true;
                // Each slot gets its own converted FontData rather than sharing one object.
                m_xLabelFont[i] = 
                    Utilities.ConvertFontStruct(
                            new Font("Arial", 8f, FontStyle.Regular));
                m_yLabelFont[i] = 
                    Utilities.ConvertFontStruct(
                            new Font("Arial", 8f, FontStyle.Regular));
                m_xTitleFont[i] = 
                    Utilities.ConvertFontStruct(
                            new Font("Arial", 9f, FontStyle.Bold));
                m_yTitleFont[i] = 
                    Utilities.ConvertFontStruct(
                            new Font("Arial", 9f, FontStyle.Bold));
            }
        }
    }

    /// <summary>
    /// Stores the alpha, red, green and blue parts of a colour as separate ints.
    /// </summary>
    public class ColorData
    {
        public int A;
        public int R;
        public int G;
        public int B;

        public ColorData()
        {
        }
    }

    /// <summary>
    /// Keeps settings that sit apart from AppSettings: the application name and the display size.
    /// </summary>
    public class CommonAppSettings
    {
        public string m_applicationName;
        public Size m_displaySize;

        public CommonAppSettings()
        {
            m_applicationName = "FFT Analysis";
            // The display size defaults to the small size from ConstProvider.
            m_displaySize = ConstProvider.SMALL_DISPLAY_SIZE;
        }
    }

    /// <summary>
    /// Stores a font as its name, an integer size and a style, in place of a Font object.
    /// </summary>
    public class FontData
    {
        public string FontName;
        public int FontSize;
        public System.Drawing.FontStyle FontStyle;

        public FontData()
        {
        }
    }
}
