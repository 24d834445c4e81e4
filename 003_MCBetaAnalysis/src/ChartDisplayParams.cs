/*
 * Holds the look and axis settings for one chart, with defaults set in the field initializers. It
 * hands them out through plain get and set properties that do no checking. The constructor's index
 * picks the Y-axis title: 0 gives the channel-number title and 1 the firing-rate title.
 */
using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace MultiChBurstAnalysis
{
    public class ChartDisplayParams
    {
        /// <summary>
        /// Defaults are color-coded raster markers, a raster level cap of 1000, and a green column
        /// series on a white background.
        /// </summary>
        private RasterMarkerType m_rasterMarkerType = RasterMarkerType.Color;
        private int m_rasterLevelMax = 1000;
        private SeriesChartType m_chartType = SeriesChartType.Column;
        private Color m_lineColor = Color.Green;
        private int m_lineWidth = 1;
        private Color m_colomnColor = Color.Green;
        private double m_colomnWidth = 1;
        private Color m_backgroundColor = Color.White;
        /// <summary>
        /// NaN axis limits mean that no limit has been set, which a NaN check can tell apart from a
        /// real zero; both auto-scale flags start true.
        /// </summary>
        private double m_xMin = double.NaN;
        private double m_xMax = double.NaN;
        private double m_yMin = double.NaN;
        private double m_yMax = double.NaN;
        private bool m_xAutoScale = true;
        private bool m_yAutoScale = true;
        /// <summary>
        /// A second X range kept under the ByTrace names; it is independent of XMin and XMax and
        /// also NaN until set.
        /// </summary>
        private double m_xMinByTrace = double.NaN;
        private double m_xMaxByTrace = double.NaN;
        /// <summary>
        /// Only the X title has a fixed default; the Y title comes from the constructor.
        /// </summary>
        private string m_xTitle = "Time";
        private string m_yTitle;

        // フォント指定
        private Font m_xTitleFont = new Font("Arial", 9, FontStyle.Bold);
        /// <summary>
        /// Each instance creates its own four Arial fonts: bold 9-point fonts for the titles and
        /// regular 8-point fonts for the labels.
        /// </summary>
        private Font m_yTitleFont = new Font("Arial", 9, FontStyle.Bold);
        private Font m_xLabelFont = new Font("Arial", 8, FontStyle.Regular);
        private Font m_yLabelFont = new Font("Arial", 8, FontStyle.Regular);
        /// <summary>
        /// With no initializer, the display mode starts as the enum's zero value.
        /// </summary>
        private RasterChannelDisplayMode m_rasterChannelDisplayMode;

        public ChartDisplayParams(int chartKindIndex)
        {
            // An index other than 0 or 1 throws IndexOutOfRangeException, so callers must pass one
            // of those two.
            string[] yTitles = new string[] { "Channel Number", "Array-wide Spike Detection Rate (spikes/sec)" };
            m_yTitle = yTitles[chartKindIndex];
        }

        public RasterMarkerType RasterMarkerType
        {
            get
            {
                return m_rasterMarkerType;
            }
            set
            {
                m_rasterMarkerType = value;
            }
        }
        public int RasterLevelMax
        {
            get
            {
                return m_rasterLevelMax;
            }
            set
            {
                m_rasterLevelMax = value;
            }
        }
        public SeriesChartType ChartType
        {
            get
            {
                return m_chartType;
            }
            set
            {
                m_chartType = value;
            }
        }
        public Color LineColor
        {
            get
            {
                return m_lineColor;
            }
            set
            {
                m_lineColor = value;
            }
        }
        public int LineWidth
        {
            get
            {
                return m_lineWidth;
            }
            set
            {
                m_lineWidth = value;
            }
        }
        public Color ColomnColor
        {
            get
            {
                return m_colomnColor;
            }
            set
            {
                m_colomnColor = value;
            }
        }
        /// <summary>
        /// Column width is a double while line width is an int, so fractional widths are possible
        /// only for columns.
        /// </summary>
        public double ColomnWidth
        {
            get
            {
                return m_colomnWidth;
            }
            set
            {
                m_colomnWidth = value;
            }
        }
        public Color BgColor
        {
            get
            {
                return m_backgroundColor;
            }
            set
            {
                m_backgroundColor = value;
            }
        }
        public double XMin
        {
            get
            {
                return m_xMin;
            }
            set
            {
                m_xMin = value;
            }
        }
        public double XMax
        {
            get
            {
                return m_xMax;
            }
            set
            {
                m_xMax = value;
            }
        }
        public double YMin
        {
            get
            {
                return m_yMin;
            }
            set
            {
                m_yMin = value;
            }
        }
        public double YMax
        {
            get
            {
                return m_yMax;
            }
            set
            {
                m_yMax = value;
            }
        }
        public bool XAutoScale
        {
            get
            {
                return m_xAutoScale;
            }
            set
            {
                m_xAutoScale = value;
            }
        }
        public bool YAutoScale
        {
            get
            {
                return m_yAutoScale;
            }
            set
            {
                m_yAutoScale = value;
            }
        }
        public double XMinByTrace
        {
            get
            {
                return m_xMinByTrace;
            }
            set
            {
                m_xMinByTrace = value;
            }
        }
        public double XMaxByTrace
        {
            get
            {
                return m_xMaxByTrace;
            }
            set
            {
                m_xMaxByTrace = value;
            }
        }
        public string XTitle
        {
            get
            {
                return m_xTitle;
            }
            set
            {
                m_xTitle = value;
            }
        }
        public string YTitle
        {
            get
            {
                return m_yTitle;
            }
            set
            {
                m_yTitle = value;
            }
        }
        /// <summary>
        /// The setter swaps the reference only; the Font it replaces is not disposed or otherwise
        /// touched here.
        /// </summary>
        public Font XTitleFont
        {
            get
            {
                return m_xTitleFont;
            }
            set
            {
                m_xTitleFont = value;
            }
        }
        public Font YTitleFont
        {
            get
            {
                return m_yTitleFont;
            }
            set
            {
                m_yTitleFont = value;
            }
        }
        public Font XLabelFont
        {
            get
            {
                return m_xLabelFont;
            }
            set
            {
                m_xLabelFont = value;
            }
        }
        public Font YLabelFont
        {
            get
            {
                return m_yLabelFont;
            }
            set
            {
                m_yLabelFont = value;
            }
        }
        /// <summary>
        /// The value is only stored here; nothing in this class reads it back.
        /// </summary>
        public RasterChannelDisplayMode RasterChannelDisplayMode
        {
            get
            {
                return m_rasterChannelDisplayMode;
            }
            set
            {
                m_rasterChannelDisplayMode = value;
            }
        }
    }
}
