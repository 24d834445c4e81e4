/*
 * Keeps one shared DataManager that carries the program's current state: the input file path and
 * its header, per-trace flags and sizes, the STFT and spectrogram results, and the settings, chart
 * display, spectrogram display and batch export objects. Every property is a plain get/set with no
 * checks, so any caller can replace any part. The four parameter objects are created with their
 * defaults when the instance is built. The path, header, arrays and results stay at their default
 * values until someone assigns them.
 */
using System;

namespace FFTAnalysis
{
    public class DataManager
    {
        public enum GraphType { PSD, Spectrogram }

        private static DataManager instance;
        private string m_inputFilePath;
        private File.HeaderInfo m_headerInfo;
        private SettingsFormParams m_fftAnalysisParams = new SettingsFormParams();
        private ChartDisplayParams m_chartDisplayParams = new ChartDisplayParams();
        private SpectrogramDisplayParams m_spectrogramDisplayParams = new SpectrogramDisplayParams();
        private BatchExportManager m_BatchExportManager = new BatchExportManager();

        private int m_firstTraceSize;
        private bool[] m_analyzedTraceList;
        private int[] m_actualTraceSizeList;
        private STFTData m_stftData;
        private SpectrogramData m_spectrogramData;

        /// <summary>
        /// The constructor is private, so the only way to get an instance is through Instance.
        /// </summary>
        private DataManager()
        {
        }

        /// <summary>
        /// Builds the object on first access and returns that same object on every later call.
        /// </summary>
        public static DataManager Instance { get { if (instance == null) { instance = new DataManager(); } return instance; } } //singleton

        public String InputFilePath { get { return m_inputFilePath; } set { m_inputFilePath = value; } }
        public File.HeaderInfo HeaderInfo { get { return m_headerInfo; } set { m_headerInfo = value; } }
        public int FirstTraceSize { get { return m_firstTraceSize; } set { m_firstTraceSize = value; } }
        /// <summary>
        /// Arrays are returned by reference, so changing an element through this getter changes the
        /// shared state without calling the setter.
        /// </summary>
        public bool[] AnalyzedTraceList { get { return m_analyzedTraceList; } set { m_analyzedTraceList = value; } }
        public int[] ActualTraceSizeList { get { return m_actualTraceSizeList; } set { m_actualTraceSizeList = value; } }
        public STFTData STFTAnalysisData { get { return m_stftData; } set { m_stftData = value; } }
        public SpectrogramData SpectrogramData { get { return m_spectrogramData; } set { m_spectrogramData = value; } }
        public SettingsFormParams SettingsFormParams { get { return m_fftAnalysisParams; } set { m_fftAnalysisParams = value; } }
        public ChartDisplayParams ChartDisplayParams { get { return m_chartDisplayParams; } set { m_chartDisplayParams = value; } }
        public SpectrogramDisplayParams SpectrogramDisplayParams { get { return m_spectrogramDisplayParams; } set { m_spectrogramDisplayParams = value; } }
        public BatchExportManager BatchExportManager { get { return m_BatchExportManager; } set { m_BatchExportManager = value; } }
    }
}
