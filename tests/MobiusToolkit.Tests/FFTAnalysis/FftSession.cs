using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using FFTAnalysis;
using FFTAnalysis.File;

namespace MobiusToolkit.Tests
{
    /// <summary>
    /// A generated recording and the state that File > Open File and Execute leave in FFTAnalysis's DataManager
    /// (test helper; the tests of 001 share the DataManager singleton, hence the "FFTAnalysis" collection).
    /// </summary>
    public sealed class FftSession : IDisposable
    {
        /// <summary>
        /// Every sample time and bin width below is derived from this rate: 10 kHz, so one sample
        /// lasts 0.1 ms.
        /// </summary>
        public const double SamplingHz = 10000;
        public const double TraceMs = 500;
        /// <summary>Step frequency 9.766 Hz (combo index 6): 1024-point windows at 10 kHz.</summary>
        public const int StepIndex = 6;
        public const int WindowPoints = 1024;
        /// <summary>
        /// 10000 / 1024 = 9.765625 Hz per bin, so bin 20 is 195.3125 Hz and bin 40 is 390.625 Hz.
        /// Each sine sits exactly on a bin, so its power peaks in that single bin.
        /// </summary>
        public const double BinHz = SamplingHz / WindowPoints;
        /// <summary>Ch.01 (index 0) carries a sine on bin 20, Ch.10 (index 9) one on bin 40; all carry a 50 Hz hum.</summary>
        public static readonly int[] Channels = { 0, 9 };

        /// <summary>
        /// Channel 0 gets bin 20 and every other channel gets bin 40, so only channels 0 and 9 are
        /// meant here.
        /// </summary>
        public static int SineBin(int channel) { return channel == 0 ? 20 : 40; }

        /// <summary>Sine amplitude (mV) on trace t (0-based): trace 2 is twice trace 1.</summary>
        public static double Amplitude(int trace) { return 0.5 * (trace + 1); }

        public readonly string Dir = Path.Combine(Path.GetTempPath(), "fft_" + Guid.NewGuid().ToString("N"));
        public readonly string FilePath;

        public FftSession(int blocksPerTrace = 1)
        {
            Directory.CreateDirectory(Dir);
            FilePath = Path.Combine(Dir, "rec.modat");
            // 10000 * 500 / 1000 = 5000 samples per trace. Sample indices count from the file
            // start, so i / traceLength is the 0-based trace number.
            int traceLength = (int)(SamplingHz * TraceMs / 1000);
            ModatFile.Write(FilePath, 2, SamplingHz, TraceMs, Channels, (ch, i) =>
                ModatFile.Sine(Amplitude(i / traceLength), SineBin(ch) * BinHz, SamplingHz, i)
                + ModatFile.Sine(0.1, 50, SamplingHz, i), blocksPerTrace);
        }

        public void Dispose()
        {
            // The recursive delete also removes export folders that tests create inside Dir.
            Directory.Delete(Dir, true);
        }

        public static void ResetDataManager()
        {
            // Clearing the private static "instance" field makes the next DataManager.Instance
            // build a fresh object. This depends on the field keeping that name.
            typeof(DataManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>What openFileMenu_Click and MainForm.SetParams store in the DataManager.</summary>
        public HeaderInfo Open()
        {
            ResetDataManager();
            DataManager dm = DataManager.Instance;
            using (var reader = new Reader(FilePath))
            {
                dm.HeaderInfo = reader.Header;
                dm.InputFilePath = FilePath;
                dm.FirstTraceSize = reader.FirstTraceSize;
            }
            // One flag per trace, all false, since no trace has been analysed yet.
            dm.AnalyzedTraceList = new bool[dm.HeaderInfo.TraceCount];
            // Every trace is taken to be as long as the first one.
            dm.ActualTraceSizeList = Enumerable.Repeat(dm.FirstTraceSize, dm.HeaderInfo.TraceCount).ToArray();
            return dm.HeaderInfo;
        }

        /// <summary>Settings as SettingsForm.StoreFFTParams makes them for the whole trace and band.</summary>
        public static SettingsFormParams Params()
        {
            return new SettingsFormParams
            {
                AnalysisStartTime = 0,
                AnalysisEndTime = 409.55, // 4096 points: four 1024-point windows
                NumPointsWindow = WindowPoints,
                MinBandFrequency = 0,
                MaxBandFrequency = SamplingHz / 2,
                WindowFunctionType = WindowFunctionType.Hann,
            };
        }

        /// <summary>Execute: STFTExecutor, then what the Execute button stores.</summary>
        public static STFTData Execute(SettingsFormParams settingsFormParams, CancellationTokenSource cancellation = null)
        {
            // .Result blocks until the STFT has finished. A token source that nobody cancels lets
            // it run to the end.
            STFTData data = STFTExecutor.ExecuteSTFTAsync(settingsFormParams, new Progress<int>(), cancellation ?? new CancellationTokenSource()).Result;
            DataManager.Instance.SettingsFormParams = settingsFormParams;
            DataManager.Instance.STFTAnalysisData = data;
            return data;
        }

        public static int ArgMax(double[] values)
        {
            // Ties keep the lowest index, and an empty array gives 0.
            int best = 0;
            for (int i = 1; i < values.Length; i++)
            {
                if (values[i] > values[best]) best = i;
            }
            return best;
        }
    }
}
