/*
 * Holds the spectrogram's display state and copies it to and from an AppSettings object. The
 * values fall into two groups. Power thresholds, quantization and colour flags, the level range
 * and the by-trace x range are single values in AppSettings. Axis limits, autoscale flags and
 * fonts are arrays there, read and written at the index the caller passes. LoadSettings and
 * WriteSettings mirror each other field for field, and Utilities converts fonts between Font
 * objects and their stored form. The axis titles take part in neither method, so they keep
 * whatever they hold.
 */
using System;
using System.Drawing;

namespace FFTAnalysis
{
    public class SpectrogramDisplayParams // Holds the display settings of the spectrogram
    {
        private double m_minPowerThreshold;
        private double m_maxPowerThreshold = double.NaN;
        private bool m_isAutoQuantization = true;
        private bool m_showPSDThresholds = true;
        private bool m_isColorScale = true;
        private int m_minLevel;
        /// <summary>
        /// The default is one below NUM_LEVELS_SPECTROGRAM, so with 256 levels the default range of
        /// 0 to 255 covers every level.
        /// </summary>
        private int m_maxLevel = ConstProvider.NUM_LEVELS_SPECTROGRAM - 1;
        /// <summary>
        /// The axis limits and by-trace limits start as NaN, so any comparison against them is
        /// false until real values are set.
        /// </summary>
        private double m_xMin = double.NaN;
        private double m_xMax = double.NaN;
        private double m_yMin = double.NaN;
        private double m_yMax = double.NaN;
        private double m_xMinByTrace = double.NaN;
        private double m_xMaxByTrace = double.NaN;
        private bool m_xAutoScale = true;
        private bool m_yAutoScale = true;
        /// <summary>
        /// Each instance builds its own Font objects: 8-point regular for the labels and 9-point
        /// bold for the titles.
        /// </summary>
        private Font m_xLabelFont = new Font("Arial", 8, FontStyle.Regular);
        private Font m_yLabelFont = new Font("Arial", 8, FontStyle.Regular);
        private string m_xTitle = "Time";
        private string m_yTitle = "Frequency (Hz)";
        private Font m_xTitleFont = new Font("Arial", 9, FontStyle.Bold);
        private Font m_yTitleFont = new Font("Arial", 9, FontStyle.Bold);

        public double MinPowerThreshold { get { return m_minPowerThreshold; } set { m_minPowerThreshold = value; } }
        public double MaxPowerThreshold { get { return m_maxPowerThreshold; } set { m_maxPowerThreshold = value; } }
        public bool IsAutoQuantization { get { return m_isAutoQuantization; } set { m_isAutoQuantization = value; } }
        public bool ShowPSDThresholds { get { return m_showPSDThresholds; } set { m_showPSDThresholds = value; } }
        public bool IsColorScale { get { return m_isColorScale; } set { m_isColorScale = value; } }

        public int MinLevel { get { return m_minLevel; } set { m_minLevel = value; } }
        public int MaxLevel { get { return m_maxLevel; } set { m_maxLevel = value; } }

        public double XMin { get { return m_xMin; } set { m_xMin = value; } }
        public double XMax { get { return m_xMax; } set { m_xMax = value; } }

        public double YMin { get { return m_yMin; } set { m_yMin = value; } }
        public double YMax { get { return m_yMax; } set { m_yMax = value; } }

        public bool XAutoScale { get { return m_xAutoScale; } set { m_xAutoScale = value; } }
        public bool YAutoScale { get { return m_yAutoScale; } set { m_yAutoScale = value; } }

        public double XMinByTrace { get { return m_xMinByTrace; } set { m_xMinByTrace = value; } }        
        public double XMaxByTrace { get { return m_xMaxByTrace; } set { m_xMaxByTrace = value; } }

        public Font XLabelFont { get { return m_xLabelFont; } set { m_xLabelFont = value; } }
        public Font YLabelFont { get { return m_yLabelFont; } set { m_yLabelFont = value; } }
        public String XTitle { get { return m_xTitle; } set { m_xTitle = value; } }
        public String YTitle { get { return m_yTitle; } set { m_yTitle = value; } }
        public Font XTitleFont { get { return m_xTitleFont; } set { m_xTitleFont = value; } }
        public Font YTitleFont { get { return m_yTitleFont; } set { m_yTitleFont = value; } }
    
        /// <summary>
        /// Reads at index commonSettingsArrayIndex in every per-chart array of appSettings, and
        /// that index must exist in each of them or an IndexOutOfRangeException is thrown. The
        /// single values are copied first, so a bad index leaves them loaded while the axis
        /// settings keep their old values.
        /// </summary>
        public void LoadSettings(AppSettings appSettings, int commonSettingsArrayIndex)
        {
            int i = commonSettingsArrayIndex;

            m_minPowerThreshold = appSettings.m_minPowerThreshold;
            m_maxPowerThreshold = appSettings.m_maxPowerThreshold;
            m_isAutoQuantization = appSettings.m_isAutoQuantization;
            m_showPSDThresholds = appSettings.m_showPSDThresholds;
            m_isColorScale = appSettings.m_isColorScale;
            m_minLevel = appSettings.m_minLevel;
            m_maxLevel = appSettings.m_maxLevel;

            m_xMin = appSettings.m_xMin[i];
            m_xMax = appSettings.m_xMax[i];
            m_yMin = appSettings.m_yMin[i];
            m_yMax = appSettings.m_yMax[i];
            // The by-trace range is one shared value, not indexed, so every chart index loads the
            // same pair.
            m_xMinByTrace = appSettings.m_xMinByTrace;
            m_xMaxByTrace = appSettings.m_xMaxByTrace;
            m_xAutoScale = appSettings.m_xAutoScale[i];
            m_yAutoScale = appSettings.m_yAutoScale[i];

            // Replaces the Font objects with new ones that Utilities.SetFontData builds from the
            // stored data at this index.
            m_xLabelFont = Utilities.SetFontData(appSettings.m_xLabelFont[i]);
            m_yLabelFont = Utilities.SetFontData(appSettings.m_yLabelFont[i]);
            m_xTitleFont = Utilities.SetFontData(appSettings.m_xTitleFont[i]);
            m_yTitleFont = Utilities.SetFontData(appSettings.m_yTitleFont[i]);
        }
    
        /// <summary>
        /// Writes into the existing arrays of appSettings at the given index without resizing them,
        /// so entries at other indices are left as they are. The single values, however, overwrite
        /// whatever a write for another index stored.
        /// </summary>
        public void WriteSettings(AppSettings appSettings, int commonSettingsArrayIndex)
        {
            int i = commonSettingsArrayIndex;

            appSettings.m_minPowerThreshold = m_minPowerThreshold;
            appSettings.m_maxPowerThreshold = m_maxPowerThreshold;
            appSettings.m_isAutoQuantization = m_isAutoQuantization;
            appSettings.m_showPSDThresholds = m_showPSDThresholds;
            appSettings.m_isColorScale = m_isColorScale;
            appSettings.m_minLevel = m_minLevel;
            appSettings.m_maxLevel = m_maxLevel;

            appSettings.m_xMin[i] = m_xMin;
            appSettings.m_xMax[i] = m_xMax;
            appSettings.m_yMin[i] = m_yMin;
            appSettings.m_yMax[i] = m_yMax;

            appSettings.m_xMinByTrace = m_xMinByTrace;
            appSettings.m_xMaxByTrace = m_xMaxByTrace;
            appSettings.m_xAutoScale[i] = m_xAutoScale;
            appSettings.m_yAutoScale[i] = m_yAutoScale;

            // Fonts are stored in the form that Utilities.ConvertFontStruct returns, not as Font
            // objects.
            appSettings.m_xLabelFont[i] = Utilities.ConvertFontStruct(m_xLabelFont);
            appSettings.m_yLabelFont[i] = Utilities.ConvertFontStruct(m_yLabelFont);
            appSettings.m_xTitleFont[i] = Utilities.ConvertFontStruct(m_xTitleFont);
            appSettings.m_yTitleFont[i] = Utilities.ConvertFontStruct(m_yTitleFont);
        }
    }
}
