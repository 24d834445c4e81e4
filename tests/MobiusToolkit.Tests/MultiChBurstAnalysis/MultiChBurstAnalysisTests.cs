/*
 * Tests MultiChBurstAnalysis on spike-event CSVs written here, with traces built from per-bin
 * spike counts. Data runs from WriteCsv through InputData into the DataManager singleton, then
 * FiringRateCalculator turns spikes into the ASDR per bin, BurstDetector finds bursts on it, and
 * SummaryData, BatchExportManager and BurstEventExtractor turn bursts into tables and files.
 * Helpers reset the singleton's fields and replay what the main window's handlers do after their
 * dialogs, calling private methods by reflection with inner exceptions unwrapped. Tests that start
 * MainForm show it and leave it open; each test instance writes into its own temporary folder.
 */
namespace MobiusToolkit.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using MultiChBurstAnalysis;
    using Xunit;

    // One class: the program keeps its state in the DataManager singleton, so these tests run one after another.
    public class MultiChBurstAnalysisTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance; Dispose deletes it with everything the test wrote.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "mcba-tests-" + Guid.NewGuid().ToString("N"));

        public MultiChBurstAnalysisTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        #region helpers

        // A spike-event CSV as InputData reads it: 3 "key,value" lines (the third one the trace duration),
        // a blank line, a column header, then [0] channel, [3] session ms, [4] trace ms, [6] trace number.
        private string WriteCsv(string name, double traceMs, IEnumerable<(int trace, double start, int ch, double t)> spikes, params string[] extraLines)
        {
            // The CSV holds three key/value lines, with the trace duration third, then a blank
            // line and a header.
            var sb = new StringBuilder();
            sb.AppendLine("Experiment,generated");
            sb.AppendLine("Sampling Rate (Hz),20000");
            sb.AppendLine("Trace Duration (ms)," + traceMs.ToString(CultureInfo.InvariantCulture));
            sb.AppendLine();
            sb.AppendLine("Channel,Session,Trace,Within Session (ms),Within Trace (ms),Ticks,Trace #");
            // Rows go out by trace, then by trace time; OrderBy is stable, so spikes at the same
            // time keep their order.
            foreach (var s in spikes.OrderBy(s => s.trace).ThenBy(s => s.t))
            {
                // Each row holds channel, session 1, trace, session time (trace start + trace
                // time), trace time, ticks 0 and trace number; times use a point as decimal mark
                // whatever the culture.
                sb.AppendLine(string.Join(",", s.ch, 1, s.trace, (s.start + s.t).ToString(CultureInfo.InvariantCulture),
                    s.t.ToString(CultureInfo.InvariantCulture), 0, s.trace));
            }
            // Extra lines go in unchanged after the spikes, for rows with missing or too few
            // fields.
            foreach (string line in extraLines)
            {
                sb.AppendLine(line);
            }
            string path = Path.Combine(m_dir, name);
            File.WriteAllText(path, sb.ToString());
            return path;
        }

        // counts[k] spikes in bin k (binMs wide), spread over channels 1, 2, ... inside the bin.
        private static IEnumerable<(int, double, int, double)> Bins(int trace, double start, int binMs, params int[] counts)
        {
            // Spike j of n in bin k falls at k × binMs + binMs × (j + 1) / (n + 1), never on a bin
            // edge; three spikes in bin 1 of 100 ms land at 125, 150 and 175 ms.
            for (int k = 0; k < counts.Length; k++)
            {
                for (int j = 0; j < counts[k]; j++)
                {
                    // Channels cycle from 1 to 56, so a bin of 20 spikes uses channels 1 to 20
                    // once each.
                    yield return (trace, start, j % 56 + 1, k * binMs + binMs * (j + 1.0) / (counts[k] + 1));
                }
            }
        }

        // 30 bins of 100 ms: background 1 spike/bin, a burst at bins 10-12 (20 spikes each) with shoulders of 8
        // at bins 9 and 13, and a burst at bins 20-21 (15 spikes each).
        private static int[] BurstProfile()
        {
            // At 100 ms per bin, one spike is 10 spikes/s, 8 is 80, 15 is 150 and 20 is 200; the
            // profile holds 129 spikes.
            int[] counts = Enumerable.Repeat(1, 30).ToArray();
            counts[9] = counts[13] = 8;
            counts[10] = counts[11] = counts[12] = 20;
            counts[20] = counts[21] = 15;
            return counts;
        }

        // Trace 1 and 3 hold the burst profile, trace 2 has no spikes.
        private string WriteThreeTraces()
        {
            // Trace 1 starts at 1000 ms and trace 3 at 20000 ms on the session clock; both are
            // 3000 ms long, 30 bins of 100 ms.
            return WriteCsv("rec.csv", 3000, Bins(1, 1000, 100, BurstProfile()).Concat(Bins(3, 20000, 100, BurstProfile())));
        }

        /// <summary>
        /// Rethrows the inner exception so that Assert.Throws sees the type the called method
        /// threw.
        /// </summary>
        private static object Call(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Keeps the singleton instance but clears its data and gives it new chart, extraction and
        /// export objects; the first chart parameter set is the one the tests use for the raster
        /// plot.
        /// </summary>
        private static void ResetDataManager()
        {
            DataManager dm = DataManager.Instance;
            dm.InputData = null;
            dm.FiringRateData = null;
            dm.BurstData = null;
            dm.SummaryData = null;
            dm.ChartDisplayParamsList = new[] { new ChartDisplayParams(0), new ChartDisplayParams(1) };
            dm.BurstEventExtractor = new BurstEventExtractor();
            dm.BatchExportManager = new BatchExportManager();
        }

        // Loads the file and computes the ASDR of every trace (what opening and detection do).
        // Opening checks the trace duration against the bin width: a remainder shows a message box.
        private static InputData Load(string path, int binWidth, int numBinsForSmoothing, bool traceDurationCheck = true)
        {
            // Cleared first, so nothing from an earlier load reaches this one.
            ResetDataManager();
            var inputData = new InputData();
            inputData.LoadSpikeEventData(path);
            DataManager.Instance.InputData = inputData;
            for (int traceNum = 1; traceNum <= inputData.DataParameters.NumTraces; traceNum++)
            {
                // The duration check, which can show a message box, runs only for trace 1, so at
                // most once per load.
                FiringRateCalculator.GetFiringRate(traceNum, binWidth, traceDurationCheck && traceNum == 1, numBinsForSmoothing);
            }
            return inputData;
        }

        // The program's start: MainForm_Load reads the settings and opens the settings form. (Never closed here:
        // closing saves the settings and starts the launcher.)
        private static MainForm StartMainForm()
        {
            ResetDataManager();
            var mainForm = new MainForm();
            // Show raises Load, which runs MainForm_Load.
            mainForm.Show();
            return mainForm;
        }

        // File > Open File after the dialog: the steps of openFileMenu_Click up to the chart.
        private static void OpenFile(MainForm mainForm, string path)
        {
            var inputData = new InputData();
            inputData.LoadSpikeEventData(path);
            Call(mainForm, "InitializeDataManager");
            // InitializeAnalysis writes the trace to show back into its second argument;
            // reflection copies it into args[1], which the next steps read.
            object[] args = { inputData, 0 };
            Call(mainForm, "InitializeAnalysis", args);
            DataManager.Instance.InputData = inputData;
            // The ASDR is computed for the chosen trace only, with the settings form's bin width
            // and smoothing.
            FiringRateCalculator.GetFiringRate((int)args[1], mainForm.SettingsForm.BinWidth, true, mainForm.SettingsForm.NumBinsForSmoothing);
            Call(mainForm, "SetParams", path, (int)args[1]);
        }

        // Detect Bursts: the settings form's detection loop over all traces, then the result tables.
        private static bool DetectBursts(MainForm mainForm)
        {
            SettingsForm settings = mainForm.SettingsForm;
            // With Normal detection the high threshold is passed twice, so the low one plays no
            // part.
            bool done = (bool)Call(settings, "DetectBurst", DataManager.Instance.InputData.DataParameters.NumTraces,
                settings.BinWidth, settings.NumBinsForSmoothing, settings.HighThreshold,
                settings.DetectionMethod == DetectionMethod.Normal ? settings.HighThreshold : settings.LowThreshold,
                new Progress<int>(), new CancellationTokenSource());
            // Fills the summary and individual result tables from the detection just run.
            Call(settings, "ShowResultsInTables");
            return done;
        }

        private static string[][] ReadCsv(string path)
        {
            // A plain split by commas; the files read here hold no quoted cells.
            return File.ReadAllLines(path).Select(line => line.Split(',')).ToArray();
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        // 003's ChartMaker is internal: the handlers create one and call one of its drawing methods.
        private static void ChartMaker(string method, params object[] args)
        {
            // The type is looked up by name in MainForm's assembly; each call makes a new instance
            // and calls a public method on it.
            Type type = typeof(MainForm).Assembly.GetType("MultiChBurstAnalysis.ChartMaker");
            try
            {
                type.GetMethod(method).Invoke(Activator.CreateInstance(type), args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        // Edit > Preferences: OK on the dialog, then the rest of MainForm.SetPreferences (the next drawing of the chart).
        private static void PreferencesOk(MainForm mainForm, ChartPropertiesDialog dialog)
        {
            // The OK handler is called directly; the dialog is never shown.
            Call(dialog, "_okButton_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Call(mainForm, "UpdateXAxisParams");
            SettingsForm s = mainForm.SettingsForm;
            // A dialog that asks for a full raster redraw gets it; otherwise only the existing
            // chart is modified.
            if (dialog.IsRasterPlotRedrawn)
            {
                ChartMaker("DrawRasterPlotAndFiringRateChart", mainForm.RasterAndFiringRateForm, s.TraceNumber, s.BinWidth, s.DetectionMethod, s.HighThreshold, s.LowThreshold);
            }
            else
            {
                ChartMaker("ModifyRasterPlotAndFiringRateChart", mainForm.RasterAndFiringRateForm, s.TraceNumber);
            }
        }

        #endregion

        #region Open File (InputData)

        [Fact]
        public void OpenFileSortsSpikesByTraceAndChannelAndFindsTraceStarts()
        {
            // Each entry is (trace, trace start in session ms, channel, trace time in ms).
            var spikes = new List<(int, double, int, double)>
            {
                (1, 5000, 3, 250), (1, 5000, 3, 100), (1, 5000, 64, 900), (3, 60000, 5, 10)
            };
            InputData inputData = Load(WriteCsv("open.csv", 1000, spikes), 100, 0);
            InputDataParameter p = inputData.DataParameters;

            Assert.Equal(1000, p.TraceDuration);
            Assert.Equal(3, p.NumTraces);
            // Trace 2 holds no spike, so it is not analysed.
            Assert.Equal(new[] { true, false, true }, p.AnalyzedTraces);      // trace 2 holds no spike
            // Trace 2 has no spike to take a start from, so it gets 0.
            Assert.Equal(new[] { 5000.0, 0, 60000 }, p.TraceStartTimeList);  // session time - trace time
            // Only channels that hold spikes, in ascending order.
            Assert.Equal(new[] { 3, 5, 64 }, p.RasterChannelList);
            // Indexed by trace, then channel, both 0-based: trace 1, channel 3.
            Assert.Equal(new[] { 100.0, 250 }, inputData[0][2].EventTimeByTrace);
            Assert.Equal(new[] { 5100.0, 5250 }, inputData[0][2].EventTimeBySession);
            // Trace 3, channel 5.
            Assert.Equal(1, inputData[2][4].NumberOfEvents);
            Assert.Equal("1000", inputData.DataHeaderInfo["Trace Duration (ms)"]);
        }

        [Fact]
        public void OpenFileSkipsRowsWithAnEmptyFieldAndRefusesTooLongTraces()
        {
            // The three extra rows each leave one field empty (channel, session time, trace
            // number) and are skipped, so only channels 1 and 2 appear.
            InputData inputData = Load(WriteCsv("gaps.csv", 1000, Bins(1, 0, 100, 2), ",1,1,10,10,0,1", "7,1,1,,20,0,1", "8,1,1,30,30,0,"), 100, 0);
            Assert.Equal(new[] { 1, 2 }, inputData.DataParameters.RasterChannelList);

            // A duration 1 ms above 1.08E+7 ms.
            string tooLong = WriteCsv("long.csv", 1.08E+7 + 1, Bins(1, 0, 100, 1));
            var ex = Assert.Throws<MCBAException>(() => new InputData().LoadSpikeEventData(tooLong));
            Assert.Contains("exceeds the limit", ex.Message);
            // A row with only four fields throws rather than being skipped.
            Assert.Throws<MCBAException>(() => new InputData().LoadSpikeEventData(WriteCsv("short.csv", 1000, Bins(1, 0, 100, 1), "9,1,1,5")));
        }

        #endregion

        #region ASDR and moving average

        [Fact]
        public void AsdrIsSpikesPerSecondPerBinAndSmoothedByAMovingAverage()
        {
            // Counts per 100 ms bin of 0, 3, 0, 6, 0, 9, 0, 3, 0, 3 spikes, in a trace starting at
            // 2000 ms.
            Load(WriteCsv("asdr.csv", 1000, Bins(1, 2000, 100, 0, 3, 0, 6, 0, 9, 0, 3, 0, 3)), 100, 0);
            // One bin of smoothing averages each bin with one neighbour on either side, three bins
            // in all.
            Assert.True(FiringRateCalculator.GetFiringRate(1, 100, false, 1));

            FiringRateData data = DataManager.Instance.FiringRateData;
            Assert.Equal(new double[] { 0, 30, 0, 60, 0, 90, 0, 30, 0, 30 }, data.TotalChFiringRateList[0]);
            // First bin centre 2000 + 50 = 2050 ms, last one 2000 + 950 = 2950 ms.
            Assert.Equal(2050, data.ElapsedTimeList[0][0]);   // bin centres on the session clock
            Assert.Equal(2950, data.ElapsedTimeList[0][9]);
            double[] smoothed = data.SmoothedTotalChFiringRateList[0];
            // The first and last bins lack a neighbour on one side, so they have no average.
            Assert.True(double.IsNaN(smoothed[0]) && double.IsNaN(smoothed[9]));
            // Bin 1 gives (0 + 30 + 0) / 3 = 10 and bin 4 gives (60 + 0 + 90) / 3 = 50; rounding
            // drops floating-point noise.
            Assert.Equal(new double[] { 10, 30, 20, 50, 30, 40, 10, 20 }, smoothed.Skip(1).Take(8).Select(v => Math.Round(v, 9)));
            Assert.Equal(1, data.NumBinsForSmoothing);
            // 24 spikes in the 1 s trace, the mean of the ten raw bins (240 / 10), not of the
            // smoothed ones.
            Assert.Equal(24, data.MeanTotalChFiringRate, 9);
        }

        [Fact]
        public void AsdrSmoothingWiderThanTheTraceIsDroppedAndSpikesAfterTheLastWholeBinAreLeftOut()
        {
            // 1050 ms is not a whole number of 100 ms bins, so the duration check, which would
            // show a message box, is off.
            Load(WriteCsv("wide.csv", 1050, Bins(1, 0, 100, 1, 1, 1), "1,1,1,1020,1020,0,1"), 100, 0, false);

            // Five bins either side need 11 bins and the trace has only 10, so the call returns
            // false and no smoothing is applied.
            Assert.False(FiringRateCalculator.GetFiringRate(1, 100, false, 5));
            FiringRateData data = DataManager.Instance.FiringRateData;
            Assert.Equal(10, data.TotalChFiringRateList[0].Length);
            // Three spikes of 10 spikes/s each; the spike at 1020 ms lies in the 50 ms after the
            // last whole bin and is not counted.
            Assert.Equal(30, data.TotalChFiringRateList[0].Sum());
            // Without smoothing the smoothed list is the raw array itself.
            Assert.Same(data.TotalChFiringRateList[0], data.SmoothedTotalChFiringRateList[0]);
            Assert.Equal(0, data.NumBinsForSmoothing);

            // Both ask for more neighbours than the array holds: 4 either side of 5 values, 3
            // either side of 2.
            Assert.Throws<MCBAException>(() => MovingAverageFilter.ApplyMovingAverageFilter(new double[5], 4));
            Assert.Throws<MCBAException>(() => MovingAverageFilter.ApplyMovingAverageFilter(new double[2], 3));
        }

        #endregion

        #region Burst detection

        [Fact]
        public void DetectBurstsNormalEndsBelowTheThresholdAndSchmittBelowTheLowOne()
        {
            Load(WriteCsv("bursts.csv", 3000, Bins(1, 1000, 100, BurstProfile())), 100, 0);

            // Normal detection with a threshold of 100 spikes/s.
            BurstDetector.GetBurstData(1, DetectionMethod.Normal, 100, 100);
            List<BurstEventData> normal = DataManager.Instance.BurstData.TraceBurstDataList[0].BurstEventDataList;
            // Bursts start at bins 10 and 20 of a trace starting at 1000 ms: 2000 and 3000 ms on
            // the session clock.
            Assert.Equal(new double[] { 2000, 3000 }, normal.Select(b => b.EventStartTime));
            // Bins 10 to 12 and 20 to 21 are at 200 and 150 spikes/s; the 80 spikes/s shoulders
            // stay below 100 and are not part of the first burst.
            Assert.Equal(new double[] { 300, 200 }, normal.Select(b => b.EventDuration));
            Assert.Equal(new double[] { 200, 150 }, normal.Select(b => b.EventPeakRate));
            Assert.Equal(new[] { 60, 30 }, normal.Select(b => b.EventSpikes));
            // The first burst of a trace has no interval.
            Assert.True(double.IsNaN(normal[0].InterBurstInterval));
            // 3000 − 2000: measured from burst start to burst start.
            Assert.Equal(1000, normal[1].InterBurstInterval);
            Assert.Equal(3, normal[0].NumBurstSpikesByChannel[19]);           // channel 20 fires once per burst bin
            Assert.Equal(60, normal[0].NumBurstSpikesByChannel.Sum());

            // High threshold 100, low 50.
            BurstDetector.GetBurstData(1, DetectionMethod.SchmittTrigger, 100, 50);
            List<BurstEventData> schmitt = DataManager.Instance.BurstData.TraceBurstDataList[0].BurstEventDataList;
            Assert.Equal(DetectionMethod.SchmittTrigger, DataManager.Instance.BurstData.DetectionMethod);
            Assert.Equal(new double[] { 2000, 3000 }, schmitt.Select(b => b.EventStartTime));   // starts above the high one
            Assert.Equal(new double[] { 400, 200 }, schmitt.Select(b => b.EventDuration));      // ends below the low one
            // 60 burst spikes plus the 8 of the shoulder at bin 13, which at 80 spikes/s is above
            // the low threshold.
            Assert.Equal(68, schmitt[0].EventSpikes);
        }

        [Fact]
        public void DetectBurstsIgnoresABurstAtTheTraceStartOrOneThatDoesNotEnd()
        {
            // Counts per 100 ms bin in a trace starting at 0; 20 spikes is 200 spikes/s against
            // the threshold of 100.
            int[] counts = Enumerable.Repeat(1, 30).ToArray();
            counts[0] = counts[1] = 20;                  // already bursting at the first bin
            counts[15] = counts[16] = 20;                // a whole burst
            counts[28] = counts[29] = 20;                // still bursting at the end
            Load(WriteCsv("edges.csv", 3000, Bins(1, 0, 100, counts)), 100, 0);

            BurstDetector.GetBurstData(1, DetectionMethod.Normal, 100, 100);
            // Only the burst at bins 15 and 16 both starts and ends inside the trace.
            Assert.Equal(new double[] { 1500 }, DataManager.Instance.BurstData.TraceBurstDataList[0].BurstEventDataList.Select(b => b.EventStartTime));

            // smoothed over 3 bins the first analysed bin is bin 1, where the smoothed ASDR is still above the threshold
            FiringRateCalculator.GetFiringRate(1, 100, false, 1);
            BurstDetector.GetBurstData(1, DetectionMethod.Normal, 100, 100);
            Assert.Equal(new double[] { 1500 }, DataManager.Instance.BurstData.TraceBurstDataList[0].BurstEventDataList.Select(b => b.EventStartTime));
        }

        #endregion

        #region Settings form

        [Fact]
        public void SettingsFormKeepsValuesInRangeAndSetsTheThresholdFromTheMedianOfTheShownTrace()
        {
            MainForm mainForm = StartMainForm();
            // With the default 1000 ms bin each 3000 ms trace has 3 bins.
            OpenFile(mainForm, WriteThreeTraces());        // default bin of 1000 ms: 3 bins per trace
            SettingsForm settings = mainForm.SettingsForm;
            settings.CheckAndFormatSmoothingBins(5);
            // Five is cut to 1, at most half the shown trace's 3 bins.
            Assert.Equal(1, settings.NumBinsForSmoothing);   // at most half the bins of the shown trace
            settings.CheckAndFormatWindowSize(0);
            // Bin widths out of range are pulled back into it: 0 becomes 1 and 5000 becomes 1000.
            Assert.Equal(1, settings.BinWidth);
            settings.CheckAndFormatWindowSize(5000);
            Assert.Equal(1000, settings.BinWidth);

            // Recomputes trace 1 with 100 ms bins and no smoothing, so the median below is taken
            // over 30 bins.
            FiringRateCalculator.GetFiringRate(1, 100, false, 0);
            settings.DetectionMethod = DetectionMethod.SchmittTrigger;
            // 23 of the 30 bins hold one spike, 10 spikes/s, so that is the median; the default
            // multiple is 500 %.
            Call(settings, "_medianThresholdApplyButton_Click", null, EventArgs.Empty);   // median 10 spikes/s, 500 %
            // 10 / 0.6745 × 5 ≈ 74.1 spikes/s.
            Assert.Equal(10 / 0.6745 * 500 * 0.01, settings.HighThreshold);
            // Under the Schmitt trigger the low threshold comes out as half the high one.
            Assert.Equal(settings.HighThreshold * 0.5, settings.LowThreshold);
            settings.CheckAndFormatLowThreshold(5000);
            // A low threshold of 5000 is lowered to the high one.
            Assert.Equal(settings.HighThreshold, settings.LowThreshold);              // low never above high
        }

        [Fact]
        public void MedianThresholdApplyAfterACancelledDetectionTakesTheMedianOfTheShownTrace()
        {
            MainForm mainForm = StartMainForm();
            OpenFile(mainForm, WriteThreeTraces());
            SettingsForm settings = mainForm.SettingsForm;
            settings.CheckAndFormatWindowSize(100);
            // The shown trace is 3, which has the same burst profile as trace 1.
            settings.TraceNumber = 3;
            DataManager.Instance.FiringRateData = null;     // what Cancel on the detection's progress form leaves

            // With the ASDR data gone, the handler still finds the median for the shown trace.
            Call(settings, "_medianThresholdApplyButton_Click", null, EventArgs.Empty);
            Assert.Equal(10 / 0.6745 * 500 * 0.01, settings.HighThreshold);        // median 10 spikes/s of trace 3
        }

        #endregion

        #region Summary statistics

        [Fact]
        public void SummaryGivesTotalsPerTraceAndMeanSdSemMedianOfEachBurstValue()
        {
            Load(WriteThreeTraces(), 100, 0);
            for (int traceNum = 1; traceNum <= 3; traceNum++)
            {
                // Trace 2 has no spikes and gives no burst.
                BurstDetector.GetBurstData(traceNum, DetectionMethod.Normal, 100, 100);
            }
            // The summary is written into an existing table of five columns.
            var table = new DataTable();
            for (int i = 0; i < 5; i++)
            {
                table.Columns.Add();
            }
            new SummaryData().CreateSummaryResultsTable(table, new[] { 1, 2, 3 }, false);
            string[] Row(int index) => table.Rows[index].ItemArray.Select(o => o.ToString()).ToArray();

            // 29 rows: a first section of five (header, total, traces 1 to 3), then four sections
            // of six.
            Assert.Equal(5 + 4 * 6, table.Rows.Count);
            Assert.Equal("trace #", Row(0)[0]);
            // 129 spikes in 3 s make 43 spikes/s.
            double asdr = BurstProfile().Sum() / 3.0;     // spikes per second over the 3 s trace
            // 40 matches 4 bursts in 6 s of analysed traces counted per minute, and 180 = (60 +
            // 30) burst spikes in each of traces 1 and 3.
            Assert.Equal(new[] { "total", asdr.ToString(), "4", "40", "180" }, Row(1));  // 4 bursts in 2 x 3 s
            Assert.Equal(new[] { "1", asdr.ToString(), "2", "40", "90" }, Row(2));
            Assert.Equal(new[] { "2", "", "", "", "" }, Row(3));                        // trace without spikes
            Assert.Equal("duration (ms)", Row(17)[0]);
            // Mean 250 and deviations of ±50; the sample SD divides by 3, so √(4 × 2500 / 3) ≈
            // 57.7, and the SEM divides it by √4 = 2.
            double sd = Math.Sqrt(2 * 50.0 * 50.0 * 2 / 3);                             // durations 300, 200, 300, 200
            Assert.Equal(new[] { "total", "250", sd.ToString(), (sd / 2).ToString(), "250" }, Row(19));
            Assert.Equal(new[] { "interburst interval (ms)", "", "", "", "" }, Row(5));
            // Only the second burst of traces 1 and 3 has an interval, 1000 ms each, so SD and SEM
            // are 0.
            Assert.Equal(new[] { "total", "1000", "0", "0", "1000" }, Row(7));       // the first burst of a trace has none
        }

        [Fact]
        public void DetectBurstsFillsBothResultTablesAndRefillsThemOnTheNextRun()
        {
            MainForm mainForm = StartMainForm();
            OpenFile(mainForm, WriteThreeTraces());
            mainForm.SettingsForm.CheckAndFormatWindowSize(100);
            mainForm.SettingsForm.CheckAndFormatThreshold(100);

            Assert.True(DetectBursts(mainForm));
            DataTable shown = mainForm.SummaryResultsTable._summaryResultsTable;
            // The same 29 rows as SummaryData makes.
            Assert.Equal(29, shown.Rows.Count);
            // The shown table rounds to two decimals; the stored one keeps the value's plain text.
            Assert.Equal("40.00", shown.Rows[1][3]);                                  // rounded for display
            Assert.Equal("40", DataManager.Instance.SummaryData.SummaryResultsTable.Rows[1][3]);
            Assert.Equal(2 + 2 + 1 + 2, mainForm.IndividualResultsTable._individualResultsDGV.Rows.Count);   // 2 headers, bursts, 1 gap

            // A second run refills the tables rather than adding rows.
            Assert.True(DetectBursts(mainForm));
            Assert.Equal(29, mainForm.SummaryResultsTable._summaryResultsTable.Rows.Count);

            mainForm.SummaryResultsTable.Close();
            mainForm.IndividualResultsTable.Close();
            // Closing a result window clears MainForm's reference to it.
            Assert.Null(mainForm.SummaryResultsTable);
            Assert.Null(mainForm.IndividualResultsTable);

            var cancelled = new CancellationTokenSource();     // Cancel on the progress form
            cancelled.Cancel();
            // With a token cancelled before the loop starts, DetectBurst returns false.
            Assert.False((bool)Call(mainForm.SettingsForm, "DetectBurst", 3, 100, 0, 100.0, 100.0, new Progress<int>(), cancelled));
        }

        #endregion

        #region Batch export

        [Fact]
        public void BatchExportNamesAndShapesTheFilesOfEachTraceMode()
        {
            MainForm mainForm = StartMainForm();
            OpenFile(mainForm, WriteThreeTraces());
            mainForm.SettingsForm.CheckAndFormatWindowSize(100);
            mainForm.SettingsForm.CheckAndFormatThreshold(100);
            DetectBursts(mainForm);
            mainForm.RasterAndFiringRateForm = new RasterAndFiringRateForm();

            BatchExportManager bem = DataManager.Instance.BatchExportManager;
            Assert.True(bem.IsNoSelection);
            // All five CSV types; ticking any clears IsNoSelection.
            bem.IsASDRSaved = bem.IsBurstTraceSaved = bem.IsSummaryResultsSaved = bem.IsIndividualResultsSaved = bem.IsDetailsSaved = true;
            Assert.False(bem.IsNoSelection);
            // 300 ms either side of a burst start gives columns −300 to 300 in 100 ms steps.
            DataManager.Instance.BurstEventExtractor.HalfDuration = 300;
            string[] postfixes = { "Chart", "Burst", "Summary values", "Individual values", "Details" };

            foreach (ExportTraceMode mode in new[] { ExportTraceMode.Single, ExportTraceMode.AllInEach, ExportTraceMode.AllInOne })
            {
                string folder = Directory.CreateDirectory(Path.Combine(m_dir, mode.ToString())).FullName;
                bem.ExportTraceMode = mode;
                // Each mode writes into a fresh empty folder, so there is nothing to overwrite.
                Assert.True(bem.CheckIfFileExists(mainForm, folder, "rec"));
                bem.SaveResults(mainForm, folder, "rec");

                // AllInEach writes one file of each kind per trace, trace 2 included, numbered
                // with three digits; the other modes put the postfix straight after "rec".
                var names = mode == ExportTraceMode.AllInEach
                    ? new[] { 1, 2, 3 }.SelectMany(t => postfixes.Select(p => "rec_" + t.ToString("d3") + "_" + p + ".csv"))
                    : postfixes.Select(p => "rec" + p + ".csv");
                Assert.Equal(names.OrderBy(n => n), Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n));

                // In AllInEach the file of trace 3 is checked, otherwise the Single or combined
                // file.
                string prefix = mode == ExportTraceMode.AllInEach ? "rec_003_" : "rec";
                string[][] asdr = ReadCsv(Path.Combine(folder, prefix + "Chart.csv"));
                Assert.Equal(new[] { "time (ms)", "ASDR (spikes/s)" }, asdr[0]);
                // A header plus 30 bins; the combined file has three traces of 31 lines after the
                // header.
                Assert.Equal(mode == ExportTraceMode.AllInOne ? 1 + 3 * 31 : 31, asdr.Length);
                // Bin centre 50 ms after trace 3's 20000 ms start in its own file; the Single and
                // combined files begin with trace 1 at 1000 ms.
                Assert.Equal(mode == ExportTraceMode.AllInEach ? "20050" : "1050", asdr[1][0]);

                string[][] summary = ReadCsv(Path.Combine(folder, prefix + "Summary values.csv"));
                Assert.Equal(mode == ExportTraceMode.AllInOne ? 29 : 19, summary.Length);
                Assert.All(summary, row => Assert.Equal(5, row.Length));

                foreach (string file in Directory.GetFiles(folder, "*Individual values.csv"))
                {
                    // Seven fixed columns plus two for each of 64 channels.
                    Assert.All(ReadCsv(file), row => Assert.Equal(7 + 2 * 64, row.Length));
                }

                string[][] bursts = ReadCsv(Path.Combine(folder, prefix + "Burst.csv"));
                Assert.Equal(new[] { "trace #", "burst #", "-300", "-200", "-100", "0", "100", "200", "300" }, bursts[0]);
                // The first burst starts at bin 10, so −300 to 300 ms cover bins 7 to 13: 10, 10,
                // 80, 200, 200, 200 and 80 spikes/s.
                Assert.Equal(new[] { mode == ExportTraceMode.AllInEach ? "3" : "1", "1", "10", "10", "80", "200", "200", "200", "80" }, bursts[1]);

                string[][] details = ReadCsv(Path.Combine(folder, prefix + "Details.csv"));
                Assert.Equal(new[] { "trace #", "burst #", "ch", "time (ms)" }, details[0]);
                // Each trace with bursts gives 90 burst spikes, 60 + 30; the combined file has one
                // extra line between traces 1 and 3.
                Assert.Equal(mode == ExportTraceMode.AllInOne ? 1 + 90 + 1 + 90 : 1 + 90, details.Length);
            }
        }

        #endregion

        #region Chart context menu and Edit > Preferences

        [Fact]
        public void SaveChartAsCsvWritesTheSmoothedAsdrOfTheShownTrace()
        {
            MainForm mainForm = StartMainForm();
            OpenFile(mainForm, WriteThreeTraces());
            mainForm.SettingsForm.CheckAndFormatSmoothingBins(1);
            mainForm.SettingsForm.CheckAndFormatWindowSize(100);
            mainForm.SettingsForm.TraceNumber = 3;          // the trace box: computes the ASDR of trace 3 and draws it

            // saveChartAsCSVMenu_Click after its check and the dialog
            int traceNum = mainForm.SettingsForm.TraceNumber;
            Assert.True(DataManager.Instance.InputData.DataParameters.AnalyzedTraces[traceNum - 1]);
            string path = Path.Combine(m_dir, "chart.csv");
            // Writes the file directly, without the dialog.
            mainForm.RasterAndFiringRateForm.saveASDRAsCSV(path, traceNum);

            string[][] rows = ReadCsv(path);
            Assert.Equal(new[] { "time (ms)", "ASDR (spikes/s)" }, rows[0]);
            Assert.Equal(1 + 30, rows.Length);
            // Trace 3 starts at 20000 ms; the first bin centre is 20050 ms.
            Assert.Equal(new[] { "20050", "" }, rows[1]);              // trace 3 starts at 20 s; no average at the edge bins
            Assert.Equal(new[] { "21050", "160" }, rows[11]);          // (80 + 200 + 200) / 3, not the raw 200
            Assert.Equal(new[] { "22950", "" }, rows[30]);
            double[] smoothed = DataManager.Instance.FiringRateData.SmoothedTotalChFiringRateList[2];
            // Bins without an average are written as empty cells, the rest as the value's ToString
            // form.
            Assert.Equal(smoothed.Select(v => double.IsNaN(v) ? "" : v.ToString()), rows.Skip(1).Select(row => row[1]));
        }

        [Fact]
        public void SaveBurstAsCsvWritesTheAsdrAroundEachBurstStartOfTheShownTrace()
        {
            MainForm mainForm = StartMainForm();
            OpenFile(mainForm, WriteThreeTraces());
            mainForm.SettingsForm.CheckAndFormatWindowSize(100);
            mainForm.SettingsForm.CheckAndFormatThreshold(100);
            DetectBursts(mainForm);
            mainForm.SettingsForm.TraceNumber = 3;

            // saveBurstAsCSVMenu_Click after its check and the dialog (by default 1000 ms either side of the burst start)
            Assert.NotNull(DataManager.Instance.BurstData);
            string path = Path.Combine(m_dir, "burst.csv");
            // The burst starts of trace 3 with the default half duration of 1000 ms, so 21 columns
            // from −1000 to 1000.
            DataManager.Instance.BurstEventExtractor.SaveBurstEventsAsCSV(path, new[] { mainForm.SettingsForm.TraceNumber }, mainForm.SettingsForm.BinWidth);

            string[][] rows = ReadCsv(path);
            string[] asdr = BurstProfile().Select(n => (n * 10).ToString()).ToArray();     // spikes/s of each 100 ms bin
            Assert.Equal(new[] { "trace #", "burst #" }.Concat(Enumerable.Range(-10, 21).Select(k => (k * 100).ToString())), rows[0]);
            Assert.Equal(new[] { "3", "1" }.Concat(asdr.Take(21)), rows[1]);                          // burst at 1000 ms: bins 0-20
            Assert.Equal(new[] { "3", "2" }.Concat(asdr.Skip(10)).Concat(new[] { "" }), rows[2]);     // at 2000 ms: bin 30 is past the end
            Assert.Equal(Enumerable.Repeat("", 2 + 21), rows[3]);                                      // a blank row closes the trace
            // A header, two bursts and the closing blank row.
            Assert.Equal(4, rows.Length);
        }

        [Fact]
        public void PreferencesOkWritesTheAsdrAndRasterSettingsThatTheNextDrawingUses()
        {
            MainForm mainForm = StartMainForm();
            OpenFile(mainForm, WriteThreeTraces());
            mainForm.SettingsForm.CheckAndFormatWindowSize(100);
            mainForm.SettingsForm.TraceNumber = 3;
            Chart chart = mainForm.RasterAndFiringRateForm._rasterAndFiringRateChart;

            var dialog = new ChartPropertiesDialog(mainForm, 0);
            Field<RadioButton>(dialog, "_grayscaleRadioButton").Checked = true;
            var levelBox = Field<TextBox>(dialog, "_rasterLevelMaxBox");
            levelBox.Text = "50";
            // The level maximum takes effect through its Enter handler, called here as a Return
            // key press.
            Call(dialog, "_rasterLevelMaxBox_PreviewKeyDown", levelBox, new PreviewKeyDownEventArgs(Keys.Return));
            Field<ComboBox>(dialog, "_bgColorBox").SelectedItem = "Yellow";
            Field<RadioButton>(dialog, "_lineCheckBox").Checked = true;
            Field<ComboBox>(dialog, "_lineColorBox2").SelectedItem = "Red";
            Field<ComboBox>(dialog, "_lineWidthBox2").SelectedItem = "3";
            Field<CheckBox>(dialog, "_yAxisAutoCheckBox2").Checked = false;
            Field<TextBox>(dialog, "_yAxisMinBox2").Text = "0";
            Field<TextBox>(dialog, "_yAxisMaxBox2").Text = "500";
            // Stores the settings and draws the chart again as MainForm.SetPreferences would.
            PreferencesOk(mainForm, dialog);

            Series asdr = chart.Series["firingRateChart"];
            Assert.Equal(SeriesChartType.Line, asdr.ChartType);
            Assert.Equal(Color.Red.ToArgb(), asdr.Color.ToArgb());
            Assert.Equal(3, asdr.BorderWidth);
            Assert.Equal(0, chart.ChartAreas["firingRateChart"].AxisY.Minimum);
            Assert.Equal(500, chart.ChartAreas["firingRateChart"].AxisY.Maximum);
            Assert.Equal(Color.Yellow.ToArgb(), chart.ChartAreas["rasterPlot"].BackColor.ToArgb());
            // grey levels 0-4 up to 50 spikes/s: channel 1 fires once in every bin, 10 spikes/s is level 1, 200 is above the top
            Assert.Equal(Color.FromArgb(150, 150, 150).ToArgb(), chart.Series["1"].Points[0].Color.ToArgb());
            Assert.Equal(Color.Black.ToArgb(), chart.Series["1"].Points[10].Color.ToArgb());
            // The raster's scale label shows the new maximum.
            Assert.Equal("50", mainForm.RasterAndFiringRateForm._levelMaxLabel.Text);

            dialog = new ChartPropertiesDialog(mainForm, 0);
            // The misspelt field name is as declared in the dialog.
            Field<CheckBox>(dialog, "_rasterCahnnelCheckBox").Checked = true;     // data channels only: the raster is drawn anew
            PreferencesOk(mainForm, dialog);
            Assert.True(dialog.IsRasterPlotRedrawn);
            Assert.Equal(20 + 1, chart.ChartAreas["rasterPlot"].AxisY.Maximum);    // channels 1-20 hold spikes (all: 64 + 1)
            // The line style set earlier survives the full redraw.
            Assert.Equal(SeriesChartType.Line, chart.Series["firingRateChart"].ChartType);

            dialog = new ChartPropertiesDialog(mainForm, 0);
            Field<CheckBox>(dialog, "_yAxisAutoCheckBox").Checked = false;
            Field<TextBox>(dialog, "_yAxisMinBox").Text = "5";                 // one data channel, in data channels only
            Field<TextBox>(dialog, "_yAxisMaxBox").Text = "5";
            // The Tick only runs while a message loop pumps, as under a modal message box; it
            // closes every modal form after 1 s so a refusal cannot block the run.
            using (var closeRefusal = new System.Windows.Forms.Timer { Interval = 1000, Enabled = true })   // a refusal's message box fails the test
            {
                closeRefusal.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
                PreferencesOk(mainForm, dialog);
            }
            // A range from 5 to 5 is shown as the row of channel 5, from 4.5 to 5.5.
            Assert.Equal(4.5, chart.ChartAreas["rasterPlot"].AxisY.Minimum);    // the row of channel 5, the 5th data channel
            Assert.Equal(5.5, chart.ChartAreas["rasterPlot"].AxisY.Maximum);
        }

        [Fact]
        public void PreferencesSetDefaultThenCancelKeepsTheRasterYRangeAndThenOkKeepsTheExtractionMode()
        {
            MainForm mainForm = StartMainForm();
            OpenFile(mainForm, WriteThreeTraces());
            ChartDisplayParams raster = DataManager.Instance.ChartDisplayParamsList[0];
            // Auto scale is on before the dialog opens.
            raster.YAutoScale = true;

            var dialog = new ChartPropertiesDialog(mainForm, 0);
            Call(dialog, "_setDefaultButton_Click", null, EventArgs.Empty);
            // Set Default without OK leaves the raster settings as they were.
            dialog.Dispose();                                                  // Cancel
            Assert.True(raster.YAutoScale);
            Assert.True(double.IsNaN(raster.YMax));

            dialog = new ChartPropertiesDialog(mainForm, 0);
            Call(dialog, "_setDefaultButton_Click", null, EventArgs.Empty);
            Field<ComboBox>(dialog, "_centerModeBox").SelectedIndex = (int)BurstEventExtractionMode.PeakTime;
            // OK after Set Default stores the defaults together with the mode chosen after them.
            Call(dialog, "_okButton_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(BurstEventExtractionMode.PeakTime, DataManager.Instance.BurstEventExtractor.BurstEventExtractionMode);
            Assert.False(raster.YAutoScale);
            // The default raster range is fixed, up to 64 channels + 1.
            Assert.Equal(64 + 1, raster.YMax);
        }

        [Fact]
        public void PreferencesOkTakesATypedExportRangeAsEnterWould()
        {
            MainForm mainForm = StartMainForm();
            OpenFile(mainForm, WriteThreeTraces());
            mainForm.SettingsForm.CheckAndFormatWindowSize(100);

            var dialog = new ChartPropertiesDialog(mainForm, 0);
            // Typed without pressing Enter.
            Field<TextBox>(dialog, "_exportRangeBox").Text = "1550";           // typed, then OK without Enter
            Call(dialog, "_okButton_Click", null, EventArgs.Empty);
            Assert.Equal(1500, DataManager.Instance.BurstEventExtractor.HalfDuration);   // whole bins, at most half the 3 s trace
        }

        [Fact]
        public void SaveBurstAsCsvPutsABurstNearTheTraceStartInTheBinsOfTheHeaderTimes()
        {
            MainForm mainForm = StartMainForm();
            OpenFile(mainForm, WriteThreeTraces());
            mainForm.SettingsForm.CheckAndFormatWindowSize(100);
            mainForm.SettingsForm.CheckAndFormatThreshold(100);
            DetectBursts(mainForm);
            // 1050 ms is not a whole number of 100 ms bins.
            DataManager.Instance.BurstEventExtractor.HalfDuration = 1050;     // set at a bin of 50 ms

            string path = Path.Combine(m_dir, "burst.csv");
            DataManager.Instance.BurstEventExtractor.SaveBurstEventsAsCSV(path, new[] { 3 }, 100);

            string[][] rows = ReadCsv(path);
            string[] asdr = BurstProfile().Select(n => (n * 10).ToString()).ToArray();
            // The header starts at the half duration as set, −1050 ms.
            Assert.Equal("-1050", rows[0][2]);
            Assert.Equal(new[] { "3", "1", "" }.Concat(asdr.Take(21)), rows[1]);         // burst at 1000 ms: -50 ms lies before bin 0
            // The second burst starts at 2000 ms in the trace; −1050 lands at 950 ms, bin 9, so
            // bins 9 to 29 follow, and 3050 ms is past the end and left empty.
            Assert.Equal(new[] { "3", "2" }.Concat(asdr.Skip(9).Take(21)).Concat(new[] { "" }), rows[2]);
        }

        [Fact]
        public void OpenAndSaveChartAsCsvReadAndWritePointDecimalsInACommaDecimalCulture()
        {
            MainForm mainForm = StartMainForm();
            string path = Path.Combine(m_dir, "chart.csv");
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // German formatting uses a comma as decimal mark, the same character that
                // separates the CSV's cells.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                OpenFile(mainForm, WriteThreeTraces());                        // spike times such as 1011.111
                mainForm.SettingsForm.CheckAndFormatSmoothingBins(1);
                mainForm.SettingsForm.CheckAndFormatWindowSize(100);
                mainForm.SettingsForm.TraceNumber = 3;
                mainForm.RasterAndFiringRateForm.saveASDRAsCSV(path, 3);
            }
            finally
            {
                // Restored in finally so the culture change cannot reach later tests.
                Thread.CurrentThread.CurrentCulture = culture;
            }

            string[][] rows = ReadCsv(path);
            // Two cells per row: no value was written with a decimal comma.
            Assert.All(rows, row => Assert.Equal(2, row.Length));
            // Bin 8 of trace 3 has its centre at 20850 ms; the average of bins 7 to 9 is (10 + 10
            // + 80) / 3, written with a point.
            Assert.Equal(new[] { "20850", (100 / 3.0).ToString(CultureInfo.InvariantCulture) }, rows[9]);   // (10 + 10 + 80) / 3
        }

        [Fact]
        public void ChartTimesAreTheTimeAloneWhateverTheDayTheyAreMadeOn()
        {
            Type converter = typeof(MainForm).Assembly.GetType("MultiChBurstAnalysis.DateTimeConverter");
            // 3723004 ms is 1 h 2 min 3.004 s.
            double oaDate = (double)converter.GetMethod("msecToOADate", new[] { typeof(double) }).Invoke(null, new object[] { 3723004.0 });
            Assert.Equal(3723004 / 86400000.0, oaDate, 12);                    // 1:02:03.004 as a share of a day, not today's date
            Assert.Equal(3723004, (double)converter.GetMethod("oaDateToMsec").Invoke(null, new object[] { oaDate }), 6);
        }

        #endregion

        #region Settings

        [Fact]
        public void SettingsAreSavedOnClosingAndReadBackOnTheNextStart()
        {
            // The file SaveAppSettings writes and the next start reads.
            string settingsPath = Path.Combine(Application.UserAppDataPath, "MultiChBurstAnalysis.xml");
            try
            {
                MainForm first = StartMainForm();
                SettingsForm settings = first.SettingsForm;
                settings.CheckAndFormatWindowSize(250);
                settings.CheckAndFormatSmoothingBins(3);
                settings.DetectionMethod = DetectionMethod.SchmittTrigger;
                settings.CheckAndFormatThreshold(800);
                settings.CheckAndFormatLowThreshold(300);
                settings.CheckAndFormatMedianMultiple(650);
                DataManager.Instance.ChartDisplayParamsList[0].RasterChannelDisplayMode = RasterChannelDisplayMode.DataChannelOnly;
                DataManager.Instance.BatchExportManager.ExportTraceMode = ExportTraceMode.AllInOne;
                DataManager.Instance.BatchExportManager.DetailPostfix = "_spikes";
                DataManager.Instance.BurstEventExtractor.BurstEventExtractionMode = BurstEventExtractionMode.PeakTime;
                // Called directly rather than by closing, which would also start the launcher.
                Call(first, "SaveAppSettings");   // what closing the main window does

                string xml = File.ReadAllText(settingsPath);
                Assert.Contains("<m_exportTraceMode>AllInOne</m_exportTraceMode>", xml);
                Assert.Contains("<RasterChannelDisplayMode>DataChannelOnly</RasterChannelDisplayMode>", xml);

                // StartMainForm resets the singleton first, so the values checked below come from
                // the saved file.
                MainForm second = StartMainForm();
                Assert.Equal(250, second.SettingsForm.BinWidth);
                Assert.Equal(3, second.SettingsForm.NumBinsForSmoothing);
                Assert.Equal(DetectionMethod.SchmittTrigger, second.SettingsForm.DetectionMethod);
                Assert.Equal(800, second.SettingsForm.HighThreshold);
                Assert.Equal(300, second.SettingsForm.LowThreshold);
                Assert.Equal(650, second.SettingsForm.MedianMultiple);
                Assert.Equal(RasterChannelDisplayMode.DataChannelOnly, DataManager.Instance.ChartDisplayParamsList[0].RasterChannelDisplayMode);
                Assert.Equal(ExportTraceMode.AllInOne, DataManager.Instance.BatchExportManager.ExportTraceMode);
                Assert.Equal("_spikes", DataManager.Instance.BatchExportManager.DetailPostfix);
                Assert.Equal(BurstEventExtractionMode.PeakTime, DataManager.Instance.BurstEventExtractor.BurstEventExtractionMode);
            }
            finally
            {
                // Deleted even when an assertion fails, so later starts get the default settings.
                File.Delete(settingsPath);
            }
        }

        #endregion
    }
}
