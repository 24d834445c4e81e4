/*
 * Drives FFT Analysis's MainForm, SettingsForm, ChartPropertiesDialog and BatchExportManager
 * through their private handlers by reflection, on the two-trace recording that FftSession writes.
 * A test starts the form as MainForm_Load would, repeats what File > Open File does after its
 * dialog, may run the STFT through FftSession.Execute, and then checks the settings boxes, the
 * DataManager singleton, exported files or the settings XML. The constructor and Dispose both
 * delete the settings file and clear the singleton, so no saved or in-memory state carries from
 * one test to the next.
 */
namespace MobiusToolkit.Tests
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using FFTAnalysis;
    using FFTAnalysis.File;
    using Xunit;

    // FFT Analysis (001) from its main window: File > Open File, Batch Export, Edit > Preferences and the
    // settings kept between runs, on a generated recording (FftSession).
    [Collection("FFTAnalysis")]
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own temporary folder and
        /// recording.
        /// </summary>
        readonly FftSession _session = new FftSession();
        /// <summary>
        /// The file MainForm writes on closing and reads on start; deleting it keeps an earlier
        /// run's values out of the boxes.
        /// </summary>
        readonly string _settingsFile = Path.Combine(Application.UserAppDataPath, "FFTAnalysis.xml");
        /// <summary>
        /// Set only by tests that start the form, so Dispose must allow null.
        /// </summary>
        MainForm _form;

        public MainFormTests()
        {
            // File.Delete does not throw when the file is absent, so a first run needs no check.
            System.IO.File.Delete(_settingsFile);
            FftSession.ResetDataManager();
        }

        /// <summary>
        /// Undoes the constructor and whatever the test left behind: the form, the settings file it
        /// may have written, the temporary folder and the singleton's state.
        /// </summary>
        public void Dispose()
        {
            _form?.Dispose();
            System.IO.File.Delete(_settingsFile);
            _session.Dispose();
            FftSession.ResetDataManager();
        }

        /// <summary>
        /// Looks the field up on the runtime type, private instance fields only; a misspelt name
        /// makes GetField return null and the cast line throw NullReferenceException.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Exceptions thrown inside the invoked method reach the caller wrapped in
        /// TargetInvocationException.
        /// </summary>
        static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        // The program's start: MainForm_Load reads the settings and opens the Settings form.
        static MainForm Start()
        {
            var form = new MainForm();
            // The handler is called directly, with the form as sender; the form is never shown.
            Call(form, "MainForm_Load", form, EventArgs.Empty);
            return form;
        }

        // File > Open File: what openFileMenu_Click does once its dialog returns the file.
        void Open()
        {
            // Disposed further down once its header and first trace size are copied, before
            // SetParams runs.
            var reader = new Reader(_session.FilePath);
            // Takes the trace count from the file header, 2 for FftSession's recording.
            Call(_form, "InitializeAnalysis", reader.Header.TraceCount);
            Call(_form, "InitializeDataManager");
            DataManager.Instance.HeaderInfo = reader.Header;
            DataManager.Instance.InputFilePath = _session.FilePath;
            DataManager.Instance.FirstTraceSize = reader.FirstTraceSize;
            reader.Dispose();
            // Runs last, after the header, path and first trace size are in the DataManager; the
            // test then checks the label, boxes and export folder it fills.
            Call(_form, "SetParams", _session.FilePath);
        }

        // Opening a file fills trace time, band, the points per window and the export folder.
        [Fact]
        public void OpenFileFillsTheSettingsBoxes()
        {
            _form = Start();
            Open();
            SettingsForm settings = _form.SettingsForm;
            // Index 6 is FftSession's 1024-point step (10000 Hz / 1024 = 9.766 Hz), which the
            // window-size label checked below reflects.
            Field<ComboBox>(settings, "_stepFrequencyComboBox").SelectedIndex = FftSession.StepIndex;

            Assert.Equal("File: rec.modat", Field<ToolStripStatusLabel>(_form, "_fileNameLabel").Text);
            // FftSession writes two traces, so the trace number box goes up to 2.
            Assert.Equal(2, settings._traceNumBox.Maximum);
            Assert.Equal("0", settings.MinTraceTimeBox.Text);
            // 500 ms at 10 kHz is 5000 samples; the last one sits at 4999 × 0.1 ms = 499.9 ms.
            Assert.Equal("499.9", settings.MaxTraceTimeBox.Text);
            Assert.Equal("0", settings.MinBandWidthBox.Text);
            // Half the 10 kHz sampling rate.
            Assert.Equal("5000", settings.MaxBandWidthBox.Text);
            Assert.Equal("(1024 pt)", Field<Label>(settings, "_windowSizeLabel").Text);
            // The export folder starts as the folder of the opened file.
            Assert.Equal(_session.Dir, settings._batchExportFolderPath.Text);
            Assert.Equal(_session.Dir, DataManager.Instance.BatchExportManager.SaveFolderPath);
            Assert.False(settings._exportButton.Visible);
        }

        // Batch Export writes the PSD CSV of the selected channel named as the trace mode names it:
        // frequency, mean, peak and one column per window, after three header rows, one block per trace.
        [Theory]
        [InlineData(ExportTraceMode.Single, new[] { "recPower spectrum density.csv" }, 1)]
        [InlineData(ExportTraceMode.AllInEach, new[] { "rec_001_Power spectrum density.csv", "rec_002_Power spectrum density.csv" }, 1)]
        [InlineData(ExportTraceMode.AllInOne, new[] { "recPower spectrum density.csv" }, 2)]
        public void BatchExportWritesThePsdCsvPerTraceMode(ExportTraceMode mode, string[] names, int blocks)
        {
            _form = Start();
            Open();
            // Only the Single mode uses the shown trace: trace 2, index 1 in GetPSDData below.
            _form.SettingsForm.TraceNumber = 2;
            // Channel 10 is index 9, the channel with the sine on bin 40.
            _form.SettingsForm.SetChannel(10);
            // Params covers 409.55 ms, 4096 points, so each trace gives four 1024-point windows,
            // the columns 1 to 4.
            STFTData data = FftSession.Execute(FftSession.Params());
            string folder = Path.Combine(_session.Dir, "export");
            Directory.CreateDirectory(folder);
            BatchExportManager export = DataManager.Instance.BatchExportManager;
            Assert.True(export.IsNoSelection); // the Batch Export button would only point at Preferences

            export.ExportTraceMode = mode;
            export.IsPSDSaved = true;
            // CheckIfFileExists returns true when none of the names it would write are in the
            // folder, so no overwrite question is raised.
            Assert.True(export.CheckIfFileExists(_form, folder, "rec")); // nothing to overwrite, no question
            export.SaveResults(_form, folder, "rec");

            // Ordinal order puts rec_001 before rec_002, matching the order of the expected names.
            Assert.Equal(names, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            for (int file = 0; file < names.Length; file++)
            {
                string[] lines = System.IO.File.ReadAllLines(Path.Combine(folder, names[file]));
                // A block is 3 header rows plus 513 bins (1024 / 2 + 1); blocks are one line
                // apart, so Single gives 516 lines and AllInOne 2 × 516 + 1 = 1033.
                Assert.Equal(blocks * (3 + 513) + blocks - 1, lines.Length);
                // Frequency, mean, peak and four windows make seven cells, and header and
                // separator lines keep the same count.
                Assert.All(lines, line => Assert.Equal(7, line.Split(',').Length));
                Assert.Equal("Frequency,Power Spectrum Density,,,,,", lines[0]);
                Assert.Equal("(Hz),(uV^2/Hz),,,,,", lines[1]);
                Assert.Equal(",mean,peak,1,2,3,4", lines[2]);
                // Single exports the shown trace 2 (index 1); AllInEach file k holds trace k; in
                // AllInOne only the first block, trace index 0, is checked here.
                int trace = mode == ExportTraceMode.Single ? 1 : file;
                double[] mean = STFTExecutor.GetAveragedPSD(data.GetPSDData(trace, 9));
                // Bin 40 lies three header rows down; its frequency is 40 × 9.765625 = 390.625 Hz.
                string[] peakRow = lines[3 + 40].Split(',');
                Assert.Equal(40 * FftSession.BinHz, double.Parse(peakRow[0]), 6);
                // Compared as text because the file holds the value's ToString form.
                Assert.Equal(mean[40].ToString(), peakRow[1]);
            }
            // exporting again would find these files and ask before deleting them
            var listed = (System.Collections.Generic.List<string>)Call(export, "GetFileNameList", folder, "rec");
            // GetFileNameList returns full paths, hence Path.Combine.
            Assert.All(names, name => Assert.Contains(Path.Combine(folder, name), listed));
        }

        // The PSD chart's Save As CSV, once its dialog has returned the path, writes GetDataStrList's rows
        // joined by commas: for the shown trace and channel, the frequency, mean, peak and one column per window.
        [Fact]
        public void SaveAsCsvOfThePsdChartWritesTheShownTracesMeanPeakAndWindows()
        {
            _form = Start();
            Open();
            _form.SettingsForm.TraceNumber = 2;
            _form.SettingsForm.SetChannel(10);
            STFTData data = FftSession.Execute(FftSession.Params());
            // Trace 2 and channel 10 are 1-based here; GetPSDData below takes them 0-based as 1
            // and 9.
            new ChartMaker().DrawPSDCharts(2, 10, _form);
            PSDChartForm chart = _form.PSDChartForm;

            // Cells are joined by commas as the Save As CSV handler writes them, without a file or
            // dialog.
            string[] lines = chart.GetDataStrList().Select(line => string.Join(",", line)).ToArray();

            var windows = data.GetPSDData(1, 9);
            Assert.Equal(4, windows.Count);
            Assert.Equal(3 + 513, lines.Length);
            Assert.Equal("Frequency,Power Spectrum Density,,,,,", lines[0]);
            Assert.Equal("(Hz),(uV^2/Hz),,,,,", lines[1]);
            Assert.Equal(",mean,peak,1,2,3,4", lines[2]);
            double[] mean = new double[513];
            for (int bin = 0; bin < 513; bin++)
            {
                string[] row = lines[3 + bin].Split(',');
                // Bin k sits at k × 10000 / 1024 Hz, so bin 512 is 5000 Hz.
                Assert.Equal(bin * FftSession.BinHz, double.Parse(row[0]), 6);
                Assert.Equal(chart.MeanPSDData[bin].ToString(), row[1]);
                Assert.Equal(chart.PeakPSDData[bin].ToString(), row[2]);
                // Cells after the peak are the four windows' values for this bin, in window order.
                Assert.Equal(windows.Select(window => window[bin].ToString()), row.Skip(3));
                mean[bin] = double.Parse(row[1]);
            }
            // Channel 10's sine on bin 40 has amplitude 1.0 mV on trace 2, against a 0.1 mV hum at
            // 50 Hz, so the mean spectrum peaks there.
            Assert.Equal(40, FftSession.ArgMax(mean));
        }

        // In "All (in each)" and "All (in one)" each trace's spectrogram goes to its own image, which
        // exporting again finds; the spectrogram on show (what a drag to zoom redraws) stays the one of the shown trace.
        [Theory]
        [InlineData(ExportTraceMode.AllInEach)]
        [InlineData(ExportTraceMode.AllInOne)]
        public void BatchExportSavesEachTracesSpectrogramAndKeepsTheShownOne(ExportTraceMode mode)
        {
            _form = Start();
            Open();
            _form.SettingsForm.SetChannel(10);
            FftSession.Execute(FftSession.Params());
            new ChartMaker().DrawPSDCharts(1, 10, _form);
            // Taken before the export so the check further down can tell whether exporting
            // replaced it.
            SpectrogramData shown = DataManager.Instance.SpectrogramData;
            string folder = Path.Combine(_session.Dir, "export");
            Directory.CreateDirectory(folder);
            BatchExportManager export = DataManager.Instance.BatchExportManager;
            export.ExportTraceMode = mode;
            export.ImageFormat = "png";
            export.IsSpectrogramSaved = true;
            export.SaveResults(_form, folder, "rec");

            // In both modes each trace gets its own numbered image.
            string[] names = { "rec_001_Spectrogram.png", "rec_002_Spectrogram.png" };
            Assert.Equal(names, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            foreach (string name in names)
            {
                // Image.FromFile holds the file open until disposed, which would stop Dispose from
                // deleting the folder.
                using (Image image = Image.FromFile(Path.Combine(folder, name)))
                {
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, image.RawFormat);
                }
            }
            // Same instance: drawing the other traces for export did not replace the shown
            // spectrogram.
            Assert.Same(shown, DataManager.Instance.SpectrogramData);
            var listed = (System.Collections.Generic.List<string>)Call(export, "GetFileNameList", folder, "rec");
            Assert.All(names, name => Assert.Contains(Path.Combine(folder, name), listed));
        }

        // Preferences OK stores the three tabs; Set Default refills the boxes only; the tab asked for is shown.
        [Fact]
        public void PreferencesOkStoresEachTabAndSetDefaultOnlyRefillsTheBoxes()
        {
            // No owner form; 2 is the tab to open on.
            using (var dialog = new ChartPropertiesDialog(null, 2))
            {
                Assert.Equal(2, dialog.SelectedTabIndex);
                Field<RadioButton>(dialog, "_lineCheckBox").Checked = true;
                Field<ComboBox>(dialog, "_lineColorBox").Text = "Red";
                Field<ComboBox>(dialog, "_lineWidthBox").Text = "3";
                Field<TextBox>(dialog, "_maxPSDBox").Text = "250";
                Field<RadioButton>(dialog, "_grayscaleRadioButton").Checked = true;
                Field<RadioButton>(dialog, "_allInOneBtn").Checked = true;
                Field<RadioButton>(dialog, "_pngBtn").Checked = true;
                Field<CheckBox>(dialog, "_psdCheckBox").Checked = true;
                // The OK handler is called directly; the dialog is never shown.
                Call(dialog, "_okButton_Click", dialog, EventArgs.Empty);

                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // At least one of the spectrogram values set above, the PSD maximum or the
                // greyscale choice, counts as a core change.
                Assert.True(dialog.IsSpectrogramCoreChanged);
            }
            BatchExportManager export = DataManager.Instance.BatchExportManager;
            // Color.Red and a colour built from ARGB values are not Equal even when they look the
            // same, so ARGB values are compared.
            Assert.Equal(Color.Red.ToArgb(), DataManager.Instance.ChartDisplayParams.LineColor.ToArgb());
            Assert.Equal(3, DataManager.Instance.ChartDisplayParams.LineWidth);
            Assert.Equal(250, DataManager.Instance.SpectrogramDisplayParams.MaxPowerThreshold);
            Assert.False(DataManager.Instance.SpectrogramDisplayParams.IsColorScale);
            Assert.Equal(ExportTraceMode.AllInOne, export.ExportTraceMode);
            Assert.Equal("png", export.ImageFormat);
            Assert.True(export.IsPSDSaved);

            using (var dialog = new ChartPropertiesDialog(null, 0))
            {
                // A new dialog reads back what OK stored.
                Assert.True(Field<RadioButton>(dialog, "_lineCheckBox").Checked);
                Assert.Equal("Red", Field<ComboBox>(dialog, "_lineColorBox").Text);
                // Set Default refills the boxes across all tabs; the DataManager is not written
                // until OK.
                Call(dialog, "_setDefaultButton_Click", dialog, EventArgs.Empty);

                Assert.True(Field<RadioButton>(dialog, "_columnCheckBox").Checked);
                Assert.Equal("Green", Field<ComboBox>(dialog, "_columnColorBox").Text);
                Assert.True(Field<RadioButton>(dialog, "_singleBtn").Checked);
                Assert.True(Field<RadioButton>(dialog, "_emfBtn").Checked);
                Assert.Equal("", Field<TextBox>(dialog, "_maxPSDBox").Text);
            } // Cancel
            // Disposing without OK leaves the DataManager as OK had left it: the same export
            // manager, red line and AllInOne mode.
            Assert.Same(export, DataManager.Instance.BatchExportManager);
            Assert.Equal(Color.Red.ToArgb(), DataManager.Instance.ChartDisplayParams.LineColor.ToArgb());
            Assert.Equal(ExportTraceMode.AllInOne, export.ExportTraceMode);
        }

        // Closing writes FFTAnalysis.xml; the next start restores the Settings boxes, chart preferences and export mode.
        [Fact]
        public void ClosingWritesTheSettingsAndTheNextStartRestoresThem()
        {
            _form = Start();
            SettingsForm settings = _form.SettingsForm;
            Field<RadioButton>(settings, "_hammingButton").Checked = true;
            Field<RadioButton>(settings, "_peakButton").Checked = true;
            Field<RadioButton>(settings, "_logButton").Checked = true;
            Field<ComboBox>(settings, "_stepFrequencyComboBox").SelectedIndex = 6;
            Field<ComboBox>(settings, "_humNoiseComboBox").SelectedIndex = 2;
            Field<TextBox>(settings, "_windowOverlapBox").Text = "25";
            settings.MinTraceTimeBox.Text = "10";
            settings.MaxTraceTimeBox.Text = "300";
            settings.MaxBandWidthBox.Text = "2000";
            DataManager.Instance.ChartDisplayParams.LineColor = Color.Red;
            DataManager.Instance.ChartDisplayParams.XMax = 1000; // each chart keeps its own axis range
            DataManager.Instance.SpectrogramDisplayParams.XMax = 250;
            DataManager.Instance.SpectrogramDisplayParams.IsColorScale = false;
            DataManager.Instance.BatchExportManager.ExportTraceMode = ExportTraceMode.AllInEach;
            // The closing handler is called directly with a user close; it writes FFTAnalysis.xml.
            Call(_form, "MainForm_FormClosing", _form, new FormClosingEventArgs(CloseReason.UserClosing, false));
            _form.Dispose();
            // The export mode is saved under its field name.
            Assert.Contains("<m_exportTraceMode>AllInEach</m_exportTraceMode>", System.IO.File.ReadAllText(_settingsFile));

            // Clears the singleton so that the values checked below can only come from the file.
            FftSession.ResetDataManager();
            _form = Start();
            settings = _form.SettingsForm;
            Assert.True(Field<RadioButton>(settings, "_hammingButton").Checked);
            // Restoring Hamming leaves its radio group with Hann off.
            Assert.False(Field<RadioButton>(settings, "_hannButton").Checked);
            Assert.True(Field<RadioButton>(settings, "_peakButton").Checked);
            Assert.True(Field<RadioButton>(settings, "_logButton").Checked);
            Assert.Equal(6, Field<ComboBox>(settings, "_stepFrequencyComboBox").SelectedIndex);
            Assert.Equal(2, Field<ComboBox>(settings, "_humNoiseComboBox").SelectedIndex);
            Assert.Equal("25", Field<TextBox>(settings, "_windowOverlapBox").Text);
            Assert.Equal("10", settings.MinTraceTimeBox.Text);
            Assert.Equal("300", settings.MaxTraceTimeBox.Text);
            Assert.Equal("2000", settings.MaxBandWidthBox.Text);
            Assert.Equal(Color.Red.ToArgb(), DataManager.Instance.ChartDisplayParams.LineColor.ToArgb());
            Assert.Equal(1000, DataManager.Instance.ChartDisplayParams.XMax);
            Assert.Equal(250, DataManager.Instance.SpectrogramDisplayParams.XMax);
            Assert.False(DataManager.Instance.SpectrogramDisplayParams.IsColorScale);
            Assert.Equal(ExportTraceMode.AllInEach, DataManager.Instance.BatchExportManager.ExportTraceMode);
        }
    }
}
