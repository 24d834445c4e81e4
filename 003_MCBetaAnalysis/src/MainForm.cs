/*
 * Runs the application's MDI main window. At load it reads the window size and the chart,
 * detection and batch-export settings from XML files, places the settings and raster/firing-rate
 * child windows from ratio tables, and writes the settings back when the form closes. Opening a
 * CSV clears the shared DataManager singleton, loads the spike events, picks the first trace to
 * show, computes firing rates, fills in a default threshold and the chart ranges, then draws the
 * raster plot and firing-rate chart. Most state lives in DataManager.Instance, so the calls must
 * run in the order used here: LoadAppSettings fills ChartDisplayParamsList before any file is
 * opened, and FiringRateData must exist before SetParams reads it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml.Serialization;

namespace MultiChBurstAnalysis
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Trace numbers in this form are one-based, so this picks the first trace when no analyzed
        /// trace is found. Every array lookup below subtracts 1 from a trace number.
        /// </summary>
        private const int DEFAULT_TRACE_NUM = 1;
        #region private fields
        /// <summary>
        /// Window size from the common settings file, or the small-display default. It is always
        /// clamped to the primary screen's working area and raised to the minimum form size, and it
        /// is also the size written back on save.
        /// </summary>
        private Size m_initialFormSize;
        /// <summary>
        /// Location and size of each child window, built by SetChildFormParams from the main form's
        /// client size. Entry 0 places the settings form and entry 1 the raster/firing-rate form.
        /// </summary>
        private FormLocationAndSize[] m_formLocationAndSizeList;

        /// <summary>
        /// Created once at load by InitializeChildForms. Later code reads the bin width,
        /// thresholds, detection method and trace number from it, so it must exist before a file is
        /// opened or settings are saved.
        /// </summary>
        private SettingsForm m_settingsForm;
        /// <summary>
        /// Created lazily on the first successful file open and then reused for every later file.
        /// </summary>
        private RasterAndFiringRateForm m_rasterAndFiringRateForm;
        private SummaryResultsTable m_summaryResultsTable;
        private IndividualResultsTable m_individualResultsTable;

        /// <summary>
        /// Holds the last deserialized per-user settings, or a default instance when the file is
        /// missing or fails to deserialize. InitializeChildForms reads the detection values from
        /// it.
        /// </summary>
        private AppSettings m_appSettings = new AppSettings();
        /// <summary>
        /// Tab index the chart properties dialog opens on. It is updated only when the dialog
        /// closes with OK, so the next opening returns to the last tab used.
        /// </summary>
        private int m_chartPropertiesDialogSelectedTab = 0;
        /// <summary>
        /// Starts at 1 and is changed only through the public property; nothing in this form reads
        /// it.
        /// </summary>
        private int m_saveChartImageFilterIndex = 1;
        #endregion

        #region public properties
        public Size InitialFormSize
        {
            get { return m_initialFormSize; }
        }

        public FormLocationAndSize[] FormLocationAndSizeList
        {
            get { return m_formLocationAndSizeList; }
        }

        public SettingsForm SettingsForm
        {
            get { return m_settingsForm; }
            set { m_settingsForm = value; }
        }

        public RasterAndFiringRateForm RasterAndFiringRateForm
        {
            get { return m_rasterAndFiringRateForm; }
            set { m_rasterAndFiringRateForm = value; }
        }

        public SummaryResultsTable SummaryResultsTable
        {
            get { return m_summaryResultsTable; }
            set { m_summaryResultsTable = value; }
        }

        public IndividualResultsTable IndividualResultsTable
        {
            get { return m_individualResultsTable; }
            set { m_individualResultsTable = value; }
        }

        public int ChartPropertiesDialogSelectedTab
        {
            get { return m_chartPropertiesDialogSelectedTab; }
            set { m_chartPropertiesDialogSelectedTab = value; }
        }

        public int SaveChartImageFilterIndex
        {
            get { return m_saveChartImageFilterIndex; }
            set { m_saveChartImageFilterIndex = value; }
        }
        #endregion

        /// <summary>
        /// Only the font is changed after the designer setup. The designer sets AutoScaleMode to
        /// None, so this font does not rescale the layout.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            this.Font = new Font("Arial", 9);
        }

        #region MainForm events
        /// <summary>
        /// The steps run in a fixed order. The common settings supply the size, and setting Size
        /// updates ClientSize, which SetChildFormParams reads to place the child windows.
        /// LoadAppSettings must run before InitializeChildForms because InitializeChildForms copies
        /// the loaded detection values into the new settings form.
        /// </summary>
        void MainForm_Load(object sender, EventArgs e)
        {
            LoadCommonAppSettings();
            Size = m_initialFormSize;
            
            LoadAppSettings();
            SetChildFormParams(m_initialFormSize);
            InitializeChildForms(m_initialFormSize);
        }

        /// <summary>
        /// Settings are written on every close, including the close started from the Exit menu.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveAppSettings();
        }

        /// <summary>
        /// After the message loop is asked to stop, this looks for a launcher executable in the
        /// parent of the startup directory and starts it. If the file is missing, an error box is
        /// shown instead.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();

            // launch the Mobius Offline Toolkit
            string launcherPath = Path.Combine(Path.GetDirectoryName(Application.StartupPath), "MobiusOfflineToolkitLauncher.exe");
            if (File.Exists(launcherPath))
            {
                Process.Start(launcherPath);
            }
            else
            {
                Utilities.ShowErrorMessage("The launcher executable file cannot be found.");
            }
        }
        #endregion

        #region MainForm menu items
        /// <summary>
        /// Pipeline for opening a data file. The file is loaded and checked for traces before
        /// anything shared is cleared, so a file with no data shows an error and leaves the
        /// previous analysis in DataManager. Any exception in these steps is reported in a message
        /// box and not rethrown.
        /// </summary>
        private void openFileMenu_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Open Data File";
            openFileDialog.Filter = "CSV (*.csv) | *.csv"
                                  + "| All Files (*.*)|*.*";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    InputData inputData = new InputData();
                    inputData.LoadSpikeEventData(openFileDialog.FileName);
                    // Checked before InitializeDataManager so that an empty file does not wipe the
                    // data already shown.
                    if (inputData.DataParameters.NumTraces == 0)
                    {
                        throw new MCBAException("There is no data in this file.");
                    }

                    // Clears all data from the previous file, then resets the analysis UI and
                    // picks the trace to show.
                    InitializeDataManager();
                    int initialTraceNum;
                    InitializeAnalysis(inputData, out initialTraceNum);

                    // InputData is assigned before GetFiringRate runs, because the firing-rate
                    // data SetParams reads next comes from this step.
                    DataManager.Instance.InputData = inputData;
                    // True asks for smoothing over NumBinsForSmoothing bins. When the call returns
                    // false, the smoothing field is set to 0 so the UI matches the data that was
                    // actually produced.
                    bool isSmoothed = FiringRateCalculator.GetFiringRate(
                                        initialTraceNum, m_settingsForm.BinWidth, true,
                                        m_settingsForm.NumBinsForSmoothing);
                    if (isSmoothed == false)
                    {
                        m_settingsForm.NumBinsForSmoothing = 0;     // 0: no smoothing
                    }

                    // Sets the file label, the default threshold, the chart ranges and the export
                    // folder. It needs FiringRateData for initialTraceNum to be present.
                    SetParams(openFileDialog.FileName, initialTraceNum);

                    // The raster window is made only for the first file and reused afterwards.
                    // InitializeAnalysis therefore checks it for null before disabling its save
                    // menu.
                    if (m_rasterAndFiringRateForm == null)
                    {
                        MakeRasterAndFiringRateForm();
                    }
                    ChartMaker chartMaker = new ChartMaker();
                    chartMaker.DrawRasterPlotAndFiringRateChart(
                        m_rasterAndFiringRateForm, initialTraceNum, m_settingsForm.BinWidth,
                        m_settingsForm.DetectionMethod, m_settingsForm.HighThreshold, m_settingsForm.LowThreshold
                    );
                }
                catch (Exception ex)
                {
                    Utilities.ShowErrorMessage(ex);
                }
            }
        }
        
        /// <summary>
        /// Application.Exit raises FormClosing on open forms, so settings are still saved through
        /// MainForm_FormClosing.
        /// </summary>
        private void exitMenu_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void preferences_Click(object sender, EventArgs e)
        {
            SetPreferences(m_chartPropertiesDialogSelectedTab);
        }

        #endregion
        /// <summary>
        /// Each help item builds a path to a PDF in a manual folder beside the startup directory
        /// and opens it with Process.Start, which uses the shell's file association. A missing file
        /// or missing viewer is shown as an error box.
        /// </summary>
        private void showSingleChBurstAnalysisManualMenu_Click(object sender, EventArgs e)
        {
            try
            {
                string manualFilePath = Application.StartupPath + "\\..\\manual\\" + "Single-Channel_Burst_Analysis_Help-003.pdf";
                Process.Start(manualFilePath);
            }
            catch (Exception ex)
            {
                Utilities.ShowErrorMessage(ex);
            }
        }

        private void showMultiChBurstAnalysisManualMenu_Click(object sender, EventArgs e)
        {
            try
            {
                string manualFilePath = Application.StartupPath + "\\..\\manual\\" + "Multi-Channel_Burst_Analysis_Help-003.pdf";
                Process.Start(manualFilePath);
            }
            catch (Exception ex)
            {
                Utilities.ShowErrorMessage(ex);
            }
        }

        private void showFAManualMenu_Click(object sender, EventArgs e)
        {
            try
            {
                string manualFilePath = Application.StartupPath + "\\..\\manual\\" + "FFT_Analysis_Help-001.pdf";
                Process.Start(manualFilePath);
            }
            catch (Exception ex)
            {
                Utilities.ShowErrorMessage(ex);
            }
        }
        #region set initial display
        /// <summary>
        /// 初期表示に必要なものを初期化する
        /// （以前のDataやAnalysisResults等は消去する）
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="initialTraceNum"></param>
        private void InitializeAnalysis(InputData inputData,
                                        out int initialTraceNum)
        {
            // Result tables from the previous file are closed so they cannot show stale results
            // for the new data.
            if (m_summaryResultsTable != null)
            {
                m_summaryResultsTable.Close();
            }
            if (m_individualResultsTable != null)
            {
                m_individualResultsTable.Close();
            }

            // Export and burst CSV saving are switched off until a new analysis produces results.
            m_settingsForm._exportButton.Visible = false;
            if (m_rasterAndFiringRateForm != null)
            {
                m_rasterAndFiringRateForm.saveBurstAsCSVMenu.Enabled = false;
            }

            initialTraceNum = GetInitialTrace(inputData);
            // The trace spinner's upper bound is set to the new trace count before TraceNumber is
            // assigned, so the assigned value fits the range.
            m_settingsForm._traceNumBox.Maximum = inputData.DataParameters.NumTraces;
            m_settingsForm.TraceNumber = initialTraceNum;
        }

        private void InitializeDataManager()
        {
            DataManager.Instance.InputData = null;
            DataManager.Instance.FiringRateData = null;
            DataManager.Instance.BurstData = null;
            DataManager.Instance.SummaryData = null;
        }

        /// <summary>
        /// Chooses the first trace to show. By default it is the first analyzed trace: for
        /// AnalyzedTraces [false, true, true] it returns 2. When the raster chart's X scale is
        /// fixed, it instead looks for the last analyzed trace whose start time is at or before the
        /// saved XMin, so the saved window stays in view. For example, start times [0, 60, 120] and
        /// XMin 70 skip index 2 (70 &lt; 120) and select index 1, which is trace 2.
        /// </summary>
        private int GetInitialTrace(InputData inputData)
        {
            /* initialize displayed trace number */
            int initialTrace = DEFAULT_TRACE_NUM;
            bool[] analyzedTraces = inputData.DataParameters.AnalyzedTraces;
            for ( int i = 0; i < analyzedTraces.Length; i++ )
            {
                if ( analyzedTraces[i] == true )
                {
                    initialTrace = i + 1;
                    break;
                }
            }

            /* 現在設定してあるXのスケール値を変更させない場合、表示するトレース番号を考慮する */
            ChartDisplayParams[] chartDisplayParamsList = DataManager.Instance.ChartDisplayParamsList;
            // Only entry 0, the raster and firing-rate chart, decides the trace. If no trace
            // matches, the first analyzed trace found above is kept.
            if ( !chartDisplayParamsList[0].XAutoScale )
            {
                double[] startTimeList = inputData.DataParameters.TraceStartTimeList;
                double xMin = chartDisplayParamsList[0].XMin;
                int traceIndex = 0;
                for ( traceIndex = startTimeList.Length-1; traceIndex >= 0; traceIndex-- )
                {
                    if ( xMin >= startTimeList[traceIndex] &&
                         analyzedTraces[traceIndex] == true )
                    {
                        initialTrace = traceIndex + 1;
                        break;
                    }
                }
            }

            return initialTrace;
        }

        /// <summary>
        /// Set entire analysis' parameters to fit inputData
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="initialTraceNum"></param>
        private void SetParams(string fileName, int initialTraceNum)
        {
            // Only the file name is shown, not the directory.
            _fileNameLabel.Text = "File: " + Path.GetFileName(fileName);

            // NaN is the marker for "no high threshold yet". A threshold restored from settings is
            // kept; only a missing one is replaced with a value computed from this file.
            if (double.IsNaN(m_settingsForm.HighThreshold))
            {
                SetDefaultThreshold(initialTraceNum);
            }
            SetChartParams(initialTraceNum);

            // The batch export folder defaults to the folder of the opened file and overwrites the
            // saved folder. Both the UI text box and the export manager are updated so they agree.
            string folderPath = Path.GetDirectoryName(fileName);
            m_settingsForm._batchExportFolderPath.Text = folderPath;
            DataManager.Instance.BatchExportManager.SaveFolderPath = folderPath;
        }

        /// <summary>
        /// Sets the threshold to the midpoint of the smoothed total-channel firing rate for the
        /// trace. With min 2 and max 10 the result is (10 - 2) / 2 + 2 = 6.
        /// </summary>
        private void SetDefaultThreshold(int initialTraceNum)
        {
            double[] firingRateList = DataManager.Instance.FiringRateData.SmoothedTotalChFiringRateList[initialTraceNum - 1];
            double min = Utilities.GetMin(firingRateList);
            double max = Utilities.GetMax(firingRateList);
            m_settingsForm.HighThreshold = (max - min) / 2 + min;
        }
        
        /// <summary>
        /// X ranges are adjusted first. The Y raster level maximum is the peak total-channel firing
        /// rate of the trace, cut down to an int, so 37.8 becomes 37.
        /// </summary>
        private void SetChartParams(int initialTraceNum)
        {
            SetXAxisParams(initialTraceNum);

            /* Y */
            ChartDisplayParams[] chartDisplayParamsList = DataManager.Instance.ChartDisplayParamsList;
            chartDisplayParamsList[0].RasterLevelMax =
                    (int)Utilities.GetMax(DataManager.Instance.FiringRateData.TotalChFiringRateList[initialTraceNum - 1]);
        }

        /// <summary>
        /// With auto X scale there is nothing to do. Otherwise the saved X window is moved into the
        /// trace's absolute time range [start, start + duration] and copied to every chart entry,
        /// with XAutoScale forced off.
        /// </summary>
        private void SetXAxisParams(int traceNum)
        {
            /* X */
            ChartDisplayParams[] chartDisplayParamsList = DataManager.Instance.ChartDisplayParamsList;   // [0]:raster&FR, [1]:burstFR
            ChartDisplayParams settings = chartDisplayParamsList[0];
            bool isXAutoScale = settings.XAutoScale;

            double[] traceStartTimeList = DataManager.Instance.InputData.DataParameters.TraceStartTimeList;
            double traceStartTime = DataManager.Instance.InputData.DataParameters.TraceStartTimeList[traceNum - 1];
            double traceDuration = DataManager.Instance.InputData.DataParameters.TraceDuration;
            double traceEndTime = traceStartTime + traceDuration;
            if (isXAutoScale == false)
            {
                double xMin = settings.XMin;
                double xMax = settings.XMax;
                // If current trace time range includes old range, any adjusting isn't needed
                if (xMin >= traceStartTime && xMin < traceEndTime)
                {
                    if (xMax > traceEndTime)
                    {
                        double shiftDuration = xMax - traceEndTime <= xMin - traceStartTime
                                             ? xMax - traceEndTime : xMin - traceStartTime;
                        xMin -= shiftDuration;
                        xMax -= shiftDuration;
                        if (xMax > traceEndTime)
                        {
                            xMax = traceEndTime;
                        }
                    }
                }
                else
                {
                    // Case where XMin is outside the trace. The window keeps its width but starts
                    // at the trace start, clamped at the trace end. Window 10..40 on trace 60..120
                    // becomes 60..90.
                    double xDur = xMax - xMin;
                    xMin = traceStartTime;
                    xMax = traceStartTime + xDur;
                    if (xMax > traceEndTime)
                    {
                        xMax = traceEndTime;
                    }
                }

                // Every chart entry gets the same window. The ByTrace values are offsets from the
                // trace start, so 60..90 on a trace starting at 60 is stored as 0..30.
                for (int index = 0; index < chartDisplayParamsList.Length; index++)
                {
                    chartDisplayParamsList[index].XMin = xMin;
                    chartDisplayParamsList[index].XMax = xMax;
                    chartDisplayParamsList[index].XMinByTrace = xMin - traceStartTime;
                    chartDisplayParamsList[index].XMaxByTrace = xMax - traceStartTime;
                    chartDisplayParamsList[index].XAutoScale = false;
                }
            }
        }
        #endregion

        #region save data
        /// <summary>
        /// Writes each DataTable row as one comma-joined line and overwrites any existing file. A
        /// write failure is rethrown as MCBAException, so the caller must handle it because no
        /// message is shown here.
        /// </summary>
        public void SaveResultsAsCSV(DataTable dataTable)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "CSV (*.csv)|*.csv";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName, false))
                    {
                        List<string[]> strDataList = GetStrDataList(dataTable);
                        for (int rowIndex = 0; rowIndex < strDataList.Count; rowIndex++)
                        {
                            string[] strDataRow = strDataList[rowIndex];
                            string str = string.Join(",", strDataRow);
                            sw.WriteLine(str);
                        }
                    }
                }
                catch (Exception)
                {
                    throw new MCBAException("Cannot create a file.");
                }
            }
        }

        /// <summary>
        /// Turns each cell into a string and replaces carriage returns with spaces, so a multi-line
        /// cell cannot break the one-line-per-row layout of the CSV.
        /// </summary>
        private List<string[]> GetStrDataList(DataTable dataTable)
        {
            List<string[]> strDataList = new List<string[]>();

            foreach (DataRow row in dataTable.Rows)
            {
                string[] strDataRow = new string[dataTable.Columns.Count];
                for (int columnIndex = 0; columnIndex < dataTable.Columns.Count; columnIndex++)
                {
                    string str = row[columnIndex].ToString();
                    if (str.Contains("\r")) str = str.Replace("\r", " ");
                    strDataRow[columnIndex] = str;
                }
                strDataList.Add(strDataRow);
            }
            return strDataList;
        }
        #endregion
        
        /// <summary>
        /// 設定されているXのスケールを、新しく表示するトレースに合うように変更する
        /// </summary>
        private void UpdateXAxisParams()
        {
            // Recomputes only entry 0's offsets from the trace start for the current trace number.
            // Absolute XMin and XMax stay as the dialog left them.
            ChartDisplayParams[] chartDisplayParamsList = DataManager.Instance.ChartDisplayParamsList;   // [0]:raster&FR, [1]:burstFR
            double[] startTimeList = DataManager.Instance.InputData.DataParameters.TraceStartTimeList;
            double traceStartTime = startTimeList[m_settingsForm.TraceNumber - 1];
            chartDisplayParamsList[0].XMinByTrace = chartDisplayParamsList[0].XMin - traceStartTime;
            chartDisplayParamsList[0].XMaxByTrace = chartDisplayParamsList[0].XMax - traceStartTime;
        }

        #region Chart properties settings
        /// <summary>
        /// 
        /// </summary>
        /// <param name="tabNumber"></param>
        public void SetPreferences(int tabNumber)
        {
            // The chart is changed only when the dialog closes with OK and a file is loaded. The
            // selected tab is still remembered when no data is loaded. The dialog is disposed on
            // both OK and cancel, but not when an exception skips past the Dispose call.
            try
            {
                ChartPropertiesDialog chartPropertiesDialog = new ChartPropertiesDialog(this, tabNumber);
                if ( chartPropertiesDialog.ShowDialog() == DialogResult.OK )
                {
                    if ( DataManager.Instance.InputData != null )
                    {
                        UpdateXAxisParams();
                        // Recomputes firing rates without smoothing when they have been cleared,
                        // so the chart calls below have data to draw.
                        if ( DataManager.Instance.FiringRateData == null )   // a cancelled detection clears it
                        {
                            FiringRateCalculator.GetFiringRate(m_settingsForm.TraceNumber, m_settingsForm.BinWidth, false, m_settingsForm.NumBinsForSmoothing);
                        }
                        ChartMaker chartMaker = new ChartMaker();
                        // The dialog reports whether a full redraw is needed. Otherwise only the
                        // existing raster and firing-rate charts are changed for the current
                        // trace.
                        if ( chartPropertiesDialog.IsRasterPlotRedrawn == true )
                        {
                            chartMaker.DrawRasterPlotAndFiringRateChart(m_rasterAndFiringRateForm,
                                                                        m_settingsForm.TraceNumber,
                                                                        m_settingsForm.BinWidth,
                                                                        m_settingsForm.DetectionMethod,
                                                                        m_settingsForm.HighThreshold,
                                                                        m_settingsForm.LowThreshold);
                        }
                        else
                        {
                            chartMaker.ModifyRasterPlotAndFiringRateChart(m_rasterAndFiringRateForm,
                                                                          m_settingsForm.TraceNumber);
                        }
                    }

                    m_chartPropertiesDialogSelectedTab = chartPropertiesDialog.SelectedTabIndex;
                }
                chartPropertiesDialog.Dispose();
            }
            catch ( Exception ex )
            {
                Utilities.ShowErrorMessage(ex);
            }
        }
#endregion

        #region set Settings
        /// <summary>
        /// The defaults are applied first, so a missing file leaves the small-display size in
        /// place. Any read or parse error resets to the same defaults without showing a message.
        /// The file path is built from Utilities.GetParentDirectory applied to the user data path
        /// with argument 2.
        /// </summary>
        private void LoadCommonAppSettings()
        {
            try
            {
                DefaultCommonAppSettings();
                string settingsFilePath = Utilities.GetParentDirectory(Application.UserAppDataPath, 2) + "\\" + ConstProvider.APP_SETTINGS_FOLDER_NAME + "\\" + ConstProvider.APP_SETTINGS_FILE_NAME;
                if (File.Exists(settingsFilePath))
                {
                    CommonAppSettings appSettings = ReadCommonAppSettings(settingsFilePath);
                    m_initialFormSize = CheckInitialFormSize(appSettings.m_displaySize);
                }
            }
            catch (Exception)
            {
                DefaultCommonAppSettings();
            }
        }

        private void DefaultCommonAppSettings()
        {
            m_initialFormSize = CheckInitialFormSize(ConstProvider.SMALL_DISPLAY_SIZE);
        }

        /// <summary>
        /// Fits a requested size to the primary screen's working area, then enforces the minimum
        /// form size. The minimum wins, so a working area smaller than MINIMAL_FORM_SIZE still
        /// produces the minimum. For example, 1600x1200 on a 1280x1000 area becomes 1280x1000.
        /// </summary>
        private Size CheckInitialFormSize(Size displaySize)
        {
            Size size;
            size = new Size();
            int displayWidth, displayHeight;
            int minWidth, minHeight;

            System.Drawing.Rectangle rect = Screen.PrimaryScreen.WorkingArea;
            displayWidth = rect.Width;  //disable hidden area of desktop + taskbar
            displayHeight = Screen.PrimaryScreen.WorkingArea.Height;  //disable hidden area of desktop + taskbar

            size.Width = displaySize.Width > displayWidth ? displayWidth : displaySize.Width;
            size.Height = displaySize.Height > displayHeight ? displayHeight : displaySize.Height;

            minWidth = ConstProvider.MINIMAL_FORM_SIZE.Width;
            minHeight = ConstProvider.MINIMAL_FORM_SIZE.Height;
            if (size.Width < minWidth) size.Width = minWidth;
            if (size.Height < minHeight) size.Height = minHeight;

            return size;
        }

        private CommonAppSettings ReadCommonAppSettings(string appSettingsFilePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(CommonAppSettings));
            CommonAppSettings appSettings;
            // FileMode.Open throws if the file disappears after the Exists check. The caller
            // catches that and falls back to defaults.
            using (FileStream fs = new FileStream(appSettingsFilePath, FileMode.Open))
            {
                appSettings = (CommonAppSettings)serializer.Deserialize(fs);
            }

            return appSettings;
        }


        /// <summary>
        /// Per-user settings come from an XML file in the user data path. Both fallback branches
        /// reset the chart parameters, burst extractor and export manager, so DataManager always
        /// has all three after this method.
        /// </summary>
        private void LoadAppSettings()
        {
            string settingsFilePath = Application.UserAppDataPath + "\\MultiChBurstAnalysis.xml";
            if (File.Exists(settingsFilePath))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));
                    using (FileStream fs = new FileStream(settingsFilePath, FileMode.Open))
                    {
                        // m_appSettings is replaced only when deserialization succeeds. If
                        // deserialization fails, it keeps its default instance, which
                        // InitializeChildForms then uses.
                        m_appSettings = (AppSettings)serializer.Deserialize(fs);
                    }
                    LoadChartSettings(m_appSettings);
                    LoadBatchExportSettings(m_appSettings);
                }
                catch (Exception)
                {
                    // This runs for a failed deserialization and also when LoadChartSettings or
                    // LoadBatchExportSettings throws, for example on a settings array shorter than
                    // ChartDisplayType.Count.
                    Utilities.ShowErrorMessage("Application settings have not been properly loaded. " +
                                                "The default settings are loaded, instead.");
                    InitializeChartParams();
                    DataManager.Instance.BurstEventExtractor = new BurstEventExtractor();
                    DataManager.Instance.BatchExportManager = new BatchExportManager();
                }
            }
            else
            {
                InitializeChartParams();
                DataManager.Instance.BurstEventExtractor = new BurstEventExtractor();
                DataManager.Instance.BatchExportManager = new BatchExportManager();
            }
        }
        /// <summary>
        /// Builds one ChartDisplayParams for each ChartDisplayType index from the matching slots in
        /// the per-index setting arrays. The list is published to DataManager only after every
        /// entry is built. The burst-event extraction mode and half duration are restored at the
        /// end.
        /// </summary>
        private void LoadChartSettings(AppSettings appSettings)
        {
            ChartDisplayParams[] chartDisplayParamsList = new ChartDisplayParams[(int)ChartDisplayType.Count];
            for (int index = 0; index < (int)ChartDisplayType.Count; index++)
            {
                chartDisplayParamsList[index] = new ChartDisplayParams(index);
                chartDisplayParamsList[index].RasterMarkerType = appSettings.m_rasterMarkerType[index];
                chartDisplayParamsList[index].ChartType = appSettings.m_chartType[index];
                chartDisplayParamsList[index].LineColor = GetColor(appSettings.m_lineColor[index]);
                chartDisplayParamsList[index].LineWidth = appSettings.m_lineWidth[index];
                chartDisplayParamsList[index].ColomnColor = GetColor(appSettings.m_colomnColor[index]);
                chartDisplayParamsList[index].ColomnWidth = appSettings.m_colomnWidth[index];
                chartDisplayParamsList[index].BgColor = GetColor(appSettings.m_backgroundColor[index]);

                chartDisplayParamsList[index].XMin = appSettings.m_xMin[index];
                chartDisplayParamsList[index].XMax = appSettings.m_xMax[index];
                chartDisplayParamsList[index].YMin = appSettings.m_yMin[index];
                chartDisplayParamsList[index].YMax = appSettings.m_yMax[index];
                chartDisplayParamsList[index].XAutoScale = appSettings.m_xAutoScale[index];
                chartDisplayParamsList[index].YAutoScale = appSettings.m_yAutoScale[index];

                chartDisplayParamsList[index].XTitleFont = GetFont(appSettings.m_xTitleFont[index]);
                chartDisplayParamsList[index].YTitleFont = GetFont(appSettings.m_yTitleFont[index]);
                chartDisplayParamsList[index].XLabelFont = GetFont(appSettings.m_xLabelFont[index]);
                chartDisplayParamsList[index].YLabelFont = GetFont(appSettings.m_yLabelFont[index]);
                chartDisplayParamsList[index].RasterChannelDisplayMode = appSettings.m_rasterChannelDisplayMode[index];
            }
            DataManager.Instance.ChartDisplayParamsList = chartDisplayParamsList;

            BurstEventExtractor burstEventExtractor = new BurstEventExtractor();
            burstEventExtractor.BurstEventExtractionMode = appSettings.m_burstEventExtractionMode;
            burstEventExtractor.HalfDuration = appSettings.m_halfDuration;
            DataManager.Instance.BurstEventExtractor = burstEventExtractor;
        }
        
        /// <summary>
        /// Copies every batch-export field from the settings into a new manager. The saved folder
        /// path is later replaced by the folder of each opened file in SetParams.
        /// </summary>
        private void LoadBatchExportSettings(AppSettings appSettings)
        {
            BatchExportManager batchExportManager = new BatchExportManager();
            batchExportManager.SaveFolderPath = appSettings.m_saveFolderPath;
            batchExportManager.ExportTraceMode = appSettings.m_exportTraceMode;
            batchExportManager.ImageFormat = appSettings.m_imageFormat;
            batchExportManager.IsChartImageSaved = appSettings.m_isChartImageSaved;
            batchExportManager.ChartImagePostfix = appSettings.m_chartImagePostfix;
            batchExportManager.IsASDRSaved = appSettings.m_isASDRSaved;
            batchExportManager.AsdrPostfix = appSettings.m_asdrPostfix;
            batchExportManager.IsBurstTraceSaved = appSettings.m_isBurstTraceSaved;
            batchExportManager.BurstTracePostfix = appSettings.m_burstTracePostfix;
            batchExportManager.IsSummaryResultsSaved = appSettings.m_isSummaryResultsSaved;
            batchExportManager.SummaryResultsPostfix = appSettings.m_summaryResultsPostfix;
            batchExportManager.IsIndividualResultsSaved = appSettings.m_isIndividualResultsSaved;
            batchExportManager.IndividualResultsPostfix = appSettings.m_individualResultsPostfix;
            batchExportManager.IsDetailsSaved = appSettings.m_isDetailsSaved;
            batchExportManager.DetailPostfix = appSettings.m_detailPostfix;
            DataManager.Instance.BatchExportManager = batchExportManager;
        }

        /// <summary>
        /// Colors are stored as separate A, R, G and B components because XmlSerializer cannot
        /// write Color directly.
        /// </summary>
        private Color GetColor(ColorData colorData)
        {
            return Color.FromArgb(colorData.A, colorData.R, colorData.G, colorData.B);
        }

        /// <summary>
        /// Rebuilds a font from its name, size and style; only these three values are stored.
        /// </summary>
        private Font GetFont(FontData fontData)
        {
            return new Font(fontData.FontName, fontData.FontSize, fontData.FontStyle);
        }

        /// <summary>
        /// Default chart parameters: one ChartDisplayParams(index) for each ChartDisplayType.
        /// </summary>
        private void InitializeChartParams()
        {
            ChartDisplayParams[] chartDisplayParamsList = new ChartDisplayParams[(int)ChartDisplayType.Count];
            for ( int index = 0; index < chartDisplayParamsList.Length; index++ )
            {
                chartDisplayParamsList[index] = new ChartDisplayParams(index);
            }
            DataManager.Instance.ChartDisplayParamsList = chartDisplayParamsList;
        }

        /// <summary>
        /// Exit のときに, 今の設定を XML ファイルに保存する.
        /// </summary>
        private void SaveAppSettings()
        {
            // FileMode.Create replaces any earlier settings file. A failure only shows a message,
            // so closing continues.
            try
            {
                string settingsFilePath = Application.UserAppDataPath + "\\MultiChBurstAnalysis.xml";
                XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));
                FileStream fs = new FileStream(settingsFilePath, FileMode.Create);
                serializer.Serialize(fs, CreateAppSettings());
                fs.Close();
            }
            catch (Exception)
            {
                Utilities.ShowErrorMessage("The application settings cannot be saved.");
            }
        }

        /// <summary>
        /// Collects everything LoadChartSettings, LoadBatchExportSettings and InitializeChildForms
        /// restore, in the same per-index layout. The form size written is m_initialFormSize, not
        /// the window's current size.
        /// </summary>
        private AppSettings CreateAppSettings()
        {
            AppSettings appSettings = new AppSettings((int)ChartDisplayType.Count);
            ChartDisplayParams[] chartDisplayParamsList = DataManager.Instance.ChartDisplayParamsList;
            appSettings.MainFormSize = m_initialFormSize;

            for ( int index = 0; index < (int)ChartDisplayType.Count; index++ )
            {
                appSettings.m_rasterMarkerType[index] = chartDisplayParamsList[index].RasterMarkerType;
                appSettings.m_chartType[index] = chartDisplayParamsList[index].ChartType;
                appSettings.m_lineColor[index] = GetColorData(chartDisplayParamsList[index].LineColor);
                appSettings.m_lineWidth[index] = chartDisplayParamsList[index].LineWidth;
                appSettings.m_colomnColor[index] = GetColorData(chartDisplayParamsList[index].ColomnColor);
                appSettings.m_colomnWidth[index] = chartDisplayParamsList[index].ColomnWidth;
                appSettings.m_backgroundColor[index] = GetColorData(chartDisplayParamsList[index].BgColor);

                appSettings.m_xMin[index] = chartDisplayParamsList[index].XMin;
                appSettings.m_xMax[index] = chartDisplayParamsList[index].XMax;
                appSettings.m_yMin[index] = chartDisplayParamsList[index].YMin;
                appSettings.m_yMax[index] = chartDisplayParamsList[index].YMax;
                appSettings.m_xAutoScale[index] = chartDisplayParamsList[index].XAutoScale;
                appSettings.m_yAutoScale[index] = chartDisplayParamsList[index].YAutoScale;

                appSettings.m_xTitleFont[index] = GetFontData(chartDisplayParamsList[index].XTitleFont);
                appSettings.m_yTitleFont[index] = GetFontData(chartDisplayParamsList[index].YTitleFont);
                appSettings.m_xLabelFont[index] = GetFontData(chartDisplayParamsList[index].XLabelFont);
                appSettings.m_yLabelFont[index] = GetFontData(chartDisplayParamsList[index].YLabelFont);
                appSettings.m_rasterChannelDisplayMode[index] = chartDisplayParamsList[index].RasterChannelDisplayMode;
            }
            // These values come from the settings form, so it must already exist, which
            // MainForm_Load ensures before any close.
            appSettings.m_binWidth = m_settingsForm.BinWidth;
            appSettings.m_numBinsForSmoothing = m_settingsForm.NumBinsForSmoothing;
            appSettings.m_detectionMethod = m_settingsForm.DetectionMethod;
            appSettings.m_highThreshold = m_settingsForm.HighThreshold;
            appSettings.m_lowThreshold = m_settingsForm.LowThreshold;
            appSettings.m_medianMultiple = m_settingsForm.MedianMultiple;
            BurstEventExtractor burstEventExtractor = DataManager.Instance.BurstEventExtractor;
            appSettings.m_burstEventExtractionMode = burstEventExtractor.BurstEventExtractionMode;
            appSettings.m_halfDuration = burstEventExtractor.HalfDuration;

            SaveBatchExportSettings(appSettings);

            return appSettings;
        }

        private void SaveBatchExportSettings(AppSettings appSettings)
        {
            BatchExportManager batchExportManager = DataManager.Instance.BatchExportManager;
            appSettings.m_saveFolderPath = batchExportManager.SaveFolderPath;
            appSettings.m_exportTraceMode = batchExportManager.ExportTraceMode;
            appSettings.m_imageFormat = batchExportManager.ImageFormat;
            appSettings.m_isChartImageSaved = batchExportManager.IsChartImageSaved;
            appSettings.m_chartImagePostfix = batchExportManager.ChartImagePostfix;
            appSettings.m_isASDRSaved = batchExportManager.IsASDRSaved;
            appSettings.m_asdrPostfix = batchExportManager.AsdrPostfix;
            appSettings.m_isBurstTraceSaved = batchExportManager.IsBurstTraceSaved;
            appSettings.m_burstTracePostfix = batchExportManager.BurstTracePostfix;
            appSettings.m_isSummaryResultsSaved = batchExportManager.IsSummaryResultsSaved;
            appSettings.m_summaryResultsPostfix = batchExportManager.SummaryResultsPostfix;
            appSettings.m_isIndividualResultsSaved = batchExportManager.IsIndividualResultsSaved;
            appSettings.m_individualResultsPostfix = batchExportManager.IndividualResultsPostfix;
            appSettings.m_isDetailsSaved = batchExportManager.IsDetailsSaved;
            appSettings.m_detailPostfix = batchExportManager.DetailPostfix;
        }

        private ColorData GetColorData(Color color)
        {
            return new ColorData
            {
                A = color.A,
                R = color.R,
                G = color.G,
                B = color.B
            };
        }

        /// <summary>
        /// The font size is rounded to a whole number with Math.Round, which rounds halves to even:
        /// 9.5 becomes 10 and 10.5 also becomes 10.
        /// </summary>
        private FontData GetFontData(Font font)
        {
            return new FontData
            {
                FontName = font.Name,
                FontSize = (int)Math.Round(font.Size),
                FontStyle = font.Style
            };
        }
#endregion

        /// <summary>
        /// any display should be the same form size
        /// </summary>
        /// <param name="mainFormSize"></param>
        private void SetChildFormParams(Size mainFormSize)
        {
            // One entry per child window, computed from the ratio table rows. Each row holds x, y,
            // width and height, and row index i becomes list entry i.
            m_formLocationAndSizeList = new FormLocationAndSize[4];
            Size clientSize = this.ClientSize;
            // {menu x, menu y, menu w, menu h
            // rster x, rster y, raster w, raster h,
            // summary x, summary y, summary w, summary h,
            // detail x, detail y, detail w, detail h}
            double[,] formRatios = ConstProvider.CHILD_FORM_PARAMS_BY_RATIO;
            int[,] formParamsDefault = ConstProvider.DEFAULT_CHILD_FORM_PARAMS;
            // This is the column count, which is the number of values in one form's row.
            int formCount = formRatios.GetLength(1);
            for (int rowIndex = 0; rowIndex < formRatios.GetLength(0); rowIndex++)
            {
                double[] formRatio = new double[formCount];
                int[] defaultParams = new int[formCount];
                for (int colIndex = 0; colIndex < formCount; colIndex++)
                {
                    formRatio[colIndex] = formRatios[rowIndex, colIndex];
                    defaultParams[colIndex] = formParamsDefault[rowIndex, colIndex];
                }
                m_formLocationAndSizeList[rowIndex] = ConvertFormRatioToRealSize(clientSize, formRatio, defaultParams);
            }
        }

        /// <summary>
        /// Turns one row of percentages into pixels within the effective client area. A value of -1
        /// means "use the default pixel value". A NaN width or height means "fill to the right or
        /// bottom edge, minus a 0.5% margin". With an effective width of 1000, an x ratio of 20
        /// gives x = 200, and a NaN width then gives 1000 - 200 - 5 = 795.
        /// </summary>
        private FormLocationAndSize ConvertFormRatioToRealSize(Size formClientSize, double[] formRatios, int[] defaultParams)
        {
            // takes the taskbar and a panel of the mainform into consideration
            Size effectiveClientSize = GetEffectiveClientSize(formClientSize);
            int width = effectiveClientSize.Width;
            int height = effectiveClientSize.Height;
            int x, y, w, h;

            if (formRatios[0] == -1) x = defaultParams[0];
            else
            {
                double ratio = formRatios[0] * 0.01;
                x = (int)(width * ratio);
            }
            if (formRatios[1] == -1) y = defaultParams[1];
            else
            {
                double ratio = formRatios[1] * 0.01;
                y = (int)(height * ratio);
            }
            if (formRatios[2] == -1) w = defaultParams[2];
            else if (double.IsNaN(formRatios[2]))
            {
                w = width - x - (int)(width * 0.005);
            }
            else
            {
                double ratio = formRatios[2] * 0.01;
                w = (int)(width * ratio);
            }
            if (formRatios[3] == -1) h = defaultParams[3];
            else if (double.IsNaN(formRatios[3]))
            {
                h = height - y - (int)(height * 0.005);
            }
            else
            {
                double ratio = formRatios[3] * 0.01;
                h = (int)(height * ratio);
            }

            return new FormLocationAndSize(new Point(x, y), new Size(w, h));
        }

        /// <summary>
        /// Scales the client size by the EFFECTIVE_CLIENT_RATIOS percentages and rounds down. For
        /// example, a width of 1264 at 98% gives floor(1238.72) = 1238.
        /// </summary>
        private Size GetEffectiveClientSize(Size formClientSize)
        {
            return new Size((int)Math.Floor
                                (formClientSize.Width * ConstProvider.EFFECTIVE_CLIENT_RATIOS[0] * 0.01),
                            (int)Math.Floor
                                (formClientSize.Height * ConstProvider.EFFECTIVE_CLIENT_RATIOS[1] * 0.01));
        }

        /// <summary>
        /// The settings form is shown before its values are set. Each CheckAndFormat call receives
        /// the loaded or default settings value instead of writing it straight into the control.
        /// </summary>
        private void InitializeChildForms(Size mainFormSize)
        {
            m_settingsForm = new SettingsForm();
            m_settingsForm.Location = m_formLocationAndSizeList[0].FormLocation;
            m_settingsForm.Size = m_formLocationAndSizeList[0].FormSize;
            ShowAsChildForm(m_settingsForm);

            m_settingsForm.CheckAndFormatWindowSize(m_appSettings.m_binWidth);
            m_settingsForm.CheckAndFormatSmoothingBins(m_appSettings.m_numBinsForSmoothing);
            m_settingsForm.DetectionMethod = m_appSettings.m_detectionMethod;
            m_settingsForm.CheckAndFormatThreshold(m_appSettings.m_highThreshold);
            m_settingsForm.CheckAndFormatLowThreshold(m_appSettings.m_lowThreshold);
            m_settingsForm.CheckAndFormatMedianMultiple(m_appSettings.m_medianMultiple);
        }

        /// <summary>
        /// Placed from entry 1 of the layout list, so SetChildFormParams must already have run.
        /// </summary>
        public void MakeRasterAndFiringRateForm()
        {
            m_rasterAndFiringRateForm = new RasterAndFiringRateForm();
            m_rasterAndFiringRateForm.Location = m_formLocationAndSizeList[1].FormLocation;
            m_rasterAndFiringRateForm.Size = m_formLocationAndSizeList[1].FormSize;
            ShowAsChildForm(m_rasterAndFiringRateForm);
        }

        /// <summary>
        /// Puts the form inside this MDI container and raises it above the other child windows.
        /// </summary>
        public void ShowAsChildForm(Form form)
        {
            form.MdiParent = this;  // this is necessary in NET Framework 4.5
            form.TopLevel = false;  // this is necessary in NET Framework 4.5
            form.Show();
            form.BringToFront();
        }
    }
}
