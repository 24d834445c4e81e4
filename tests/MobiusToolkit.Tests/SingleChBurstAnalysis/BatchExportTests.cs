/*
 * Drives the burst analysis main form from end to end. Each test writes a spike CSV into its own
 * temporary folder and loads it into MainForm by replaying the Open File steps. It then runs
 * Execute, pumping the message loop until the Information result appears, and exports through the
 * settings form's export button, the BatchExportForm dialog or a chart's private CSV writer. The
 * exported file names and rows are checked against what the spike times yield. Private members are
 * reached by reflection. The shared xUnit collection keeps these tests from running in parallel
 * with the other tests of that collection.
 */
namespace MobiusToolkit.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using Burst_Analysis;
    using Xunit;

    // Batch export of 004 (SingleChBurstAnalysis): the settings form's Batch Export button in each trace
    // mode and the BatchExportForm dialog, after Execute on a generated spike file; a burst chart's Save As CSV.
    [Collection("SingleChBurstAnalysis")]
    public class BatchExportTests : IDisposable
    {
        // Ch1: trace 1 has bursts at 1000 (4 spikes, 300 ms), 3000 (3, 100 ms), 8000 (4, 600 ms) with the
        // default rules; trace 2 has bursts at 11000 (3 spikes, 200 ms) and 14000 (4, 300 ms).
        static readonly (int, int, double)[] Spikes = new[] { 1000.0, 1100, 1200, 1300, 3000, 3050, 3100, 6000, 8000, 8200, 8400, 8600 }
            .Select(ms => (1, 1, ms))
            .Concat(new[] { 1000.0, 1100, 1200, 4000, 4100, 4200, 4300 }.Select(ms => (2, 1, ms))).ToArray();

        /// <summary>
        /// Each test instance gets a fresh folder under the temp path; the GUID in N format (32 hex
        /// digits, no hyphens) keeps the folders of separate instances apart.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "scba_export_" + Guid.NewGuid().ToString("N"));
        readonly string _outDir;
        MainForm _form;

        public BatchExportTests()
        {
            // Exports go to a subfolder, so the spikes.csv written into _dir never shows up in
            // Files() and the expected name lists hold only exported files.
            _outDir = Path.Combine(_dir, "out");
            Directory.CreateDirectory(_outDir);
        }

        public void Dispose()
        {
            // _form stays null in the CSVSaver test, which never calls OpenAndExecute, hence the
            // null-conditional; the recursive delete then removes the spike file and every export.
            _form?.Dispose();
            Directory.Delete(_dir, true);
        }

        // File > Open File (its steps without the file dialog), then the Execute button.
        MainForm OpenAndExecute((int, int, double)[] spikes = null)
        {
            // Execute's result is not there when the call returns, as the polling loop below
            // shows; a WindowsFormsSynchronizationContext on the test thread lets work posted back
            // to it run when Application.DoEvents pumps messages.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            _form = new MainForm();
            // The trace duration of 10000 ms is why trace 2's spikes at 1000 and 4000 come out as
            // bursts at 11000 and 14000 in the exports.
            var input = new InputFile(SpikeCsv.Write(Path.Combine(_dir, "spikes.csv"), 10000, spikes ?? Spikes));
            // ReadCsv needs a ref argument, and a property cannot be passed by ref, so the list
            // goes through a local.
            var list = _form.TraceDataList;
            input.ReadCsv(ref list);
            // The reader is stored in the form's private _input field by reflection, one of the
            // Open File steps replayed here.
            typeof(MainForm).GetField("_input", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_form, input);
            _form.MaxTraceNumber = list.Count;
            _form.ParaForm.SetMinMaxTraceNumber(list.Count);
            _form.ParaForm.SetTraceNumber(1);
            _form.FileReaded = true;
            // Channel index 0 is Ch1 and the second argument is the trace, so Execute starts with
            // Ch1 on trace 1.
            _form.ParaForm.SelectedChannel(0, 1);
            _form.Execute();
            // Polls at most 600 times with 20 ms sleeps, about 12 seconds in all, and takes
            // Infomation becoming non-null as the end of Execute.
            for (int i = 0; i < 600 && _form.Infomation == null; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(_form.Infomation != null, "Execute did not finish");
            return _form;
        }

        static void Click(Control control)
        {
            // OnClick is protected, so it is invoked by reflection; this runs the control's Click
            // handlers on a form that is never shown.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Turns on all five images and all five CSV items, so the tests below can check the
        /// complete set of file names.
        /// </summary>
        static void SelectAll(BatchExportManager m, ExportTraceMode mode)
        {
            m.ExportTraceMode = mode;
            m.ImageFormat = "png";
            m.IsSpikesImageSaved = m.IsNumBurstsImageSaved = m.IsNumSpikesImageSaved = m.IsIBIImageSaved = m.IsDurationImageSaved = true;
            m.IsNumBurstsSaved = m.IsNumSpikesSaved = m.IsIBISaved = m.IsDurationSaved = m.IsInformationSaved = true;
        }

        void ExportWithButton(ExportTraceMode mode)
        {
            OpenAndExecute();
            SelectAll(_form.BatchExportManager, mode);
            // The folder is typed into the settings form's own box before the click, as a user
            // would do.
            _form.ParaForm._batchExportFolderPath.Text = _outDir;
            Click(_form.ParaForm._exportButton);
        }

        string[] Csv(string name) => File.ReadAllLines(Path.Combine(_outDir, name));

        /// <summary>
        /// Ordinal order is applied on both sides of each comparison, so neither directory
        /// enumeration order nor culture affects it.
        /// </summary>
        string[] Files() => Directory.GetFiles(_outDir).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal).ToArray();

        static readonly string[] Charts = { "Number of bursts in a trace", "Number of spikes in a burst", "Inter-burst interval", "Duration of a burst" };

        [Fact]
        public void SingleTraceExportsTheShownTraceWithTheValuesItsChartsShow()
        {
            // SingleTrace exports only the trace shown, trace 1: each name is the input stem
            // "spikes" followed directly by the item name, with no trace number.
            ExportWithButton(ExportTraceMode.SingleTrace);

            var expected = new[] { "spikesSpike events.png", "spikesAll.csv" }
                .Concat(Charts.SelectMany(c => new[] { "spikes" + c + ".png", "spikes" + c + ".csv" }));
            Assert.Equal(expected.OrderBy(f => f, StringComparer.Ordinal), Files());

            // Trace 1 has 3 bursts; the spike at 6000 is in none of them. The first two lines of
            // every chart CSV are a title and a column header.
            Assert.Equal(new[] { "Ch1 Chart of number of burst in a trace", "trace,Number of burst in a trace", "1,3" }, Csv("spikesNumber of bursts in a trace.csv"));
            Assert.Equal(new[] { "1000,4", "3000,3", "8000,4" }, Csv("spikesNumber of spikes in a burst.csv").Skip(2));
            Assert.Equal(new[] { "1000,300", "3000,100", "8000,600" }, Csv("spikesDuration of a burst.csv").Skip(2));
            // Values are 1000 divided by the interval in ms between burst starts: 1000/(3000-1000)
            // = 0.5 and 1000/(8000-3000) = 0.2; the first burst has no previous one and so has no
            // row.
            Assert.Equal(new[] { "3000,0.5", "8000,0.2" }, Csv("spikesInter-burst interval.csv").Skip(2));
            var info = Csv("spikesAll.csv");
            // A header plus one row per burst of trace 1, each beginning with trace 1 and channel
            // 1.
            Assert.Equal(4, info.Length);
            Assert.All(info.Skip(1), row => Assert.StartsWith("1,1,", row));
        }

        [Fact]
        public void AllInEachExportsOneFilePerTraceAndItem()
        {
            // AllInEach writes the same ten items once per trace, named "spikes_" plus the trace
            // number padded to three digits, e.g. spikes_002_All.csv.
            ExportWithButton(ExportTraceMode.AllInEach);

            var expected = new[] { 1, 2 }.SelectMany(t => new[] { "Spike events.png", "All.csv" }
                .Concat(Charts.SelectMany(c => new[] { c + ".png", c + ".csv" }))
                .Select(f => "spikes_" + t.ToString("d3") + "_" + f));
            Assert.Equal(expected.OrderBy(f => f, StringComparer.Ordinal), Files());

            // The last row of trace 2's count file holds trace 2 and its 2 bursts.
            Assert.Equal("2,2", Csv("spikes_002_Number of bursts in a trace.csv").Last());
            Assert.Equal(new[] { "11000,3", "14000,4" }, Csv("spikes_002_Number of spikes in a burst.csv").Skip(2));
            Assert.All(Csv("spikes_002_All.csv").Skip(1), row => Assert.StartsWith("2,1,", row));
        }

        [Fact]
        public void AllInOnePutsEveryTraceInOneCsvAndImagesPerTrace()
        {
            // AllInOne merges every trace into one CSV per item with no trace number, while images
            // are still written per trace.
            ExportWithButton(ExportTraceMode.AllInOne);

            var expected = new[] { "spikesAll.csv" }.Concat(Charts.Select(c => "spikes" + c + ".csv"))
                .Concat(new[] { 1, 2 }.SelectMany(t => new[] { "Spike events.png" }.Concat(Charts.Select(c => c + ".png"))
                    .Select(f => "spikes_" + t.ToString("d3") + "_" + f)));
            Assert.Equal(expected.OrderBy(f => f, StringComparer.Ordinal), Files());

            Assert.Equal(new[] { "1,3", "2,2" }, Csv("spikesNumber of bursts in a trace.csv").Skip(2));
            // A row holding a lone comma separates trace 1's bursts from trace 2's in the merged
            // file.
            Assert.Equal(new[] { "1000,300", "3000,100", "8000,600", ",", "11000,200", "14000,300" }, Csv("spikesDuration of a burst.csv").Skip(2));
            var info = Csv("spikesAll.csv");
            // In the merged Information CSV the separator row has five commas, one between each
            // pair of its six columns; every other row is reduced to its trace number.
            Assert.Equal(new[] { "1", "1", "1", ",,,,,", "2", "2" }, info.Skip(1).Select(r => r == ",,,,," ? r : r.Split(',')[0]));
        }

        // Ch1: bursts in traces 1 (3) and 3 (2), a lone spike in trace 2; ch2: a lone spike in each trace.
        [Fact]
        public void NumberOfBurstsCsvHoldsOnlyTheTracesWithBursts()
        {
            // Ch1 has bursts in traces 1 and 3 and a lone spike in trace 2; Ch2 has one spike in
            // each of traces 1 to 3, so all three traces exist but only two hold bursts.
            OpenAndExecute(new[] { 1000.0, 1100, 1200, 1300, 3000, 3050, 3100, 8000, 8200, 8400, 8600 }.Select(ms => (1, 1, ms))
                .Concat(new[] { 1000.0, 1100, 1200, 4000, 4100, 4200, 4300 }.Select(ms => (3, 1, ms)))
                .Concat(new[] { 1, 2, 3 }.Select(t => (t, 2, 5000.0))).Append((2, 1, 5000.0)).ToArray());
            _form.BatchExportManager.IsNumBurstsSaved = true;
            string[] Export(ExportTraceMode mode, int ch, int trace)
            {
                // One folder per mode, channel and trace, so each export's file is read on its own
                // and cannot be confused with an earlier one.
                string folder = Path.Combine(_dir, mode + "_" + ch + "_" + trace);
                Directory.CreateDirectory(folder);
                _form.BatchExportManager.ExportTraceMode = mode;
                _form.ParaForm.SetTraceNumber(trace);
                _form.ParaForm.SelectedChannel(ch, trace);   // as a click on the channel map does
                // The charts are redrawn for the new channel and trace before exporting, as a
                // click on the channel map would cause.
                _form.UpdateCharts();
                _form.ParaForm._batchExportFolderPath.Text = folder;
                Click(_form.ParaForm._exportButton);
                return File.ReadAllLines(Path.Combine(folder, "spikesNumber of bursts in a trace.csv")).Skip(2).ToArray();
            }

            // Both cases must leave only the two header lines, with no row claiming a count of
            // zero.
            Assert.Empty(Export(ExportTraceMode.SingleTrace, 0, 2));   // a trace without bursts (not "2,0")
            Assert.Empty(Export(ExportTraceMode.SingleTrace, 1, 1));   // a channel without bursts (not "0,0")
            var y = _form.NumberOfBurstsInATraceForm._chart.ChartAreas[0].AxisY;
            // After an export of an empty trace the chart's Y axis must still be automatic: a
            // fixed 0..0 range would make Minimum equal Maximum.
            Assert.True(y.Minimum < y.Maximum, "its chart's Y axis is fixed at " + y.Minimum + ".." + y.Maximum);   // left automatic, not 0..0
            // AllInOne over Ch1 lists traces 1 and 3 and leaves out trace 2, which has no burst.
            Assert.Equal(new[] { "1,3", "3,2" }, Export(ExportTraceMode.AllInOne, 0, 1));
            Assert.Empty(Export(ExportTraceMode.AllInOne, 1, 1));
        }

        // A burst chart's context menu > Save As CSV, past its file dialog (WriteCsv of the chosen path).
        [Fact]
        public void SaveAsCsvOfABurstChartWritesTheBurstsOfTheShownTrace()
        {
            OpenAndExecute();
            // The duration chart now shows trace 2; its bursts at 11000 and 14000 last 200 and 300
            // ms.
            _form.ParaForm.SetTraceNumber(2);
            string path = Path.Combine(_outDir, "duration.csv");
            typeof(ChartForm).GetMethod("WriteCsv", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_form.DurationOfABurstForm, new object[] { path });
            Assert.Equal(new[] { "Ch1 Chart of duration of a burst", "Time(ms),Duration of a burst", "11000,200", "14000,300" }, File.ReadAllLines(path));
        }

        // CSVSaver: x and y of every channel side by side, down to the longest list.
        [Fact]
        public void SaveAllChannelsWritesChannelsWhoseXAndYListsDifferInLength()
        {
            string path = Path.Combine(_outDir, "all.csv");
            // Channel 0 has two x values and one y, channel 1 has one x and two y; rows run to the
            // longest list, 2, and each missing value is left empty, giving 2,,,60.
            var x = new[] { new List<double> { 1, 2 }, new List<double> { 5 } };
            var y = new[] { new List<double> { 10 }, new List<double> { 50, 60 } };
            new CSVSaver().SaveAllChannels(path, x, y, "label", new ToolStripProgressBar());
            Assert.Equal(new[] { "label", "1,10,5,50", "2,,,60" }, File.ReadAllLines(path));
        }

        [Fact]
        public void DialogShowsTheSettingsOKStoresThemAndExportsCancelLeavesThem()
        {
            OpenAndExecute();
            BatchExportManager m = _form.BatchExportManager;
            // The manager is set up before the dialog is built, so the dialog's controls should
            // show these values when it opens.
            m.SaveFolderPath = _outDir;
            m.ExportTraceMode = ExportTraceMode.AllInEach;
            m.ImageFormat = "bmp";
            m.DurationPostfix = "dur";

            var dlg = new BatchExportForm(_form);
            dlg.Show();
            Control Find(string name) => dlg.Controls.Find(name, true).Single();
            Assert.Equal(_outDir, Find("textBoxFolderName").Text);
            Assert.True(((RadioButton)Find("RadioButton_ExportTraceMode_AllInEach")).Checked);
            Assert.Equal("bmp", ((ComboBox)Find("comboBoxImageFormat")).SelectedItem);
            Assert.Equal("dur", Find("numericTextBox_durationPostfix").Text);
            Assert.False(((CheckBox)Find("checkBoxDurationSaveAsCSV")).Checked);

            ((RadioButton)Find("RadioButton_ExportTraceMode_SingleTrace")).Checked = true;
            ((CheckBox)Find("checkBoxDurationSaveAsCSV")).Checked = true;
            // Cancel after changing the mode and the duration box leaves the manager's mode,
            // duration flag and folder as they were.
            Click(Find("buttonCancel"));
            Assert.Equal(ExportTraceMode.AllInEach, m.ExportTraceMode);
            Assert.False(m.IsDurationSaved);
            Assert.Equal(_outDir, m.SaveFolderPath);

            dlg = new BatchExportForm(_form);
            dlg.Show();
            ((RadioButton)Find("RadioButton_ExportTraceMode_SingleTrace")).Checked = true;
            ((CheckBox)Find("checkBoxDurationSaveAsCSV")).Checked = true;
            // OK stores the choices and exports at once; the name is "spikes" plus the postfix
            // "dur" in place of the item name.
            Click(Find("buttonOK"));
            Assert.Equal(ExportTraceMode.SingleTrace, m.ExportTraceMode);
            Assert.True(m.IsDurationSaved);
            Assert.Equal(new[] { "spikesdur.csv" }, Files());
        }
    }
}
