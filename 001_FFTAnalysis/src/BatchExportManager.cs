/*
 * Writes analysis results to a folder as spectrogram images and power-spectral-density CSV tables,
 * either for the displayed trace or for every trace, depending on the export trace mode.
 * SaveResults first checks that DataManager holds the data each selected output needs, then calls
 * the image writer and the CSV writer. CheckIfFileExists builds the same paths the writers
 * produce, so running it before SaveResults lets the user clear name clashes. Settings live in
 * plain fields that LoadBatchExportSettings and WriteSettings copy to and from AppSettings.
 */
using FFTAnalysis.File;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace FFTAnalysis
{
    /// <summary>
    /// 解析結果であるスペクトログラム画像とPSDのCSVを一括保存する
    /// </summary>
    public class BatchExportManager
    {
        /// <summary>
        /// 保存を実施するフォルダパス
        /// </summary>
        private string m_saveFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>
        /// Kept and persisted here only; the save and check methods take their folder as an
        /// argument instead of reading this value.
        /// </summary>
        public string SaveFolderPath
        {
            get { return m_saveFolderPath; }
            set { m_saveFolderPath = value; }
        }
        /// <summary>
        /// 保存対象に設定するトレースデータの指定オプション
        /// </summary>
        private ExportTraceMode m_exportTraceMode;
        /// <summary>
        /// Single writes files for the displayed trace only, AllInEach writes one image and one CSV
        /// per trace, and AllInOne writes one image per trace but a single CSV holding every trace.
        /// </summary>
        public ExportTraceMode ExportTraceMode
        {
            get { return m_exportTraceMode; }
            set { m_exportTraceMode = value; }
        }
        /// <summary>
        /// スペクトログラムのファイル形式
        /// </summary>
        private string m_imageFormat = "emf";
        /// <summary>
        /// Used verbatim as the extension after a dot, e.g. "emf" gives "...Spectrogram.emf"; it
        /// reaches ChartMaker.SaveSpectrogramAsImage only through the file path.
        /// </summary>
        public string ImageFormat
        {
            get { return m_imageFormat; }
            set { m_imageFormat = value; }
        }

        /// <summary>
        /// スペクトログラムを保存するかどうか
        /// </summary>
        private bool m_isSpectrogramSaved;
        public bool IsSpectrogramSaved
        {
            get { return m_isSpectrogramSaved; }
            set { m_isSpectrogramSaved = value; }
        }
        /// <summary>
        /// スペクトログラムの保存ファイル名の接尾文字（ファイル名はデータファイル名＋前置文字＋接尾文字＋識別文字＋拡張子）
        /// </summary>
        private string m_spectrogramPostfix = "Spectrogram";
        /// <summary>
        /// Appended to the data file name, e.g. data "run1" gives "run1Spectrogram.emf" in Single
        /// mode, with no separator, and "run1_001_Spectrogram.emf" in the other modes.
        /// </summary>
        public string SpectrogramPostfix
        {
            get { return m_spectrogramPostfix; }
            set { m_spectrogramPostfix = value; }
        }

        /// <summary>
        /// PSDを保存するかどうか
        /// </summary>
        private bool m_isPSDSaved;
        public bool IsPSDSaved
        {
            get { return m_isPSDSaved; }
            set { m_isPSDSaved = value; }
        }
        /// <summary>
        /// PSDの保存ファイル名の接尾文字（ファイル名はデータファイル名＋前置文字＋接尾文字＋識別文字＋拡張子）
        /// </summary>
        private string m_psdPostfix = "Power spectrum density";
        /// <summary>
        /// Always followed by ".csv"; in AllInEach mode names read like "run1_002_Power spectrum
        /// density.csv".
        /// </summary>
        public string PSDPostfix
        {
            get { return m_psdPostfix; }
            set { m_psdPostfix = value; }
        }

        /// <summary>
        /// True when neither output is selected, so an export would write nothing.
        /// </summary>
        public bool IsNoSelection
        {
            get { return CheckSelections(); }
        }

        /// <summary>
        /// 結果を保存する
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="dataFileName"></param>
        /// <param name="mainForm"></param>
        /// <returns></returns>
        public int SaveResults(MainForm mainForm, string folderPath, string dataFileName)
        {
            // Both checks run before any file is written, so a missing result stops the export
            // before anything is saved; 0 is returned on every path, including these refusals.
            if (m_isSpectrogramSaved && DataManager.Instance.SpectrogramData == null)
            {
                Utilities.ShowWariningMessage("There is no spectrogram data.");
                return 0;
            }
            else if (m_isPSDSaved && DataManager.Instance.STFTAnalysisData == null)
            {
                Utilities.ShowWariningMessage("There is no results data.");
                return 0;
            }

            if (m_isSpectrogramSaved)
            {
                SaveSpectrogramImage(mainForm, folderPath, dataFileName);
            }
            if (m_isPSDSaved)
            {
                SavePSDChart(mainForm, folderPath, dataFileName);
            }
            return 0;
        }

        /// <summary>
        /// スペクトログラム画像の保存
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="mainForm"></param>
        /// <param name="dataFileName"></param>
        private void SaveSpectrogramImage(MainForm mainForm, string folderPath, string dataFileName)
        {
            var chartMaker = new ChartMaker();
            // The other two modes both render every trace off-screen, because images are always
            // one per trace.
            if (m_exportTraceMode == ExportTraceMode.Single)
            {// 表示しているトレースだけを保存する場合
                string imageFileName = dataFileName + m_spectrogramPostfix + "." + m_imageFormat;
                string imageFilePath = System.IO.Path.Combine(folderPath, imageFileName);
                chartMaker.SaveSpectrogramAsImage(mainForm.SpectrogramForm, imageFilePath);
            }
            else
            {
                // The current DataManager spectrogram reference is put back in the finally block,
                // even when a draw or save throws, so the per-trace drawing does not replace the
                // displayed one.
                SpectrogramData displayedSpectrogramData = DataManager.Instance.SpectrogramData; // 表示しているスペクトログラムを退避
                int maxTraceNum = DataManager.Instance.HeaderInfo.TraceCount;
                try
                {
                    // Trace numbers are 1-based and ToString("d3") pads them, so trace 7 becomes
                    // "_007_".
                    for (int traceNum = 1; traceNum <= maxTraceNum; traceNum++)
                    {
                        // Each temporary form is disposed once its image is saved; copying the
                        // visible form's location and size gives every export the size of the
                        // on-screen chart.
                        using (SpectrogramForm spectrogramForm = new SpectrogramForm())
                        {
                            if (mainForm.SpectrogramForm != null)
                            {
                                spectrogramForm.Location = mainForm.SpectrogramForm.Location;
                                spectrogramForm.Size = mainForm.SpectrogramForm.Size;
                            }
                            // Every trace uses the channel active in the settings form; a trace
                            // that was not analysed still gets a file, holding whatever the
                            // undrawn form shows.
                            DrawSpectrogram(spectrogramForm, traceNum, mainForm.SettingsForm.ActiveChannelNum, mainForm);
                            string fileName = dataFileName + "_" + traceNum.ToString("d3") + "_" + m_spectrogramPostfix + "." + m_imageFormat;
                            string filePath = System.IO.Path.Combine(folderPath, fileName);
                            chartMaker.SaveSpectrogramAsImage(spectrogramForm, filePath);
                        }
                    }
                }
                finally
                {
                    DataManager.Instance.SpectrogramData = displayedSpectrogramData;
                }
            }
        }

        /// <summary>
        /// Converts the 1-based trace and channel numbers to the 0-based indexes DataManager and
        /// ChartMaker use. It draws only when the trace is marked analysed and IsActiveChannel
        /// returns 1. Any exception, including an out-of-range trace index, is replaced by one
        /// general FAException, so the original cause is not passed on.
        /// </summary>
        private void DrawSpectrogram(SpectrogramForm spectrogramForm, int traceNum, int channelNum, MainForm mainForm)
        {
            try
            {
                if ((DataManager.Instance.AnalyzedTraceList[traceNum - 1] == true) && (DataManager.Instance.HeaderInfo.IsActiveChannel(channelNum - 1) == 1))
                {
                    STFTData stftAnalysisData = DataManager.Instance.STFTAnalysisData;

                    // The LUT bar and level labels are made visible before drawing so that the
                    // exported image includes them.
                    spectrogramForm.LUTBarPictureBox.Visible = true;
                    spectrogramForm.MaxLevelLabel.Visible = true;
                    spectrogramForm.MinLevelLabel.Visible = true;
                    spectrogramForm.LUTLabelPictureBox.Visible = true;

                    var chartMaker = new ChartMaker();
                    chartMaker.DrawSpectrogram(stftAnalysisData, traceNum - 1, channelNum - 1, spectrogramForm, null, mainForm);
                }
            }
            catch
            {
                throw new FAException("The chart setting(s) might be improper.");
            }
        }

        /// <summary>
        /// PSDチャートのファイル保存
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="mainForm"></param>
        /// <param name="dataFileName"></param>
        private void SavePSDChart(MainForm mainForm, string folderPath, string dataFileName)
        {
            // Trace numbers passed on are 1-based; Single mode takes the number currently shown in
            // the settings form.
            if (m_exportTraceMode == ExportTraceMode.Single)
            {// 表示しているトレースだけを保存する場合
                string fileName = dataFileName + m_psdPostfix + ".csv";
                string filePath = System.IO.Path.Combine(folderPath, fileName);
                SavePSDChartAsCSV(mainForm, filePath, new int[] { mainForm.SettingsForm.TraceNumber });
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInEach)
            {
                int maxTraceNum = DataManager.Instance.HeaderInfo.TraceCount;
                for (int traceNum = 1; traceNum <= maxTraceNum; traceNum++)
                {
                    string fileName = dataFileName + "_" + traceNum.ToString("d3") + "_" + m_psdPostfix + ".csv";
                    string filePath = System.IO.Path.Combine(folderPath, fileName);

                    SavePSDChartAsCSV(mainForm, filePath, new int[] { traceNum });
                }
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInOne)
            {
                // AllInOne lists traces 1..TraceCount, e.g. {1, 2, 3} for three traces, in one
                // file named the same way as in Single mode.
                string fileName = dataFileName + m_psdPostfix + ".csv";
                string filePath = System.IO.Path.Combine(folderPath, fileName);

                int[] traceNumArray = new int[DataManager.Instance.HeaderInfo.TraceCount];
                for (int i = 0; i < traceNumArray.Length; i++)
                {
                    traceNumArray[i] = i + 1;
                }

                SavePSDChartAsCSV(mainForm, filePath, traceNumArray);
            }

        }

        /// <summary>
        /// PSDをcsvファイルで保存する
        /// </summary>
        /// <param name="mainForm"></param>
        /// <param name="filePath"></param>
        /// <param name="traceList"></param>
        private void SavePSDChartAsCSV(MainForm mainForm, string filePath, int[] traceList)
        {
            int channelNum = mainForm.SettingsForm.ActiveChannelNum;

            try
            {
                // The file is created or overwritten, since append is false; rows for all traces
                // are collected in memory and written after every trace has been built.
                using (System.IO.StreamWriter outFileSW = new StreamWriter(filePath, false))
                {
                    var strList = new List<string[]>();
                    for (int i = 0; i < traceList.Length; i++)
                    {
                        // Trace blocks are separated by a row as wide as the first block's rows;
                        // its elements are null, which string.Join writes as empty, so with 4
                        // windows (7 columns) the line is six commas.
                        if (i != 0) strList.Add(new string[strList[0].Length]);
                        strList.AddRange(GetPSDStrList(mainForm, traceList[i]));
                    }

                    for (int i = 0; i < strList.Count; i++)
                    {
                        var item = strList[i];
                        var oneLine = string.Join(",", item);
                        outFileSW.WriteLine(oneLine);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure inside, including missing PSD data or an unwritable path, surfaces
                // as this single message.
                throw new FAException("Cannot create a file.");
            }
        }

        /// <summary>
        /// Builds one trace's table: three header rows, then one row per frequency bin in the
        /// analysis band. Every row has 3 + window-count columns: frequency, mean across windows,
        /// peak across windows, then each window's value. Unused header cells stay null and print
        /// as empty.
        /// </summary>
        private List<string[]> GetPSDStrList(MainForm mainForm, int traceNum)
        {
            var strStrList = new List<string[]>();
            int channelNum = mainForm.SettingsForm.ActiveChannelNum;
            List<double[]> psdData = DataManager.Instance.STFTAnalysisData.GetPSDData(traceNum - 1, channelNum - 1);
            int numWindows = psdData.Count;
            string[] strArray = new string[3 + numWindows];
            strArray[0] = "Frequency";
            strArray[1] = "Power Spectrum Density";
            strStrList.Add(strArray);

            strArray = new string[3 + numWindows];
            strArray[0] = "(Hz)";
            // Follows the same IsYAxisLog setting that STFTExecutor passes to the FFT
            // configuration as its log-display flag.
            strArray[1] = DataManager.Instance.SettingsFormParams.IsYAxisLog ? "(dB/Hz)" : "(uV^2/Hz)";
            strStrList.Add(strArray);

            strArray = new string[3 + numWindows];
            strArray[1] = "mean";
            strArray[2] = "peak";
            for (int i = 0; i < numWindows; i++)
            {
                strArray[3 + i] = (i + 1).ToString();
            }
            strStrList.Add(strArray);

            double freqRes = ChartMaker.GetFrequencyResolution();
            double[] averagedPSD = STFTExecutor.GetAveragedPSD(psdData);
            double[] maxPSD = STFTExecutor.GetMaxPSDAcrossWindows(psdData);

            // Band limits become bin indexes by truncation, as in STFTExecutor.GetFrequencyPoints.
            // With 2 Hz bins, a 5 to 40 Hz band gives a start of 2, and the second value is 20 + 1
            // - 2 = 19, the bin count from the start through the bin holding MaxBandFrequency.
            int psdStartIndex = (int)(DataManager.Instance.SettingsFormParams.MinBandFrequency / freqRes);
            int psdEndIndex = (int)(DataManager.Instance.SettingsFormParams.MaxBandFrequency / freqRes) + 1 - psdStartIndex;
            double[] freq = Utilities.GetSubArray(DataManager.Instance.STFTAnalysisData.Frequency, psdStartIndex, psdEndIndex);
            for (int freqNum = 0; freqNum < freq.Length; freqNum++)
            {
                strArray = new string[3 + numWindows];
                strArray[0] = freq[freqNum].ToString();
                strArray[1] = averagedPSD[freqNum].ToString();
                strArray[2] = maxPSD[freqNum].ToString();
                for (int windowNum = 0; windowNum < numWindows; windowNum++)
                {
                    strArray[3 + windowNum] = psdData[windowNum][freqNum].ToString();
                }
                strStrList.Add(strArray);
            }

            return strStrList;
        }

        private bool CheckSelections()
        {
            if (m_isSpectrogramSaved || m_isPSDSaved)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Copies the seven export settings from AppSettings; WriteSettings copies the same seven
        /// back, so the two must change together.
        /// </summary>
        public void LoadBatchExportSettings(AppSettings appSettings)
        {
            m_saveFolderPath = appSettings.m_saveFolderPath;
            m_exportTraceMode = appSettings.m_exportTraceMode;
            m_imageFormat = appSettings.m_imageFormat;
            m_isSpectrogramSaved = appSettings.m_isSpectrogramSaved;
            m_spectrogramPostfix = appSettings.m_spectrogramPostfix;
            m_isPSDSaved = appSettings.m_isPSDSaved;
            m_psdPostfix = appSettings.m_psdPostfix;
        }

        public void WriteSettings(AppSettings appSettings)
        {
            appSettings.m_saveFolderPath = m_saveFolderPath;
            appSettings.m_exportTraceMode = m_exportTraceMode;
            appSettings.m_imageFormat = m_imageFormat;
            appSettings.m_isSpectrogramSaved = m_isSpectrogramSaved;
            appSettings.m_spectrogramPostfix = m_spectrogramPostfix;
            appSettings.m_isPSDSaved = m_isPSDSaved;
            appSettings.m_psdPostfix = m_psdPostfix;
        }

        /// <summary>
        /// Returns true when the export may go ahead: either no output name exists yet, or the user
        /// agreed to delete and deletion succeeded. Only one Yes/No prompt appears, however many
        /// files clash. Answering No, or having a locked file, returns false. Names depend on the
        /// mode and postfixes, not on the two save flags.
        /// </summary>
        public bool CheckIfFileExists(MainForm mainForm, string folderPath, string dataFileName)
        {
            List<string> filePathList = GetFileNameList(folderPath, dataFileName);

            for (int fileNum = 0; fileNum < filePathList.Count; fileNum++)
            {
                string filePath = filePathList[fileNum];
                if (System.IO.File.Exists(filePath))
                {
                    string messege = "Some files in the export folder have the same file names as those of the batch export files. Is it OK to delete those files before saving?";
                    if (MessageBox.Show(mainForm, messege, "Is it OK to delete files before saving?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (DeleteFiles(mainForm, filePathList))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }

                }
            }

            return true;

        }

        /// <summary>
        /// Every listed file is checked for locks before any is deleted, so one locked file stops
        /// the deletion before anything is removed.
        /// </summary>
        private bool DeleteFiles(MainForm mainForm, List<string> filePathList)
        {
            if (!CheckFileOpen(filePathList))
            {
                string message = "Some of the files in the export folder are open. Please close those files before saving.";
                MessageBox.Show(mainForm, message, "Some files are open", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            for (int fileNum = 0; fileNum < filePathList.Count; fileNum++)
            {
                string filePath = filePathList[fileNum];
                if (System.IO.File.Exists(filePath))
                {
                    System.IO.File.Delete(filePath);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when no existing file is locked and false as soon as one is.
        /// </summary>
        private bool CheckFileOpen(List<string> filePathList)
        {
            for (int i = 0; i < filePathList.Count; i++)
            {
                string filePath = filePathList[i];
                if (System.IO.File.Exists(filePath))
                {
                    if (IsFileLocked(filePath) == true)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Opens the file for read-write with no sharing; any exception, including missing access
        /// rights, counts as locked, and a stream that did open is closed at once.
        /// </summary>
        private bool IsFileLocked(string filePath)
        {
            System.IO.FileStream fs = null;
            try
            {
                // ファイルを開く
                fs = new System.IO.FileStream(filePath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.ReadWrite,
                    System.IO.FileShare.None);


            }
            catch
            {
                //例外が発生＝ロックされている
                return true;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return false;//ロックされていない
        }

        /// <summary>
        /// Example: data "run1" with two traces in AllInEach mode gives four paths, an image and a
        /// CSV for "_001_" and for "_002_". AllInOne gives an image per trace plus one CSV, and
        /// Single gives one of each.
        /// </summary>
        private List<string> GetFileNameList(string folderPath, string dataFileName)
        {
            var fileNameList = new List<string>();
            if (m_exportTraceMode != ExportTraceMode.Single)
            {
                int maxTraceNum = DataManager.Instance.HeaderInfo.TraceCount;
                for (int traceNum = 1; traceNum <= maxTraceNum; traceNum++)
                {
                    fileNameList.Add(System.IO.Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + m_spectrogramPostfix + "." + m_imageFormat));
                    if (m_exportTraceMode == ExportTraceMode.AllInEach) fileNameList.Add(System.IO.Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + m_psdPostfix + ".csv"));
                }
            }
            if (m_exportTraceMode != ExportTraceMode.AllInEach)
            {
                if (m_exportTraceMode == ExportTraceMode.Single) fileNameList.Add(System.IO.Path.Combine(folderPath, dataFileName + m_spectrogramPostfix + "." + m_imageFormat));
                fileNameList.Add(System.IO.Path.Combine(folderPath, dataFileName + m_psdPostfix + ".csv"));
            }
            // A path exactly equal to the input data file, compared ordinally and
            // case-sensitively, is dropped so that the delete prompt never removes the file being
            // analysed; the backward loop keeps indexes valid while items are removed.
            string inputFilePath = DataManager.Instance.InputFilePath;
            for (int i = fileNameList.Count - 1; i >= 0; i--)
            {
                if (fileNameList[i].Equals(inputFilePath))
                {
                    fileNameList.Remove(fileNameList[i]);
                }
            }
            return fileNameList;
        }


    }
}
