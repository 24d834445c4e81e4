namespace MobiusToolkit.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using FFTAnalysis;
    using FFTAnalysis.File;
    using FFTCore.FFT;
    using Xunit;

    // FFT Analysis (001): reading a .modat recording and Execute (STFTExecutor) with the settings the
    // Settings form makes, on a generated recording (FftSession: sines on bins 20 / 40, a 50 Hz hum).
    [Collection("FFTAnalysis")]
    public class AnalysisTests : IDisposable
    {
        /// <summary>
        /// Both test classes in the "FFTAnalysis" collection share DataManager.Instance. xUnit runs
        /// a collection's tests one at a time, so they do not overwrite each other's state.
        /// </summary>
        readonly FftSession _session = new FftSession();

        public void Dispose()
        {
            _session.Dispose();
            // The singleton outlives the session, so it is reset here so the next test does not
            // see this test's analysed traces.
            FftSession.ResetDataManager();
        }

        static T Field<T>(object owner, string name)
        {
            // Names must match the private fields exactly; an unknown name makes GetField return
            // null and the cast fails.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static object Call(object owner, string name, params object[] args)
        {
            try
            {
                return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrowing the inner exception lets Assert.Throws<FAException> see the real
                // exception type instead of TargetInvocationException.
                throw e.InnerException;
            }
        }

        // The Settings form with the whole trace (four 1024-point windows) and band; StoreFFTParams is what Execute runs with.
        static SettingsForm Settings()
        {
            var form = new SettingsForm(new AppSettings(2));
            Field<TextBox>(form, "_minTraceTimeBox").Text = "0";
            Field<TextBox>(form, "_maxTraceTimeBox").Text = "409.55";
            Field<TextBox>(form, "_minBandWidthBox").Text = "0";
            Field<TextBox>(form, "_maxBandWidthBox").Text = "5000";
            Field<ComboBox>(form, "_stepFrequencyComboBox").SelectedIndex = FftSession.StepIndex;
            return form;
        }

        static SettingsFormParams Store(SettingsForm form)
        {
            return (SettingsFormParams)Call(form, "StoreFFTParams");
        }

        static double[] FirstWindow(STFTData data, int channel)
        {
            return data.GetPSDData(0, channel)[0];
        }

        // Each trace and channel gets its own PSD (the data the PSD chart redraws), the sine in the peak bin.
        [Fact]
        public void ExecuteFindsEachChannelsSineInThePeakBinOfEachTrace()
        {
            _session.Open();
            STFTData data = FftSession.Execute(FftSession.Params());

            Assert.Equal(new[] { true, true }, DataManager.Instance.AnalyzedTraceList);
            foreach (int channel in FftSession.Channels)
            {
                int bin = FftSession.SineBin(channel);
                double[] trace1 = STFTExecutor.GetAveragedPSD(data.GetPSDData(0, channel));
                double[] trace2 = STFTExecutor.GetAveragedPSD(data.GetPSDData(1, channel));
                Assert.Equal(bin, FftSession.ArgMax(trace1));
                Assert.Equal(bin, FftSession.ArgMax(trace2));
                // Power goes with the square of the amplitude: 2 squared is 4.
                Assert.InRange(trace2[bin] / trace1[bin], 3.9, 4.1); // twice the amplitude on trace 2
                Assert.Equal(bin * FftSession.BinHz, data.Frequency[bin], 6);
            }
            // Four windows means four 1024-point windows with no overlap.
            Assert.Equal(4, data.GetPSDData(1, 9).Count);
            Assert.All(data.GetPSDData(0, 5), window => Assert.All(window, value => Assert.Equal(0.0, value))); // Ch.06 not recorded
            // window centres in ms from the recording start: trace 2 starts at 500 ms
            Assert.Equal(500 + 1023 * 0.1 / 2, data.GetTimeData(1)[0], 6);
            // With no overlap, one window step is 1024 points * 0.1 ms = 102.4 ms.
            Assert.Equal(102.4, data.GetTimeData(1)[1] - data.GetTimeData(1)[0], 6);
        }

        // The Hann button runs a Hann window (neighbour bins of an on-bin sine at 1/4 of its power), Hamming another one.
        [Fact]
        public void HannAndHammingButtonsRunTheirOwnWindows()
        {
            _session.Open();
            using (SettingsForm form = Settings())
            {
                Field<RadioButton>(form, "_hannButton").Checked = true;
                double[] hann = FirstWindow(FftSession.Execute(Store(form)), 0);
                Field<RadioButton>(form, "_hammingButton").Checked = true;
                double[] hamming = FirstWindow(FftSession.Execute(Store(form)), 0);

                // With the band starting at 0 Hz, array index equals bin number. For Hann, the
                // neighbour bin's power is (0.25 / 0.5)^2 = 0.25 of the peak.
                Assert.InRange(hann[21] / hann[20], 0.24, 0.26);
                Assert.InRange(hamming[21] / hamming[20], 0.17, 0.19); // (0.23 / 0.54)^2
            }
        }

        // Hum removal "50 Hz" / "60 Hz" replaces the 50 Hz (bin 5) or 60 Hz (bin 6) bin by the mean of its neighbours.
        [Fact]
        public void HumRemovalFlattensThe50Or60HzBin()
        {
            _session.Open();
            using (SettingsForm form = Settings())
            {
                ComboBox hum = Field<ComboBox>(form, "_humNoiseComboBox");
                hum.SelectedIndex = 0;
                double[] none = FirstWindow(FftSession.Execute(Store(form)), 0);
                hum.SelectedIndex = 1;
                double[] fifty = FirstWindow(FftSession.Execute(Store(form)), 0);
                hum.SelectedIndex = 2;
                double[] sixty = FirstWindow(FftSession.Execute(Store(form)), 0);

                // The hum is strong enough that bin 5 outweighs both neighbours together, so the
                // flattening below is measurable.
                Assert.True(none[5] > none[4] + none[6]);
                Assert.InRange(fifty[5] / ((fifty[4] + fifty[6]) / 2), 1 - 1e-12, 1 + 1e-12);
                // Exact equality: each mode changes only its own hum bin.
                Assert.Equal(none[6], fifty[6]);
                Assert.InRange(sixty[6] / ((sixty[5] + sixty[7]) / 2), 1 - 1e-12, 1 + 1e-12);
                Assert.Equal(none[5], sixty[5]);
            }
        }

        // A hum frequency that falls in a bin with no neighbour on both sides (here 50 Hz in bin 0 of 625 Hz
        // bins) leaves the spectrum as it is.
        [Fact]
        public void HumRemovalLeavesASpectrumWithoutAnInnerHumBinAsItIs()
        {
            _session.Open();
            SettingsFormParams settings = FftSession.Params();
            // Sixteen points at 0.1 ms give 10000 / 16 = 625 Hz bins, so 50 Hz rounds to bin 0.
            settings.NumPointsWindow = 16;
            double[] none = FirstWindow(FftSession.Execute(settings), 0);
            settings.HumNoiseRemovalMode = HumNoiseRemovalMode.FiftyHz;

            Assert.Equal(none, FirstWindow(FftSession.Execute(settings), 0));
        }

        // The Log button gives the PSD in dB/Hz, 10 log10 of the linear PSD.
        [Fact]
        public void LogScaleIsTenLog10OfTheLinearPsd()
        {
            _session.Open();
            using (SettingsForm form = Settings())
            {
                Field<RadioButton>(form, "_linearButton").Checked = true;
                double[] linear = FirstWindow(FftSession.Execute(Store(form)), 9);
                Field<RadioButton>(form, "_logButton").Checked = true;
                double[] log = FirstWindow(FftSession.Execute(Store(form)), 9);

                for (int i = 1; i < linear.Length; i++)
                {
                    Assert.Equal(10 * Math.Log10(linear[i]), log[i], 6);
                }
            }
        }

        // The band limits pick the frequency bins; the trace time range and the overlap pick the windows.
        [Fact]
        public void BandTimeRangeAndOverlapSelectBinsAndWindows()
        {
            _session.Open();
            SettingsFormParams settings = FftSession.Params();
            settings.MinBandFrequency = 100;
            settings.MaxBandFrequency = 500;
            settings.AnalysisStartTime = 100.05;
            settings.AnalysisEndTime = 304.8; // 2048 points from point 1000
            STFTData plain = FftSession.Execute(settings);
            // At 50 % overlap the step is 512 points. For 2048 points that gives (2048 - 1024) /
            // 512 + 1 = 3 windows, 51.2 ms apart.
            settings.WindowOverlap = 50;
            STFTData overlapped = FftSession.Execute(settings);

            List<double[]> windows = plain.GetPSDData(0, 0);
            Assert.Equal(2, windows.Count);
            Assert.Equal(51 - 10 + 1, windows[0].Length); // bins 10 (97.7 Hz) to 51 (498 Hz)
            // The array starts at bin 10, so the sine on bin 20 sits at index 10.
            Assert.Equal(20 - 10, FftSession.ArgMax(windows[0]));
            Assert.Equal(3, overlapped.GetPSDData(0, 0).Count);
            // 100.05 + 1023 * 0.1 / 2 = 151.2 ms.
            Assert.Equal(100.05 + 1023 * 0.1 / 2, overlapped.GetTimeData(0)[0], 6);
            Assert.Equal(51.2, overlapped.GetTimeData(0)[1] - overlapped.GetTimeData(0)[0], 6);
        }

        // The PSD chart shows the mean or the peak across windows.
        [Fact]
        public void MeanAndPeakPsdAcrossWindows()
        {
            var windows = new List<double[]> { new[] { 1.0, 4.0 }, new[] { 3.0, 2.0 }, new[] { 2.0, 0.0 } };

            // Column means are (1+3+2)/3 = 2 and (4+2+0)/3 = 2; column peaks are 3 and 4.
            Assert.Equal(new[] { 2.0, 2.0 }, STFTExecutor.GetAveragedPSD(windows));
            Assert.Equal(new[] { 3.0, 4.0 }, STFTExecutor.GetMaxPSDAcrossWindows(windows));
        }

        // Cancel on the progress form cancels the analysis, and Execute gets no result.
        [Fact]
        public void CancelOnTheProgressFormStopsTheAnalysis()
        {
            _session.Open();
            DataManager.Instance.AnalyzedTraceList = new[] { true, true }; // as left by an earlier Execute
            var cancellation = new CancellationTokenSource();
            using (var progress = new FFTProgressForm(4, cancellation))
            {
                // The private click handler is invoked directly, so no form needs to be shown.
                Call(progress, "CancelButton_Click", progress, EventArgs.Empty);
            }

            Assert.True(cancellation.IsCancellationRequested);
            // The token is already cancelled when Execute starts, so no result comes back.
            Assert.Null(FftSession.Execute(FftSession.Params(), cancellation));
        }

        // The STFT core ends on input too short for its sizes: a transform of no points takes one point, and data
        // shorter than one window (by less than a step) gives no window.
        [Fact]
        public void StftCoreEndsOnEmptyOrShortInput()
        {
            // Wait returns false after 5 s, so a hang fails this assert instead of stalling the
            // run.
            Assert.True(Task.Run(() => new Fft(0).DataCount).Wait(5000));

            var stft = new STFTManager(new FFTConfig { WindowSize = 16, StepSize = 16, UseHannWindow = true });
            // Twelve points are short of one 16-point window by 4, which is less than the 16-point
            // step.
            stft.DoSTFT(Enumerable.Range(0, 12).Select(i => i * 0.0001).ToArray(), new double[12]);
            Assert.Empty(stft.PowerSpectrumList);
        }

        // Execute refuses settings it cannot analyse, before anything runs.
        [Theory]
        [InlineData("300", "200", "0", "5000", 0, "Invalid trace time.")]
        [InlineData("0", "100", "0", "5000", 0, "The trace time setting must be longer than a single window time, 102.4 msec.")]
        [InlineData("0", "400", "500", "100", 0, "Invalid band width.")]
        [InlineData("0", "400", "0", "5000", 1, "The hum noise removal cannot be applied to this step frequency setting.")]
        public void ExecuteRejectsImproperSettings(string fromMs, string toMs, string fromHz, string toHz, int hum, string message)
        {
            _session.Open();
            using (SettingsForm form = Settings())
            {
                Field<TextBox>(form, "_minTraceTimeBox").Text = fromMs;
                Field<TextBox>(form, "_maxTraceTimeBox").Text = toMs;
                Field<TextBox>(form, "_minBandWidthBox").Text = fromHz;
                Field<TextBox>(form, "_maxBandWidthBox").Text = toHz;
                Field<ComboBox>(form, "_humNoiseComboBox").SelectedIndex = hum;
                if (hum != 0)
                {
                    // 156.3 Hz bins put 50 Hz in bin 0, with no neighbour below. The other cases
                    // fail earlier: 300 > 200 ms, 100 ms is under one 102.4 ms window, and 500 >
                    // 100 Hz.
                    Field<ComboBox>(form, "_stepFrequencyComboBox").SelectedIndex = 2; // 156.3 Hz
                }

                Assert.Equal(message, Assert.Throws<FAException>(() => Call(form, "CheckFFTParams")).Message);
            }
        }

        // The Reader that opening a file rests on: blocks of a trace are joined, a start point skips into later blocks, samples come in uV.
        [Fact]
        public void ReaderJoinsBlocksAndSkipsToTheStartPoint()
        {
            using (var session = new FftSession(blocksPerTrace: 3))
            using (var reader = new Reader(session.FilePath))
            {
                // This rebuilds the expected sample: the signal is rounded to whole LSB steps,
                // then converted from mV to uV. index / 5000 is integer division, so it picks the
                // trace.
                Func<int, int, double> microVolts = (channel, index) => Math.Round(
                    (ModatFile.Sine(FftSession.Amplitude(index / 5000), FftSession.SineBin(channel) * FftSession.BinHz, FftSession.SamplingHz, index)
                    + ModatFile.Sine(0.1, 50, FftSession.SamplingHz, index)) / ModatFile.MvPerLsb) * ModatFile.MvPerLsb * 1000;

                Assert.Equal(2, reader.Header.TraceCount);
                Assert.Equal(FftSession.SamplingHz, reader.Header.SamplingFrequency);
                Assert.Equal(2, reader.Header.ActiveChannelCount);
                Assert.Equal(5000, reader.FirstTraceSize);

                // The returned count covers both active channels: 2 * 5000.
                Assert.Equal(2 * 5000, reader.ReadOneTrace(0, 5000));
                double[] ch10 = reader.GetChannelData(9);
                Assert.Equal(5000, ch10.Length);
                Assert.Equal(microVolts(9, 4999), ch10[4999], 6);

                // Each ReadOneTrace moves to the next trace. With three blocks, 5000 points split
                // at 3333, so points 3000 to 3999 span two blocks.
                Assert.Equal(2 * 1000, reader.ReadOneTrace(3000, 1000)); // trace 2, across its block border at 3333
                double[] ch1 = reader.GetChannelData(0);
                Assert.Equal(microVolts(0, 5000 + 3000), ch1[0], 6);
                Assert.Equal(microVolts(0, 5000 + 3999), ch1[999], 6);
                // Trace 2 starts 5000 points * 0.1 ms = 500 ms after the recording start.
                Assert.Equal(500.0, reader.CurrentTraceOffset);
            }
        }

        // The Reader refuses a missing file and blocks out of order; a trace cut short is left out of the analysis.
        [Fact]
        public void ReaderErrorsAndShortTraces()
        {
            Assert.Equal("The file has not been found.",
                Assert.Throws<FAException>(() => new Reader(Path.Combine(_session.Dir, "none.modat"))).Message);

            byte[] bytes = System.IO.File.ReadAllBytes(_session.FilePath);
            // Byte offset where trace 2 begins; per the comment below, the byte there is its trace
            // number.
            int trace2 = 123 + 39 + 5000 * 2 * 2;
            string misnumbered = Path.Combine(_session.Dir, "misnumbered.modat");
            byte[] copy = (byte[])bytes.Clone();
            copy[trace2] = 7; // trace number 7 where trace 1 (0-based) belongs
            System.IO.File.WriteAllBytes(misnumbered, copy);
            using (var reader = new Reader(misnumbered))
            {
                // The first read takes trace 1 intact; only the second read reaches the changed
                // trace number.
                reader.ReadOneTrace(0, 5000);
                Assert.StartsWith("An error occurred in the block number.", Assert.Throws<FAException>(() => reader.ReadOneTrace(0, 5000)).Message);
            }

            string cut = Path.Combine(_session.Dir, "cut.modat");
            // The file is cut so that trace 2 keeps only 3000 points.
            System.IO.File.WriteAllBytes(cut, bytes.Take(trace2 + 39 + 3000 * 2 * 2).ToArray());
            _session.Open();
            using (var reader = new Reader(cut))
            {
                reader.ReadOneTrace(0, 4096);
                // Divided by the two channels, this gives points per channel.
                int shortTrace = reader.ReadOneTrace(0, 4096) / 2;
                var check = typeof(STFTExecutor).GetMethod("CheckIfTraceAnalyzable", BindingFlags.NonPublic | BindingFlags.Static);
                Assert.Equal(3000, shortTrace);
                // 3000 points are fewer than one 4096-point window. The check records false and
                // the actual size, 3000.
                Assert.False((bool)check.Invoke(null, new object[] { 1, shortTrace, 4096 }));
                Assert.Equal(new[] { false, false }, DataManager.Instance.AnalyzedTraceList);
                Assert.Equal(3000, DataManager.Instance.ActualTraceSizeList[1]);
                Assert.True((bool)check.Invoke(null, new object[] { 0, 5000, 4096 }));
            }
        }

        // The spectrogram image: one column per window, highest frequency at the top, PSD range scaled to 0..255.
        [Fact]
        public void SpectrogramBytesPutTheSineRowBrightest()
        {
            _session.Open();
            STFTData data = FftSession.Execute(FftSession.Params());
            List<double[]> windows = data.GetPSDData(0, 9);
            double max = STFTExecutor.GetMaxPSDAcrossWindows(windows)[40];

            // The colour range is 0 to max / 2 over bins 0 to 512, which gives 513 rows. Row 0 is
            // bin 512, so bin b is row 512 - b.
            byte[,] image = ImageProcessor.ConvertPSDDataToByteArray(windows, 0, max / 2, 0, 512);

            Assert.Equal(4, image.GetLength(0));
            Assert.Equal(513, image.GetLength(1));
            for (int t = 0; t < 4; t++)
            {
                Assert.Equal(255, image[t, 512 - 40]); // above the range: full scale
                Assert.Equal(0, image[t, 512 - 300]);
            }
        }

        // The spectrogram's time axis boxes (Preferences) show and read back "0d:HH:mm:ss:fff".
        [Fact]
        public void SpectrogramTimeBoxesShowAndReadBackMilliseconds()
        {
            // 3723004.5 ms is 1 h 2 min 3 s and 4.5 ms; the fraction of a millisecond is dropped.
            Assert.Equal("0d:01:02:03:004", DateTimeConverter.msecToOADateString(3723004.5));
            Assert.Equal(3723004.0, DateTimeConverter.oaDateStringToMsec("0d:01:02:03:004"));
            // A string not in the "0d:HH:mm:ss:fff" form reads as NaN rather than throwing.
            Assert.True(double.IsNaN(DateTimeConverter.oaDateStringToMsec("1:02")));
        }
    }
}
