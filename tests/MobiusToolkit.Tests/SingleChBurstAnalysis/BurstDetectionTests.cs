/*
 * Checks spike reading and burst detection below the user interface. Each test writes a spike CSV
 * into its own temporary folder, and InputFile reads it into one TraceData per trace, each holding
 * 64 channels. SpikeData.GetBurstDataOfAllChannels then runs with one parameter set per channel
 * index, and the tests check the BurstData of each channel. The detection rules are tried one at a
 * time by changing one parameter of the defaults for channel index 0. Other tests pass the
 * detected traces to a MainForm's spike-event chart and to the Information results table.
 */
namespace MobiusToolkit.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms.DataVisualization.Charting;
    using Burst_Analysis;
    using Burst_Analysis.data;
    using Xunit;

    // 004: reading a spike CSV (InputFile), burst detection by the five per-channel rules
    // (SpikeData/BurstData), the spike-event chart and the Information table of every burst.
    public class BurstDetectionTests : IDisposable
    {
        /// <summary>
        /// A fresh folder per test instance; the GUID keeps separate instances' files apart.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "scba-detect-" + Guid.NewGuid().ToString("N"));

        public BurstDetectionTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        static BurstDetectionParameters[] Defaults()
        {
            // One entry per channel index, 64 in all, with the same rules in each; a test changes
            // a single entry to vary just that channel.
            return Enumerable.Range(0, 64).Select(_ => new BurstDetectionParameters
            {
                MaxIntervalToStartBurst = 300, MaxIntervalToEndBurst = 350, MinNumberOfSpikesInABurst = 3,
                MinDurationOfABurst = 50, MinIntervalBetweenBurst = 100
            }).ToArray();
        }

        List<TraceData> Read(double traceMs, params (int trace, int channel, double traceMs)[] spikes)
        {
            var list = new List<TraceData>();
            // Spike times are given in ms within their trace; as the first test shows, ReadCsv
            // turns them into session times by adding (trace - 1) times the trace duration.
            new InputFile(SpikeCsv.Write(Path.Combine(dir, "spikes.csv"), traceMs, spikes)).ReadCsv(ref list);
            return list;
        }

        static void Detect(List<TraceData> list, BurstDetectionParameters[] param)
        {
            // A fresh Progress and a token that is never cancelled fill the signature; the call
            // must return true.
            Assert.True(new SpikeData().GetBurstDataOfAllChannels(param, list, new Progress<int>(), new CancellationTokenSource()));
        }

        static (int trace, int channel, double traceMs)[] OnChannel(int trace, int channel, params double[] ms)
        {
            return ms.Select(t => (trace, channel, t)).ToArray();
        }

        /// <summary>
        /// With the defaults: 1000-1300 is a 4-spike burst of 300 ms; 3000-3100 is 3 spikes over
        /// 100 ms; 6000 stands alone, 2900 and 2000 ms from its neighbours, both above the 300 ms
        /// start limit; 8000-8600 is 4 spikes at 200 ms steps, 600 ms long.
        /// </summary>
        static readonly double[] ThreeBurstsAndALoneSpike = { 1000, 1100, 1200, 1300, 3000, 3050, 3100, 6000, 8000, 8200, 8400, 8600 };

        [Fact]
        public void InputFileFillsOneTracePerTraceNumberWithSessionTimesAndTraceWindow()
        {
            // Spikes on channels 1 and 64 of trace 1 and on channel 2 of trace 3, with none in
            // trace 2.
            var list = Read(10000, OnChannel(1, 1, 100, 250).Concat(OnChannel(1, 64, 40)).Concat(OnChannel(3, 2, 5000)).ToArray());

            // Trace 2 is present though it has no spikes: the list has an entry for each trace
            // number up to the highest one read.
            Assert.Equal(3, list.Count);
            Assert.Equal(new[] { 100.0, 250.0 }, list[0].ChannelData[0].SpikeData.Spikes);
            Assert.Equal(new[] { 40.0 }, list[0].ChannelData[63].SpikeData.Spikes);
            Assert.All(list[1].ChannelData, c => Assert.Empty(c.SpikeData.Spikes));
            // Trace 3's spike at 5000 becomes 2 * 10000 + 5000 = 25000, and its window runs from
            // 20000 to 30000.
            Assert.Equal(new[] { 25000.0 }, list[2].ChannelData[1].SpikeData.Spikes);
            Assert.Equal(20000.0, list[2].TraceStartTime);
            Assert.Equal(30000.0, list[2].TraceEndTime);
            Assert.Equal(10000.0, list[0].TraceEndTime);
        }

        [Fact]
        public void InputFileSortsTheSpikesOfAChannel()
        {
            string path = Path.Combine(dir, "unsorted.csv");
            // Five header lines come first, the third holding the trace duration; the three data
            // lines differ only in their time field and are given out of order.
            File.WriteAllText(path, "a,1\nb,2\nTrace Duration (ms),1000\nc,3\nd,4\n"
                + "5,1,1,700,700,0,1\n5,1,1,200,200,0,1\n5,1,1,450,450,0,1\n");
            var list = new List<TraceData>();
            new InputFile(path).ReadCsv(ref list);
            Assert.Equal(new[] { 200.0, 450.0, 700.0 }, list[0].ChannelData[4].SpikeData.Spikes);
        }

        /// <summary>
        /// The first file has a non-numeric field where a spike time is expected; the second has a
        /// trace duration above the limit. Either way ReadCsv throws a BAException with the message
        /// shown, and the list stays empty.
        /// </summary>
        [Theory]
        [InlineData("a,1\nb,2\nTrace Duration (ms),1000\nc,3\nd,4\nx,1,1,abc,5,0,1\n", "Can't read an input file bad.csv.")]
        [InlineData("a,1\nb,2\nTrace Duration (ms),20000000\nc,3\nd,4\n",
            "Data loading failed because the trace duration exceeds the limit of 10800000 msec.")]
        public void InputFileRefusesAFileItCannotRead(string content, string message)
        {
            string path = Path.Combine(dir, "bad.csv");
            File.WriteAllText(path, content);
            var list = new List<TraceData>();
            var ex = Assert.Throws<BAException>(() => new InputFile(path).ReadCsv(ref list));
            Assert.Equal(message, ex.Message);
            Assert.Empty(list);
        }

        [Fact]
        public void DetectionFindsTheThreeBurstsAroundALoneSpike()
        {
            var list = Read(10000, OnChannel(1, 1, ThreeBurstsAndALoneSpike));
            Detect(list, Defaults());

            BurstData burst = list[0].ChannelData[0].BurstData;
            Assert.Equal(new[] { 1000.0, 3000.0, 8000.0 }, burst.BurstStartTime);
            Assert.Equal(new[] { 4, 3, 4 }, burst.NumberOfSpikeInABurst);
            Assert.Equal(new[] { 300.0, 100.0, 600.0 }, burst.DurationOfABurst);
            // The spike-event chart data holds only the spikes inside bursts; 6000 is left out.
            Assert.Equal(new[] { 1000.0, 1100, 1200, 1300, 3000, 3050, 3100, 8000, 8200, 8400, 8600 },
                burst.ChartData.ChartOfSpikeEvent_X);
        }

        // Each rule on its own: spikes, the rule's parameter changed from the defaults, burst starts expected.
        public static IEnumerable<object[]> Rules()
        {
            // max interval to start: intervals of 400 start nothing; at 450 they do
            yield return new object[] { new double[] { 0, 400, 800, 1200 }, (Action<BurstDetectionParameters>)(p => { }), new double[0] };
            // The end limit is raised to 500 along with the start limit, keeping it above the
            // start limit as the defaults (300 and 350) do; the four spikes 400 ms apart then form
            // one burst at 0.
            yield return new object[] { new double[] { 0, 400, 800, 1200 },
                (Action<BurstDetectionParameters>)(p => { p.MaxIntervalToStartBurst = 450; p.MaxIntervalToEndBurst = 500; }), new double[] { 0 } };
            // max interval to end: an interval of 320 goes on with the burst, unless the end threshold is 310
            yield return new object[] { new double[] { 0, 100, 200, 520, 620, 720 }, (Action<BurstDetectionParameters>)(p => { }), new double[] { 0 } };
            // With an end limit of 310, the 320 ms gap from 200 to 520 ends the first burst, and
            // 520, 620, 720 form a second one of 3 spikes over 200 ms.
            yield return new object[] { new double[] { 0, 100, 200, 520, 620, 720 },
                (Action<BurstDetectionParameters>)(p => p.MaxIntervalToEndBurst = 310), new double[] { 0, 520 } };
            // min number of spikes
            yield return new object[] { new double[] { 0, 100, 200, 1000, 1100, 1200, 1300 },
                (Action<BurstDetectionParameters>)(p => p.MinNumberOfSpikesInABurst = 4), new double[] { 1000 } };
            // min duration
            yield return new object[] { new double[] { 0, 20, 40, 1000, 1030, 1060, 1090 },
                (Action<BurstDetectionParameters>)(p => { }), new double[] { 1000 } };
            // min interval between bursts: a burst starting too soon after the last kept one is dropped
            yield return new object[] { new double[] { 1000, 1100, 1200, 1600, 1700, 1800, 2500, 2600, 2700 },
                (Action<BurstDetectionParameters>)(p => p.MinIntervalBetweenBurst = 1000), new double[] { 1000, 2500 } };
        }

        [Theory]
        [MemberData(nameof(Rules))]
        public void EachDetectionRuleKeepsOnlyItsBursts(double[] spikes, Action<BurstDetectionParameters> change, double[] starts)
        {
            // Only channel index 0's entry changes, and the spikes go on channel 1, which is index
            // 0.
            var param = Defaults();
            change(param[0]);
            var list = Read(10000, OnChannel(1, 1, spikes));
            Detect(list, param);
            // Examples: 0, 20, 40 spans only 40 ms, under the default minimum of 50, so only 1000
            // starts a burst; with a minimum of 1000 between bursts, 1600 is just 600 after the
            // kept start 1000 and is dropped, while 2500 is 1500 after it and is kept.
            Assert.Equal(starts, list[0].ChannelData[0].BurstData.BurstStartTime);
        }

        [Fact]
        public void DetectionUsesTheParametersOfEachChannel()
        {
            var param = Defaults();
            // Index 1 is channel 2: requiring 5 spikes there drops all three bursts (4, 3 and 4
            // spikes) on that channel, while channel 1 keeps its 3.
            param[1].MinNumberOfSpikesInABurst = 5;
            var list = Read(10000, OnChannel(1, 1, ThreeBurstsAndALoneSpike).Concat(OnChannel(1, 2, ThreeBurstsAndALoneSpike)).ToArray());
            Detect(list, param);
            Assert.Equal(3, list[0].ChannelData[0].BurstData.BurstCount);
            Assert.Equal(0, list[0].ChannelData[1].BurstData.BurstCount);
        }

        [Fact]
        public void AChannelWithoutSpikesGetsNoChartDataOfThePreviousChannel()
        {
            var list = Read(10000, OnChannel(1, 1, ThreeBurstsAndALoneSpike));
            Detect(list, Defaults());

            // Channel index 1 has no spikes. It is processed after index 0, which has chart data,
            // and its own chart arrays must be null or empty, not index 0's.
            ChartItemData empty = list[0].ChannelData[1].BurstData.ChartData;
            Assert.Equal(0, list[0].ChannelData[1].BurstData.BurstCount);
            Assert.True(empty.ChartOfSpikeEvent_X == null || empty.ChartOfSpikeEvent_X.Length == 0);
            Assert.True(empty.ChartOfNumberOfSpikesInABurst_X == null || empty.ChartOfNumberOfSpikesInABurst_X.Length == 0);
            Assert.True(empty.ChartDurationOfABurst_X == null || empty.ChartDurationOfABurst_X.Length == 0);
            Assert.True(empty.ChartInterBurstInterval_X == null || empty.ChartInterBurstInterval_X.Length == 0);
        }

        [Fact]
        public void SpikeEventChartShowsTheChannelsBurstsAndAZoomedViewFollowsTheTrace()
        {
            using (var form = new MainForm())
            {
                // Trace 2 of channel 1 holds 500-800, one 4-spike burst, so channel 1 has bursts
                // in both traces.
                form.TraceDataList.AddRange(Read(10000, OnChannel(1, 1, ThreeBurstsAndALoneSpike).Concat(OnChannel(2, 1, 500, 600, 700, 800)).ToArray()));
                Detect(form.TraceDataList, Defaults());
                SpikeEventForm spikes = form.SpikeEventForm;
                Chart chart = spikes._spikeEventChart;
                AxisScaleView view = chart.ChartAreas[0].AxisX.ScaleView;
                var maker = new TimeDateLabelMaker();

                // Channel index 0 on trace 1, with the display settings of channel 0, chart 0,
                // trace slot 0.
                spikes.UpdateChart(0, form.ChartDisplayParams[0, 0, 0], 1);
                Assert.Equal(3, chart.Series.Count);                 // spikes, spikes within bursts, burst starts
                Assert.Equal(Color.Red, chart.Series[1].Color);
                // Each burst-start point sits at the OADate TimeDateLabelMaker gives for its start
                // in ms.
                Assert.Equal(new[] { 1000.0, 3000, 8000 }.Select(ms => maker.GetDateTime(ms).ToOADate()),
                    Enumerable.Range(0, chart.Series[2].Points.Count).Select(i => chart.Series[2].Points[i].XValue));

                spikes.UpdateChart(1, form.ChartDisplayParams[0, 0, 0], 1);   // a channel without spikes
                // A channel with no spikes clears the chart to no series at all.
                Assert.Equal(0, chart.Series.Count);

                spikes.UpdateChart(0, form.ChartDisplayParams[0, 0, 0], 1);
                // 10500 ms lies in trace 2, whose window runs from 10000 to 20000.
                spikes.UpdateTrace(1, maker.ChangeMsToOADate(10500));   // not zoomed: the whole trace stays in view
                Assert.False(view.IsZoomed);
                view.Zoom(maker.GetDateTime(2000).ToOADate(), maker.GetDateTime(4000).ToOADate());
                spikes.UpdateTrace(1, maker.ChangeMsToOADate(10500));   // as ParameterForm does on a trace change
                // Once zoomed to a 2000 ms window, moving to trace 2 puts the view's start at
                // 10500 ms and keeps the 2000 ms width.
                Assert.Equal(maker.GetDateTime(10500).ToOADate(), view.Position, 9);
                Assert.Equal(maker.ChangeMsToOADate(2000), view.Size, 9);
            }
        }

        [Fact]
        public void InformationHasAHeaderThenOneRowPerBurstSortedByTraceChannelAndStart()
        {
            // Bursts on channels 3, 5 and 2 across two traces, given out of order; the table must
            // sort them by trace, channel and start.
            var list = Read(10000, OnChannel(2, 3, ThreeBurstsAndALoneSpike).Concat(OnChannel(1, 5, 100, 200, 300))
                .Concat(OnChannel(1, 2, 7000, 7100, 7200)).ToArray());
            Detect(list, Defaults());

            var info = new Information(new InformationForm(false, null));
            info.SetResults(list);

            var rows = info.ResultsTable.Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray)).ToArray();
            // Interburst interval is blank for a channel's first burst and is start minus previous
            // start otherwise: 13000 - 11000 = 2000 and 18000 - 13000 = 5000. Trace 2's starts
            // include its 10000 ms offset.
            Assert.Equal(new[]
            {
                "trace #,channel,start time (ms),interburst interval (ms),spikes in a burst,duration (ms)",
                "1,2,7000,,3,200",
                "1,5,100,,3,200",
                "2,3,11000,,4,300",
                "2,3,13000,2000,3,100",
                "2,3,18000,5000,4,600"
            }, rows);
        }

        // The spike file and the Information table keep a point as decimal separator whatever the culture.
        [Fact]
        public void FractionalTimesAreReadAndShownWithAPointInACommaDecimalCulture()
        {
            var info = new Information(new InformationForm(false, null));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // de-DE writes a comma as its decimal separator, so reading or formatting that
                // followed the current culture would spoil 7000.5 and 7200.25.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var list = Read(10000, OnChannel(1, 2, 7000.5, 7100, 7200.25));
                Assert.Equal(new[] { 7000.5, 7100, 7200.25 }, list[0].ChannelData[1].SpikeData.Spikes);
                Detect(list, Defaults());
                info.SetResults(list);
            }
            finally
            {
                // Restored in finally, so a failure above cannot leave the German culture on this
                // thread for later tests.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // Row 0 is the header, and every cell is a string; the duration 7200.25 - 7000.5 =
            // 199.75 is shown with a point.
            Assert.Equal(new object[] { "1", "2", "7000.5", "", "3", "199.75" }, info.ResultsTable.Rows[1].ItemArray);
        }
    }
}
