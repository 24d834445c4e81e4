using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using FFTAnalysis.File;


namespace FFTAnalysis
{
    /// <summary>
    /// MainForm
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        #region fields
        // AppSettings object
        private AppSettings m_appSettings = null;

        // the size of the MainForm
        private System.Drawing.Size m_initialFormSize = new System.Drawing.Size(0, 0);

        // location and size of each form
        private System.Drawing.Rectangle[] m_formLocAndSizeList = null;

        // SettingsForm
        private SettingsForm m_settingsForm = null;

        // PSDChartForm
        private PSDChartForm m_psdChartForm = null;

        // SpectrogramForm
        private SpectrogramForm m_spectrogramForm = null;

        // Initial selected TabPage Index of ChartPropertiesDialog
        private int m_chartPropertiesDialogSelectedTab = 0;

        // Initial selected FilterIndex of SaveFileDialog to save charts as image files
        private int m_saveChartImageFilterIndex = 1;

        private System.ComponentModel.IContainer components;
        private MenuStrip _mainMenuStrip;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem openFileMenu;
        private ToolStripMenuItem exitMenu;
        private ToolStripMenuItem chartMenu;
        private ToolStripMenuItem modifyChartMenu;
        private ToolStripMenuItem helpMenu;
        private ToolStripMenuItem showSCBAManualMenu;
        private ToolStripMenuItem showMCBAManualMenu;
        private ToolStripMenuItem showFAManualMenu;
        private StatusStrip _fileNameStrip;
        private ToolStripStatusLabel _fileNameLabel;

        #endregion

        public MainForm()
        {
            InitializeComponent();
            // Set after InitializeComponent so it replaces the designer font. With
            // AutoScaleMode.None, the change does not rescale the controls.
            this.Font = new System.Drawing.Font("Arial", 9);
        }


        #region properties

        /// <summary>
        /// Get the SettingsForm
        /// </summary>
        public SettingsForm SettingsForm
        {
            // Null until Load has created the SettingsForm.
            get { return m_settingsForm; }
        }

        /// <summary>
        /// Get or set the PSDChartForm
        /// </summary>
        public PSDChartForm PSDChartForm
        {
            get { return m_psdChartForm; }
            set { m_psdChartForm = value; }
        }

        /// <summary>
        /// Get or set the SpectrogramForm
        /// </summary>
        public SpectrogramForm SpectrogramForm
        {
            get { return m_spectrogramForm; }
            set { m_spectrogramForm = value; }
        }

        /// <summary>
        /// Get or set the ChartPropertiesDialogSelectedTab
        /// </summary>
        public int ChartPropertiesDialogSelectedTab
        {
            get { return m_chartPropertiesDialogSelectedTab; }
            set { m_chartPropertiesDialogSelectedTab = value; }
        }

        /// <summary>
        /// Get or set the SaveChartImageFilterIndex
        /// </summary>
        public int SaveChartImageFilterIndex
        {
            get { return m_saveChartImageFilterIndex; }
            set { m_saveChartImageFilterIndex = value; }
        }

        #endregion


        #region events

        /// <summary>
        /// Load
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Load the common application settings
            LoadCommonAppSettings();

            // Set the form size
            this.Size = m_initialFormSize;

            // Load application settings
            LoadAppSettings();

            // Get the initial size of each form
            GetChildFormLocAndSize(m_initialFormSize);

            // Show initial child forms
            ShowInitialChildForms(m_initialFormSize);
        }


        /// <summary>
        /// FormClosing
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save the application settings
            SaveAppSettings();
        }


        /// <summary>
        /// FormClosed
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Application.Exit only asks the message loops to stop and then returns, so the
            // launcher lookup below still runs.
            Application.Exit();
            // The launcher is looked for in the parent of the startup directory.
            string launcherPathName = Path.Combine(Path.GetDirectoryName(Application.StartupPath),
                "MobiusOfflineToolkitLauncher.exe");
            if (System.IO.File.Exists(launcherPathName))
            {
                Process.Start(launcherPathName);
            }
            else
            {
                Utilities.ShowErrorMessage("The launcher executable file cannot be found.");
            }
        }


        /// <summary>
        /// Open File Dialog
        /// </summary>
        private void openFileMenu_Click(object sender, EventArgs e)
        {
            // Show Open File Dialog
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Open Data File";
            openFileDialog.Filter = "Binary data file (*.modat) | *.modat| All Files (*.*)|*.*";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Load the data file
                FFTAnalysis.File.Reader reader = null;
                try
                {
                    reader = new FFTAnalysis.File.Reader(openFileDialog.FileName);

                    // Initialize PSDChartForm and SpectrogramForm
                    InitializeAnalysis(reader.Header.TraceCount);

                    // Initialize DataManager
                    InitializeDataManager();

                    // Set header info and input file path and first trace size
                    DataManager.Instance.HeaderInfo = reader.Header;
                    DataManager.Instance.InputFilePath = openFileDialog.FileName;
                    // HeaderInfo, InputFilePath and FirstTraceSize must be set before SetParams,
                    // which derives the trace-time limit and the per-trace lists from them.
                    // InitializeDataManager must run before these assignments, since it clears
                    // them.
                    DataManager.Instance.FirstTraceSize = reader.FirstTraceSize;

                    // Close reader
                    reader.Dispose();

                    // Sets the parameter values on SettingsForm.
                    SetParams(openFileDialog.FileName);

                    // Bring SettingsForm to the front
                    m_settingsForm.BringToFront();
                }
                catch (Exception ex)
                {
                    // Errors are shown, not rethrown. If the failure comes after
                    // InitializeDataManager, DataManager stays cleared.
                    Utilities.ShowExceptionMessage(ex);
                }
                finally
                {
                    // reader is null when the Reader constructor threw.
                    if (reader != null) reader.Dispose();
                }
            }
        }


        /// <summary>
        /// Exit menu
        /// </summary>
        private void exitMenu_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing and FormClosed on open forms, so this path also
            // saves settings and starts the launcher.
            Application.Exit();
        }


        /// <summary>
        /// Preferences
        /// </summary>
        private void preferences_Click(object sender, EventArgs e)
        {
            // Passes the last selected tab so the dialog reopens on it.
            SetPreferences(m_chartPropertiesDialogSelectedTab);
        }


        /// <summary>
        /// Show the pdf manual for single-channel burst analysys.
        /// </summary>
        private void showSCBAManualMenu_Click(object sender, EventArgs e)
        {
            try
            {
                // Resolved relative to the parent of the startup directory. Any failure to open it
                // is shown, not rethrown.
                string manualPath = Application.StartupPath + @"\..\manual\Single-Channel_Burst_Analysis_Help-003.pdf";
                Process.Start(manualPath);
            }
            catch (Exception ex)
            {
                Utilities.ShowExceptionMessage(ex);
            }
        }


        /// <summary>
        /// Show the pdf manual for multi-channel burst analysys.
        /// </summary>
        private void showMCBAManualMenu_Click(object sender, EventArgs e)
        {
            try
            {
                string manualPath = Application.StartupPath + @"\..\manual\Multi-Channel_Burst_Analysis_Help-003.pdf";
                Process.Start(manualPath);
            }
            catch (Exception ex)
            {
                Utilities.ShowExceptionMessage(ex);
            }
        }


        /// <summary>
        /// Show the pdf manual for Fourier analysys.
        /// </summary>
        private void showFAManualMenu_Click(object sender, EventArgs e)
        {
            try
            {
                string manualPath = Application.StartupPath + @"\..\manual\FFT_Analysis_Help-001.pdf";
                Process.Start(manualPath);
            }
            catch (Exception ex)
            {
                Utilities.ShowExceptionMessage(ex);
            }
        }
        #endregion


        /// <summary>
        /// Updates parameter values which is currently held in FFTAnalysis project..
        /// </summary>
        private void InitializeAnalysis(int numTraces)
        {
            // Update parameters on SettingsForm
            m_settingsForm._traceNumBox.Maximum = numTraces;
            // Runs after the trace box maximum has been set to this file's trace count.
            m_settingsForm.TraceNumber = ConstProvider.DEFAULT_TRACE_NUM;

            // Close PSDChartForm and SpectrogramForm, if they are already opened.
            if (m_psdChartForm != null)
            {
                // Charts from a previously opened file are closed before the new file's settings
                // apply.
                m_psdChartForm.Close();
            }

            if (m_spectrogramForm != null)
            {
                m_spectrogramForm.Close();
            }

            // Hide the export button
            m_settingsForm._exportButton.Visible = false;
        }


        /// <summary>
        /// Initializes DataManager.
        /// </summary>
        private void InitializeDataManager()
        {
            DataManager.Instance.HeaderInfo = null;
            DataManager.Instance.SpectrogramData = null;
            DataManager.Instance.STFTAnalysisData = null;
            // Cleared to an empty string rather than null.
            DataManager.Instance.InputFilePath = "";
        }


        /// <summary>
        /// Sets the parameter values on SettingsForm. 
        /// </summary>
        private void SetParams(string fileName)
        {
            // Edit the subtitle description of data file.
            _fileNameLabel.Text = "File: " + Path.GetFileName(fileName);

            // Show the number of data points per window.
            m_settingsForm.ShowNumPointsWindow();

            // Store min and max time of the trace
            if (string.IsNullOrEmpty(m_settingsForm.MinTraceTimeBox.Text))
            {
                // Only empty boxes get defaults, so values entered earlier survive loading another
                // file.
                m_settingsForm.MinTraceTimeBox.Text = "0";
            }

            HeaderInfo headerInfo = DataManager.Instance.HeaderInfo;

            // The maximum trace time in milliseconds is (FirstTraceSize - 1) / SamplingFrequency *
            // 1000, so 20001 samples at 20000 Hz give 1000 ms. A larger entered value is lowered
            // to this, and a smaller one is kept. Non-numeric text makes double.Parse throw, which
            // openFileMenu_Click reports.
            if (string.IsNullOrEmpty(m_settingsForm.MaxTraceTimeBox.Text)
                || double.Parse(m_settingsForm.MaxTraceTimeBox.Text) > (DataManager.Instance.FirstTraceSize - 1) / headerInfo.SamplingFrequency * 1000.0)
            {
                m_settingsForm.MaxTraceTimeBox.Text = ((DataManager.Instance.FirstTraceSize - 1) / headerInfo.SamplingFrequency * 1000.0).ToString();
            }

            // Store Min and max bandwidth
            if (string.IsNullOrEmpty(m_settingsForm.MinBandWidthBox.Text))
            {
                m_settingsForm.MinBandWidthBox.Text = "0";
            }

            if (string.IsNullOrEmpty(m_settingsForm.MaxBandWidthBox.Text))
            {
                // Half the sampling frequency is the highest frequency the sampled trace can
                // represent.
                m_settingsForm.MaxBandWidthBox.Text = (headerInfo.SamplingFrequency * 0.5).ToString();
            }

            // Set AnalyzedTraceList
            DataManager.Instance.AnalyzedTraceList = new bool[headerInfo.TraceCount];
            for (int i = 0; i < headerInfo.TraceCount; i++)
            {
                DataManager.Instance.AnalyzedTraceList[i] = false;
            }

            // Set ActualTraceSizeList
            DataManager.Instance.ActualTraceSizeList = new int[headerInfo.TraceCount];
            for (int i = 0; i < headerInfo.TraceCount; i++)
            {
                // Every trace is seeded with the first trace's size.
                DataManager.Instance.ActualTraceSizeList[i] = DataManager.Instance.FirstTraceSize;
            }

            // Store the default output folder path
            string folderPath = Path.GetDirectoryName(fileName);
            m_settingsForm._batchExportFolderPath.Text = folderPath;
            // The data file's folder becomes the default export folder in both the form and
            // BatchExportManager.
            DataManager.Instance.BatchExportManager.SaveFolderPath = folderPath;
        }


        /// <summary>
        /// Sets the parameter values on SpectrogramForm and PSDChartForm. 
        /// </summary>
        private void SetChartParams(int initialTraceNum)
        {
        }


        /// <summary>
        /// Save the result data as a CSV file.
        /// </summary>
        public void SaveResultsAsCSV(DataTable dataTable)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "CSV (*.csv)|*.csv";

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Save the result data.
                try
                {
                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(saveFileDialog1.FileName, false))
                    {
                        // Only data rows are written; column names are not emitted.
                        List<string[]> strDataList = GetStrDataList(dataTable);
                        for (int i = 0; i < strDataList.Count; i++)
                        {
                            string[] data = strDataList[i];
                            string dataString = string.Join(",", data);
                            writer.WriteLine(dataString);
                        }
                    }
                }
                catch (Exception)
                {
                    // Every failure, including one while writing rows, is rethrown as FAException
                    // with a fixed message, so callers must catch it. Cancelling the dialog writes
                    // nothing.
                    throw new FAException("Cannot create a file.");
                }
            }
        }


        /// <summary>
        /// Transform data table into the list of string arrays.
        /// </summary>
        /// <param name="dataTable">A data table</param>
        /// <returns>The list of string arrays</returns>
        private List<string[]> GetStrDataList(DataTable dataTable)
        {
            List<string[]> strDataList = new List<string[]>();

            foreach (DataRow row in dataTable.Rows)
            {
                string[] rowString = new string[dataTable.Columns.Count];

                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    // DBNull values become empty strings.
                    rowString[i] = row[i].ToString();
                }

                strDataList.Add(rowString);
            }

            return strDataList;
        }

        
        /// <summary>
        /// Set each level slider bar and settings of preferences
        /// </summary>
        public void SetPreferences(int tabNumber)
        {
            try
            {
                // Initialize the dialog
                ChartPropertiesDialog chartPropertiesDialog
                    = new ChartPropertiesDialog(this, tabNumber);

                if (chartPropertiesDialog.ShowDialog() == DialogResult.OK)
                {
                    // Load the settings on chart properties dialog into the program
                    if (DataManager.Instance.HeaderInfo != null)
                    {
                        int traceNum = m_settingsForm.TraceNumber;
                        int chNum = m_settingsForm.ActiveChannelNum;
                        // Trace and channel numbers on the form are 1-based, while the list and
                        // HeaderInfo take 0-based indices. Charts are updated only when the
                        // current trace has been analyzed and its channel is active.
                        if ((DataManager.Instance.AnalyzedTraceList[traceNum - 1]) && (DataManager.Instance.HeaderInfo.IsActiveChannel(chNum - 1) == 1))
                        {
                            ChartMaker chartMaker = new ChartMaker();

                            // Apply settings of chart properties dialog to PSD chart
                            if (m_psdChartForm != null)
                            {
                                chartMaker.ModifyAveragedPSDChart(m_psdChartForm.AveragedPSDChart);
                            }

                            // Draw the spectrogram after applying settings
                            if (m_spectrogramForm != null)
                            {
                                // A full redraw from the STFT data happens only when core
                                // spectrogram settings changed; otherwise the existing chart is
                                // restyled.
                                if (chartPropertiesDialog.IsSpectrogramCoreChanged)
                                {
                                    chartMaker.DrawSpectrogram(DataManager.Instance.STFTAnalysisData, traceNum - 1, chNum - 1, m_spectrogramForm, m_psdChartForm, this);
                                }
                                else
                                {
                                    chartMaker.ModifySpectrogram(m_spectrogramForm.SpectrogramChart, false);
                                }
                            }

                        }

                        // Update ChartPropertiesdialog SelectedTabIndex
                        m_chartPropertiesDialogSelectedTab = chartPropertiesDialog.SelectedTabIndex;
                    }

                }
                chartPropertiesDialog.Dispose();
            }
            catch (Exception)
            {
                // Any failure, including one during the redraw, ends in this single generic
                // message.
                Utilities.ShowErrorMessage("The chart setting(s) might be improper.");
            }
        }



        /// <summary>
        /// Loads the common application settings.
        /// </summary>
        private void LoadCommonAppSettings()
        {
            try
            {
                // The common settings file is located from UserAppDataPath through
                // GetParentDirectory with level 2, not inside UserAppDataPath like
                // FFTAnalysis.xml.
                string commonAppSettingsFilePath = Utilities.GetParentDirectory(Application.UserAppDataPath, 2) 
                    + @"\" + ConstProvider.APP_SETTINGS_FOLDER_NAME + @"\" + ConstProvider.APP_SETTINGS_FILE_NAME;
                if (System.IO.File.Exists(commonAppSettingsFilePath))
                {
                    // Read the common app settings
                    CommonAppSettings commonAppSettings = ReadCommonAppSettings(commonAppSettingsFilePath);

                    // Set the common parameters in the common application settings in the program
                    SetCommonAppSettings(commonAppSettings);
                }
                else
                {
                    SetDefaultCommonAppSettings();
                }
            }
            catch (Exception)
            {
                // Unlike LoadAppSettings, a failure here falls back to the default display size
                // without any message.
                SetDefaultCommonAppSettings();
            }
        }


        /// <summary>
        /// Reads the common application settings.
        /// </summary>
        private CommonAppSettings ReadCommonAppSettings(string appSettingsFilePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(CommonAppSettings));
            using (FileStream fs = new FileStream(appSettingsFilePath, FileMode.Open))
            {
                return (CommonAppSettings)serializer.Deserialize(fs);
            }
        }


        /// <summary>
        /// Sets the common parameters in the common application settings in the program.
        /// </summary>
        private void SetCommonAppSettings(CommonAppSettings commonAppSettings)
        {
            // Check initial form size
            m_initialFormSize = CheckInitialFormSize(commonAppSettings.m_displaySize);
        }


        /// <summary>
        /// Sets the default common application settings.
        /// </summary>
        private void SetDefaultCommonAppSettings()
        {
            // Check initial form size
            m_initialFormSize = CheckInitialFormSize(ConstProvider.SMALL_DISPLAY_SIZE);
        }


        /// <summary>
        /// Checks the size of initial form.
        /// </summary>
        /// <param name="displaySize">Display size</param>
        private System.Drawing.Size CheckInitialFormSize(Size displaySize)
        {
            System.Drawing.Size initialFormSize = new System.Drawing.Size();

            // Get the maximum width and height of client region of MainForm
            int maxWidth = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
            int maxHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;

            // The size is clamped to the working area first and then raised to MINIMAL_FORM_SIZE,
            // so the minimum wins on small screens. For example, on a 1366 x 728 working area a
            // 1920 x 1080 request becomes 1366 x 728 before the minimum check.
            initialFormSize.Width = displaySize.Width > maxWidth ? maxWidth : displaySize.Width;
            initialFormSize.Height = displaySize.Height > maxHeight ? maxHeight : displaySize.Height;

            // Check the minimum width and height of MainForm
            int minWidth = ConstProvider.MINIMAL_FORM_SIZE.Width;
            int minHeight = ConstProvider.MINIMAL_FORM_SIZE.Height;

            if (initialFormSize.Width < minWidth)
            {
                initialFormSize.Width = minWidth;
            }
            if (initialFormSize.Height < minHeight)
            {
                initialFormSize.Height = minHeight;
            }

            return initialFormSize;
        }


        /// <summary>
        /// Loads the application settings.
        /// </summary>
        private void LoadAppSettings()
        {
            // UserAppDataPath includes the product version, so each version keeps its own
            // FFTAnalysis.xml.
            string appSettingsFilePath = Application.UserAppDataPath + @"\FFTAnalysis.xml";

            if (System.IO.File.Exists(appSettingsFilePath))
            {
                try
                {
                    // Read the saved app settings
                    XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));
                    using (FileStream fs = new FileStream(appSettingsFilePath, FileMode.Open))
                    {
                        m_appSettings = (AppSettings)serializer.Deserialize(fs);
                    }

                    // Load PSD chart display parameters
                    DataManager.Instance.ChartDisplayParams.LoadSettings(m_appSettings, (int)DataManager.GraphType.PSD);

                    // Load spectrogram display parameters
                    DataManager.Instance.SpectrogramDisplayParams.LoadSettings(m_appSettings, (int)DataManager.GraphType.Spectrogram);

                    // Load Batch export parameters
                    DataManager.Instance.BatchExportManager.LoadBatchExportSettings(m_appSettings);
                }
                catch (Exception)
                {
                    // Any read or parse failure is reported and replaced wholesale by defaults,
                    // overriding whatever LoadSettings had already applied.
                    Utilities.ShowErrorMessage("Application settings have not been properly loaded. The default settings will be used, instead.");
                    CreateDefaultAppSettings();
                }
            }
            else
            {
                // A missing file uses defaults without any message.
                CreateDefaultAppSettings();
            }
        }


        /// <summary>
        /// Create the default application settings.
        /// </summary>
        private void CreateDefaultAppSettings()
        {
            m_appSettings = new AppSettings(ConstProvider.NUM_CHARTS);

            // Load PSD chart display parameters
            DataManager.Instance.ChartDisplayParams.LoadSettings(m_appSettings, (int)DataManager.GraphType.PSD);

            // Load spectrogram display parameters
            DataManager.Instance.SpectrogramDisplayParams.LoadSettings(m_appSettings, (int)DataManager.GraphType.Spectrogram);

            // Load Batch export parameters
            DataManager.Instance.BatchExportManager.LoadBatchExportSettings(m_appSettings);
        }


        /// <summary>
        /// Saves the application settings.
        /// </summary>
        private void SaveAppSettings()
        {
            try
            {
                string appSettingsFilePath = Application.UserAppDataPath + @"\FFTAnalysis.xml";
                
                // Save the app settings, serializing
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(AppSettings));
                // Built before the stream opens, because FileMode.Create truncates the existing
                // file. A failure while building leaves the previous settings file untouched.
                AppSettings appSettings = CreateAppSettings();
                using (FileStream fs = new FileStream(appSettingsFilePath, FileMode.Create))
                {
                    xmlSerializer.Serialize(fs, appSettings);
                }
            }
            catch (Exception)
            {
                Utilities.ShowErrorMessage("The application settings cannot be saved.");
            }

        }


        /// <summary>
        /// Creates the appliction settings.
        /// </summary>
        /// <returns>The application settings</returns>
        private AppSettings CreateAppSettings()
        {
            // Requires m_settingsForm, which exists only after Load has run ShowInitialChildForms.
            AppSettings appSettings = new AppSettings(ConstProvider.NUM_CHARTS);

            // Set SettingsForm settings
            m_settingsForm.WriteSettings(appSettings);

            // Set PSD Chart display parameters
            DataManager.Instance.ChartDisplayParams.WriteSettings(appSettings, (int)DataManager.GraphType.PSD);

            // Set spectrogram display parameters
            DataManager.Instance.SpectrogramDisplayParams.WriteSettings(appSettings, (int)DataManager.GraphType.Spectrogram);
            
            // Set batch export parameters
            DataManager.Instance.BatchExportManager.WriteSettings(appSettings);

            return appSettings;
        }


        /// <summary>
        /// Gets the size of each form.
        /// </summary>
        /// <param name="mainFormSize">MainForm size</param>
        private void GetChildFormLocAndSize(System.Drawing.Size mainFormSize)
        {
            // Get form location and size settings
            double[,] formLocAndSizeSettings = ConstProvider.FORM_LOC_AND_SIZE_SETTINGS;

            // Get default form location and size
            int[,] defaultLocAndSize = ConstProvider.DEFAULT_FORM_LOC_AND_SIZE;

            // Get the margin between forms
            System.Drawing.Size margin = ConstProvider.FORM_MARGIN;


            // Get the number and the length of settings
            int formCount = formLocAndSizeSettings.GetLength(0);
            // Each settings row is one child form, in placement order: 0 SettingsForm, 1 PSD
            // chart, 2 spectrogram. Columns are left, top, width and height. A value of -1 means
            // take DEFAULT_FORM_LOC_AND_SIZE, NaN means automatic, and anything else is a
            // percentage. DEFAULT_FORM_LOC_AND_SIZE must have the same shape.
            int settingLength = formLocAndSizeSettings.GetLength(1);

            // Form location and size for all forms
            m_formLocAndSizeList = new System.Drawing.Rectangle[formCount];

            // Get the client size
            System.Drawing.Size formClientSize = ClientSize;

            // Get the effective client size
            System.Drawing.Size effectiveClientSize = GetEffectiveClientSize(formClientSize);

            // Initialize a parent form map (a grid matrix indicating the area occupied by other child forms - 1: occupied, 0: available)
            byte[,] parentFormMap = new byte[effectiveClientSize.Width, effectiveClientSize.Height];


            // Iteration through all forms
            for (int formNum = 0; formNum < formCount; formNum++)
            {
                // Set settings and default location and size for a form
                double[] settings = new double[settingLength];
                int[] defaultSize = new int[settingLength];
                for (int i = 0; i < settingLength; i++)
                {
                    settings[i] = formLocAndSizeSettings[formNum, i];
                    defaultSize[i] = defaultLocAndSize[formNum, i];
                }

                // Get proper location and size for each form
                System.Drawing.Rectangle formLocAndSize = GetFormLocAndSize(settings, defaultSize, parentFormMap, margin, effectiveClientSize);

                // Store form location and size
                m_formLocAndSizeList[formNum] = formLocAndSize;


                // Renew parent form map
                for (int i = 0; i < formLocAndSize.Width; i++)
                {
                    for (int j = 0; j < formLocAndSize.Height; j++)
                    {
                        // Marks the placed rectangle so later forms auto-place around it. The map
                        // covers only the effective client area, so the rectangle must lie inside
                        // it. A form with non-positive width or height marks no cells.
                        parentFormMap[formLocAndSize.X + i, formLocAndSize.Y + j] += 1;
                    }
                }
            }

        }


        /// <summary>
        /// Gets the effective client size of the Mainform which doesn't include the menu & horizontal scroll bar.
        /// </summary>
        /// <param name="formClientSize">Form client size</param>
        /// <returns>Effective client size</returns>
        private System.Drawing.Size GetEffectiveClientSize(System.Drawing.Size formClientSize)
        {
            // The ratios are percentages of the client size, floored. For example, a ratio of 90
            // on a 1264-pixel width gives 1137.
            return new System.Drawing.Size((int)Math.Floor(formClientSize.Width * ConstProvider.EFFECTIVE_CLIENT_RATIOS[0] * 0.01),
                                           (int)Math.Floor(formClientSize.Height * ConstProvider.EFFECTIVE_CLIENT_RATIOS[1] * 0.01));
        }


        /// <summary>
        /// Gets adequate location and size for each form.
        /// </summary>
        /// <param name="formLocAndSizeSettings">Form state settings</param>
        /// <param name="defaultLocAndSize">Default location and size of the form</param>
        /// <param name="parentFormMap">Parent form map (a grid matrix indicating the area occupied by other child forms)</param>
        /// <param name="margin">Margin between adjacent forms</param>
        /// <param name="effectiveClientSize">Effective parent client size</param>
        private System.Drawing.Rectangle GetFormLocAndSize(double[] formLocAndSizeSettings, int[] defaultLocAndSize, byte[,] parentFormMap, 
            System.Drawing.Size margin, System.Drawing.Size effectiveClientSize)
        {
            // Location is computed first because automatic and percentage sizes are measured from
            // it.
            System.Drawing.Point location = GetFormLocation(formLocAndSizeSettings, defaultLocAndSize, parentFormMap, margin, effectiveClientSize);
            System.Drawing.Size size = GetFormSize(formLocAndSizeSettings, defaultLocAndSize, location, margin, effectiveClientSize);

            return new Rectangle(location, size);
        }


        /// <summary>
        /// Gets adequate form location.
        /// </summary>
        /// <param name="formLocAndSizeSettings">Form state settings</param>
        /// <param name="defaultLocAndSize">Default location and size of the form</param>
        /// <param name="parentFormMap">Parent form map (a grid matrix indicating the area occupied by other child forms)</param>
        /// <param name="margin">Margin between adjacent forms</param>
        /// <param name="effectiveClientSize">Effective parent client size</param>
        private System.Drawing.Point GetFormLocation(double[] formLocAndSizeSettings, int[] defaultLocAndSize, byte[,] parentFormMap, System.Drawing.Size margin,
                                                    System.Drawing.Size effectiveClientSize)
        {
            int left = 0, top = 0;

            // Horizontal position
            if (formLocAndSizeSettings[0] == -1.0)
            {
                // -1 is matched exactly as a sentinel. NaN needs IsNaN because it never compares
                // equal to anything.
                left = defaultLocAndSize[0];
            }
            else if (Double.IsNaN(formLocAndSizeSettings[0]))
            {
                // Each axis calls GetAutoLocation separately on the same unchanged map, so X and Y
                // come from the same candidate cell.
                left = GetAutoLocation(parentFormMap, margin).X;
            }
            else
            {
                int autoLocX = GetAutoLocation(parentFormMap, margin).X;
                // A percentage of the space between the auto position and the right edge. With
                // auto X 10, width 1000 and a setting of 50, this gives 10 + 495 = 505.
                left = autoLocX + (int)((effectiveClientSize.Width - autoLocX) * (formLocAndSizeSettings[0] * 0.01));
            }

            // Vertical position
            if (formLocAndSizeSettings[1] == -1.0)
            {
                top = defaultLocAndSize[1];
            }
            else if (Double.IsNaN(formLocAndSizeSettings[1]))
            {
                top = GetAutoLocation(parentFormMap, margin).Y;
            }
            else
            {
                int autoLocY = GetAutoLocation(parentFormMap, margin).Y;
                top = autoLocY + (int)((effectiveClientSize.Height - autoLocY) * (formLocAndSizeSettings[1] * 0.01));
            }

            return new System.Drawing.Point(left, top);
        }


        /// <summary>
        /// Find auto location for a child form.
        /// </summary>
        /// <param name="parentFormMap">parentFormMap</param>
        /// <param name="margin">margin between child forms</param>
        /// <returns>The auto location</returns>
        private System.Drawing.Point GetAutoLocation(byte[,] parentFormMap, Size margin)
        {
            // Start scanning from the position defined by the margin with respect to the parent client
            for (int yIndex = margin.Height; yIndex < parentFormMap.GetLength(1) - margin.Height; yIndex++)
            {
                // Scans rows from the top and, within each row, left to right, staying margin
                // cells inside every edge. A cell qualifies when it is free, the margin cells
                // directly left of and above it are free, and the 100 x 50 block starting at it is
                // free. The first qualifying cell wins.
                for (int xIndex = margin.Width; xIndex < parentFormMap.GetLength(0) - margin.Width; xIndex++)
                {
                   
                    // Check whether the grid cell is occupied already
                    if (parentFormMap[xIndex, yIndex] == 0)
                    {

                        // Check the grid cells defined by the left and upper margin
                        bool leftTopMarginSpace = true;
                        for (int i = 1; i <= margin.Width; i++)
                        {
                            // This never indexes below 0, because scanning starts at margin.Width
                            // and margin.Height.
                            leftTopMarginSpace &= (parentFormMap[xIndex - i, yIndex] == 0);
                        }
                        for (int i = 1; i <= margin.Height; i++)
                        {
                            leftTopMarginSpace &= (parentFormMap[xIndex, yIndex - i] == 0);
                        }

                        if (leftTopMarginSpace == true)
                        {

                            // Check whether current grid cell + (default width, default height) are available.
                            int occupied = 0;
                            for (int j = 0; j < 50; j++)
                            {
                                for (int i = 0; i < 100; i++)
                                {
                                    if (parentFormMap[xIndex + i, yIndex + j] != 0)
                                    {
                                        occupied = 1;
                                        break;
                                    }
                                }
                                if (occupied == 1)
                                {
                                    break;
                                }
                            }

                            if (occupied == 0)
                            {
                                return new Point(xIndex, yIndex);
                            }
                        }
                    }
                }
            }

            // When no cell qualifies, the form goes to the top-left margin position even if that
            // overlaps earlier forms.
            return new Point(margin.Width, margin.Height);
        }


        /// <summary>
        /// Gets adequate form size.
        /// </summary>
        /// <param name="formLocAndSizeSettings">Form location and size settings</param>
        /// <param name="defaultLocAndSize">Default location and size of the form</param>
        /// <param name="location">Form location</param>
        /// <param name="margin">Margin between adjacent forms</param>
        /// <param name="effectiveClientSize">Effective parent client size</param>
        private System.Drawing.Size GetFormSize(double[] formLocAndSizeSettings, int[] defaultLocAndSize, System.Drawing.Point location, 
            System.Drawing.Size margin, System.Drawing.Size effectiveClientSize)
        {
            // Get adequate width
            int width = 0;
            if (formLocAndSizeSettings[2] == -1.0)
            {
                width = defaultLocAndSize[2];
            }
            else if (Double.IsNaN(formLocAndSizeSettings[2]))
            {
                // Fills to the right edge with a margin on each side. With width 1200, X 10 and
                // margin 5, this gives 1180.
                width = (effectiveClientSize.Width - location.X - margin.Width * 2);
            }
            else
            {
                // A percentage of the remaining width, with both margins then removed. (1200 - 10)
                // * 50% = 595, minus 10 gives 585.
                width = (int)((effectiveClientSize.Width - location.X) * (formLocAndSizeSettings[2] * 0.01)) - margin.Width * 2;
            }


            // Get adequate height
            int height = 0;
            if (formLocAndSizeSettings[3] == -1.0)
            {
                height = defaultLocAndSize[3];
            }
            else if (Double.IsNaN(formLocAndSizeSettings[3]))
            {
                height = (effectiveClientSize.Height - location.Y - margin.Height * 2);
            }
            else
            {
                height = (int)((effectiveClientSize.Height - location.Y) * (formLocAndSizeSettings[3] * 0.01)) - margin.Height * 2;
            }

            return new System.Drawing.Size(width, height);
        }


        /// <summary>
        /// Shows all child forms (when the program is opened).
        /// </summary>
        /// <param name="mainFormSize">Size of MainForm</param>
        private void ShowInitialChildForms(System.Drawing.Size mainFormSize)
        {
            // Show SettingsForm
            m_settingsForm = new SettingsForm(m_appSettings);
            // Index 0 of the placement list belongs to SettingsForm, while the PSD and spectrogram
            // forms use 1 and 2, so the list needs at least three rows.
            m_settingsForm.Location = m_formLocAndSizeList[0].Location;
            m_settingsForm.Size = m_formLocAndSizeList[0].Size;
            ShowAsChildForm(m_settingsForm);
        }


        /// <summary>
        /// Shows PSDChartForm.
        /// </summary>
        public void ShowPSDChartForm()
        {
            // Show PSDChartForm
            m_psdChartForm = new PSDChartForm();
            m_psdChartForm.Location = m_formLocAndSizeList[1].Location;
            m_psdChartForm.Size = m_formLocAndSizeList[1].Size;
            ShowAsChildForm(m_psdChartForm);
        }


        /// <summary>
        /// Shows SpectrogramForm.
        /// </summary>
        public void ShowSpectrogramForm()
        {
            // Show SpectrogramForm
            m_spectrogramForm = new SpectrogramForm();
            m_spectrogramForm.Location = m_formLocAndSizeList[2].Location;
            m_spectrogramForm.Size = m_formLocAndSizeList[2].Size;
            ShowAsChildForm(m_spectrogramForm);
        }


        /// <summary>
        /// Shows a form inside MainForm as a form child.
        /// </summary>
        /// <param name="form">A child form to be shown</param>
        public void ShowAsChildForm(Form form)
        {
            form.MdiParent = this;
            form.TopLevel = false;
            form.Show();
            // The newest child is brought above any earlier ones.
            form.BringToFront();
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ClientSize set here is replaced in Load by m_initialFormSize.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this._mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.chartMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyChartMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.showSCBAManualMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.showMCBAManualMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.showFAManualMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._fileNameStrip = new System.Windows.Forms.StatusStrip();
            this._fileNameLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._mainMenuStrip.SuspendLayout();
            this._fileNameStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainMenuStrip
            // 
            this._mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.chartMenu,
            this.helpMenu});
            this._mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this._mainMenuStrip.Name = "_mainMenuStrip";
            this._mainMenuStrip.Size = new System.Drawing.Size(1264, 24);
            this._mainMenuStrip.TabIndex = 1;
            this._mainMenuStrip.Text = "Main Menu";
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFileMenu,
            this.exitMenu});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Size = new System.Drawing.Size(39, 20);
            this.fileMenu.Text = "&File";
            // 
            // openFileMenu
            // 
            this.openFileMenu.Name = "openFileMenu";
            this.openFileMenu.Size = new System.Drawing.Size(140, 22);
            this.openFileMenu.Text = "&Open File...";
            this.openFileMenu.Click += new System.EventHandler(this.openFileMenu_Click);
            // 
            // exitMenu
            // 
            this.exitMenu.Name = "exitMenu";
            this.exitMenu.Size = new System.Drawing.Size(140, 22);
            this.exitMenu.Text = "&Exit";
            this.exitMenu.Click += new System.EventHandler(this.exitMenu_Click);
            // 
            // chartMenu
            // 
            this.chartMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modifyChartMenu});
            this.chartMenu.Name = "chartMenu";
            this.chartMenu.Size = new System.Drawing.Size(41, 20);
            this.chartMenu.Text = "&Edit";
            // 
            // modifyChartMenu
            // 
            this.modifyChartMenu.Name = "modifyChartMenu";
            this.modifyChartMenu.Size = new System.Drawing.Size(154, 22);
            this.modifyChartMenu.Text = "&Preferences...";
            this.modifyChartMenu.Click += new System.EventHandler(this.preferences_Click);
            // 
            // helpMenu
            // 
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showSCBAManualMenu,
            this.showMCBAManualMenu,
            this.showFAManualMenu});
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Size = new System.Drawing.Size(45, 20);
            this.helpMenu.Text = "&Help";
            // 
            // showSCBAManualMenu
            // 
            this.showSCBAManualMenu.Name = "showSCBAManualMenu";
            this.showSCBAManualMenu.Size = new System.Drawing.Size(246, 22);
            this.showSCBAManualMenu.Text = "&Single-Channel Burst Analysis";
            this.showSCBAManualMenu.Click += new System.EventHandler(this.showSCBAManualMenu_Click);
            // 
            // showMCBAManualMenu
            // 
            this.showMCBAManualMenu.Name = "showMCBAManualMenu";
            this.showMCBAManualMenu.Size = new System.Drawing.Size(246, 22);
            this.showMCBAManualMenu.Text = "&Multi-Channel Burst Analysis";
            this.showMCBAManualMenu.Click += new System.EventHandler(this.showMCBAManualMenu_Click);
            // 
            // showFAManualMenu
            // 
            this.showFAManualMenu.Name = "showFAManualMenu";
            this.showFAManualMenu.Size = new System.Drawing.Size(246, 22);
            this.showFAManualMenu.Text = "&FFT Analysis";
            this.showFAManualMenu.Click += new System.EventHandler(this.showFAManualMenu_Click);
            // 
            // _fileNameStrip
            // 
            this._fileNameStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this._fileNameStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileNameLabel});
            this._fileNameStrip.Location = new System.Drawing.Point(0, 24);
            this._fileNameStrip.Name = "_fileNameStrip";
            this._fileNameStrip.Size = new System.Drawing.Size(1264, 22);
            this._fileNameStrip.TabIndex = 3;
            this._fileNameStrip.Text = "fileName";
            // 
            // _fileNameLabel
            // 
            this._fileNameLabel.Name = "_fileNameLabel";
            this._fileNameLabel.Size = new System.Drawing.Size(36, 17);
            this._fileNameLabel.Text = "File: ";
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1264, 985);
            this.Controls.Add(this._fileNameStrip);
            this.Controls.Add(this._mainMenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this._mainMenuStrip;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FFT Analysis Ver 1.4.5";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this._mainMenuStrip.ResumeLayout(false);
            this._mainMenuStrip.PerformLayout();
            this._fileNameStrip.ResumeLayout(false);
            this._fileNameStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
