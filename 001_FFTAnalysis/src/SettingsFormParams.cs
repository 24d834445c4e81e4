/*
 * Holds the FFT analysis settings as plain properties with no validation, so any value a caller
 * sets is kept as given. Start time, end time and maximum band frequency begin as NaN, so
 * arithmetic on them gives NaN until they are assigned. The window size starts at 32 points and
 * mean PSD starts on. The enums, overlap, minimum band frequency and log flag start at their type
 * defaults of zero or false.
 */
namespace FFTAnalysis
{
    public class SettingsFormParams
    {
        private double m_analysisStartTime = double.NaN;
        private double m_analysisEndTime = double.NaN;
        private int m_numPointsWindow = 32;

        private bool m_isYAxisLog;

        private double m_minBandFrequency;
        private double m_maxBandFrequency = double.NaN;

        private WindowFunctionType m_windowFunctionType;
        private double m_windowOverlap;

        private bool m_isMeanPSD = true;

        private HumNoiseRemovalMode m_humNoiseRemovalMode;

        public double AnalysisStartTime { get { return m_analysisStartTime; } set { m_analysisStartTime = value; } }       
        public double AnalysisEndTime { get { return m_analysisEndTime; } set { m_analysisEndTime = value; } }
        public int NumPointsWindow { get { return m_numPointsWindow; } set { m_numPointsWindow = value; } }
        
        public bool IsYAxisLog { get { return m_isYAxisLog; } set { m_isYAxisLog = value; } }
        
        public double MinBandFrequency { get { return m_minBandFrequency; } set { m_minBandFrequency = value; } }
        public double MaxBandFrequency { get { return m_maxBandFrequency; } set { m_maxBandFrequency = value; } }
        
        public WindowFunctionType WindowFunctionType { get { return m_windowFunctionType; } set { m_windowFunctionType = value; } }
        public double WindowOverlap { get { return m_windowOverlap; } set { m_windowOverlap = value; } }
        
        public bool IsMeanPSD { get { return m_isMeanPSD; } set { m_isMeanPSD = value; } }
        
        public HumNoiseRemovalMode HumNoiseRemovalMode { get { return m_humNoiseRemovalMode; } set { m_humNoiseRemovalMode = value; } }
    }
}
