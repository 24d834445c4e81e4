/*
 * Runs a short-time Fourier transform over every trace and active channel of the input file and
 * collects the results in an STFTData object. ExecuteSTFTAsync moves the work onto a thread-pool
 * task. ExecuteSTFT turns the analysis times into sample counts, reads traces in order with a
 * Reader, and processes each trace's channels in parallel. Traces too short for the requested
 * range are skipped and recorded in DataManager, which ShowMessageIfUnanalyzed reports at the end.
 * The public PSD helpers reduce per-window spectra to a mean and a peak per bin.
 */
using FFTAnalysis.File;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FFTAnalysis
{
    /// <summary>
    /// STFT解析器
    /// </summary>
    public static class STFTExecutor
    {
        /// <summary>
        /// STFT解析 (非同期)
        /// </summary>
        /// <param name="settingsFormParams"></param>
        /// <param name="progress"></param>
        /// <param name="cancellationTokenSource"></param>
        public static Task<STFTData> ExecuteSTFTAsync(
            SettingsFormParams settingsFormParams, IProgress<int> progress,
            CancellationTokenSource cancellationTokenSource)
        {
            // The task yields null when the token is cancelled, and faults with FAException when a
            // channel's analysis throws.
            return Task.Run(() =>
            {
                return ExecuteSTFT(settingsFormParams, progress, cancellationTokenSource);
            });
        }

        /// <summary>
        /// STFT解析
        /// </summary>
        /// <param name="settingsFormParams"></param>
        /// <param name="progress"></param>
        /// <param name="cancellationTokenSource"></param>
        private static STFTData ExecuteSTFT(
            SettingsFormParams settingsFormParams, IProgress<int> progress,
            CancellationTokenSource cancellationTokenSource)
        {
            FFTCore.FFT.FFTConfig fftConfig = SetSTFTParams(settingsFormParams);
            FFTAnalysis.File.HeaderInfo headerInfo = DataManager.Instance.HeaderInfo;

            // サンプリング間隔と総データ数の取得
            double samplingInterval = 1 / headerInfo.SamplingFrequency * 1000; // (ms)
            // At 1000 Hz sampling the interval is 1 ms, so a 100 to 1100 ms range gives startPoint
            // 100 and 1000 + 1 = 1001 points, both ends included; times are truncated to whole
            // samples.
            int startPoint = (int)(settingsFormParams.AnalysisStartTime / samplingInterval); // トレース始点からの値
            int numPointsDataAnalyzed = (int)((settingsFormParams.AnalysisEndTime - settingsFormParams.AnalysisStartTime) / samplingInterval) + 1; // 解析対象点数
            // Example: 256-point windows at 50% overlap step by 128, so 1001 points give (1001 -
            // 256) / 128 + 1 = 6 windows; a partial window at the end is dropped.
            int expectedNumWindows = GetNumWindows(numPointsDataAnalyzed, settingsFormParams.NumPointsWindow, settingsFormParams.WindowOverlap); // ウィンドウ数
            // The Reader constructor reads the header and scans the first trace, then seeks back
            // so that ReadOneTrace starts at trace 0; the finally block disposes it.
            var reader = new FFTAnalysis.File.Reader(DataManager.Instance.InputFilePath);

            int expectedFrequencyPoints = GetFrequencyPoints(settingsFormParams.MinBandFrequency, settingsFormParams.MaxBandFrequency, settingsFormParams.NumPointsWindow);
            // Storage is sized for all NUM_CHANNELS channels, active or not.
            STFTData stftData = new STFTData(headerInfo.TraceCount, ConstProvider.NUM_CHANNELS, expectedNumWindows, expectedFrequencyPoints);

            var options = new ParallelOptions();
            options.CancellationToken = cancellationTokenSource.Token;
            options.MaxDegreeOfParallelism = System.Environment.ProcessorCount;

            try
            {
                // Traces stay sequential because each ReadOneTrace call continues where the
                // previous one stopped and checks each block header's trace number.
                for (int traceNum = 0; traceNum < headerInfo.TraceCount; traceNum++)
                {
                    // The count returned covers 16-bit samples of all active channels, so it is
                    // divided by ActiveChannelCount before being compared with the per-channel
                    // requirement.
                    int numPointsTraceActual = reader.ReadOneTrace(startPoint, numPointsDataAnalyzed);
                    // Timestamps are absolute seconds: the block header's trace offset plus the
                    // analysis start, both in ms.
                    double[] timeData = GetTimeData(reader.CurrentTraceOffset, settingsFormParams.AnalysisStartTime, numPointsDataAnalyzed, samplingInterval);
                    if (CheckIfTraceAnalyzable(traceNum, numPointsTraceActual / headerInfo.ActiveChannelCount, numPointsDataAnalyzed))
                    {
                        // Each channel gets its own STFTManager, and each GetChannelData call
                        // returns a new array taken from the trace buffer filled above.
                        Parallel.For(0, ConstProvider.NUM_CHANNELS, options, (int i, ParallelLoopState loopState) =>
                        {
                            // Stopping and throwing ends the whole run; the handler below then
                            // returns null instead of partial results.
                            if (options.CancellationToken.IsCancellationRequested)
                            {
                                loopState.Stop();
                                options.CancellationToken.ThrowIfCancellationRequested();
                            }
                            if (headerInfo.IsActiveChannel(i) == 1)
                            {
                                var stftManager = new FFTCore.FFT.STFTManager(fftConfig);
                                stftManager.DoSTFT(timeData, reader.GetChannelData(i));
                                stftData.SetData(traceNum, i, stftManager, timeData, settingsFormParams);
                                // Reports the channel index, not a count of finished channels, and
                                // only for active channels.
                                progress.Report(i);
                            }
                        });
                        System.GC.Collect(); // ガベージコレクション
                        System.Windows.Forms.Application.DoEvents(); // ガベージコレクションと同時にメッセージ送受信
                    }
                }
                return stftData;
            }
            catch (OperationCanceledException)
            {
                System.GC.Collect(); // ガベージコレクション
                System.Windows.Forms.Application.DoEvents(); // ガベージコレクションと同時にメッセージ送受信
                return null;
            }
            catch (AggregateException)
            {
                // Exceptions thrown inside the parallel channel loop arrive wrapped in
                // AggregateException.
                throw new FAException("An error occurred in the FFT analysis processing.");
            }
            finally
            {
                // Runs on success, cancellation and error alike, so the unanalysed-trace warning
                // can follow a cancelled run too.
                reader.Dispose();
                ShowMessageIfUnanalyzed();
            }
        }

        /// <summary>
        /// STFT解析のパラメータを設定
        /// </summary>
        /// <returns></returns>
        private static FFTCore.FFT.FFTConfig SetSTFTParams(SettingsFormParams fftAnalysisParams)
        {
            FFTCore.FFT.FFTConfig conf = new FFTCore.FFT.FFTConfig();
            int currentNumPointsWindow = fftAnalysisParams.NumPointsWindow;
            conf.WindowSize = currentNumPointsWindow;
            conf.StepSize = GetStepSize(currentNumPointsWindow, fftAnalysisParams.WindowOverlap);
            conf.UseHannWindow = CheckWindowFunctionType(fftAnalysisParams.WindowFunctionType);
            conf.IsLogDisplay = fftAnalysisParams.IsYAxisLog;
            // The hum filter is on for every mode except None.
            if (fftAnalysisParams.HumNoiseRemovalMode == HumNoiseRemovalMode.None)
            {
                conf.UseHUMFilter = false;
            }
            else
            {
                conf.UseHUMFilter = true;
                conf.HamTargetFrq = GetHumNoiseFrequency(fftAnalysisParams.HumNoiseRemovalMode);
            }
            return conf;
        }

        /// <summary>
        /// Overlap is a percentage: a 256-point window at 75% overlap gives 256 - 192 = 64.
        /// </summary>
        private static int GetStepSize(int numPointsWindow, double windowOverlap)
        {
            return numPointsWindow - (int)(numPointsWindow * (windowOverlap * 0.01));
        }

        /// <summary>
        /// ウィンドウ関数の種類を決定する
        /// Parzen window/Hanning worked well，so far
        /// </summary>
        private static bool CheckWindowFunctionType(WindowFunctionType windowFunctionType)
        {
            if (windowFunctionType == WindowFunctionType.Hann)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ハムノイズの周波数を取得する
        /// </summary>
        private static double GetHumNoiseFrequency(HumNoiseRemovalMode humNoiseRemovalMode)
        {
            // Modes other than 50 Hz and 60 Hz get NaN.
            if (humNoiseRemovalMode == HumNoiseRemovalMode.FiftyHz)
            {
                return 50; // Hz
            }
            else if (humNoiseRemovalMode == HumNoiseRemovalMode.SixtyHz)
            {
                return 60; // Hz
            }
            else
            {
                return Double.NaN;
            }
        }

        /// <summary>
        /// ウィンドウ数 (overlapしている場合にも1つのウィンドウと考える）を取得する
        /// </summary>
        /// <param name="numPointsDataAnalyzed"></param>
        /// <param name="numPointsWindow"></param>
        /// <returns></returns>
        private static int GetNumWindows(int numPointsDataAnalyzed, int numPointsWindow, double windowOverlap)
        {
            // Same step formula as GetStepSize, so the window count matches the step the FFT
            // configuration receives.
            int stepSize = numPointsWindow - (int)(numPointsWindow * (windowOverlap * 0.01)); // ウィンドウをずらすステップサイズ
            return (numPointsDataAnalyzed - numPointsWindow) / stepSize + 1;
        }

        /// <summary>
        /// 予定している周波数ポイント数を算定する
        /// </summary>
        /// <param name="minBandFrequency"></param>
        /// <param name="numPointsWindow"></param>
        /// <returns></returns>
        private static int GetFrequencyPoints(double minBandFrequency, double maxBandFrequency, int numPointsWindow)
        {
            // At 1000 Hz sampling with 256-point windows the bins are 3.90625 Hz wide, so a 4 to
            // 100 Hz band spans bins 1 to 25, which is 25 points.
            double freqRes = DataManager.Instance.HeaderInfo.SamplingFrequency / numPointsWindow;
            return (int)(maxBandFrequency / freqRes) - (int)(minBandFrequency / freqRes) + 1;
        }

        /// <summary>
        /// Stores in DataManager whether the trace has at least the requested per-channel points;
        /// for a short trace it also stores the actual count for the warning.
        /// </summary>
        private static bool CheckIfTraceAnalyzable(int traceNum, int traceSize, int numPointsDataAnalyzed)
        {
            bool isTraceSizeEnough;
            if (numPointsDataAnalyzed <= traceSize)
            {
                isTraceSizeEnough = true;
            }
            else
            {
                isTraceSizeEnough = false;
                DataManager.Instance.ActualTraceSizeList[traceNum] = traceSize;
            }
            DataManager.Instance.AnalyzedTraceList[traceNum] = isTraceSizeEnough;
            return isTraceSizeEnough;
        }

        private static double[] GetTimeData(double traceStartTime, double analysisStartTime, int numPointsDataAnalyzed, double samplingInterval)
        {
            double startTimeSec = (traceStartTime + analysisStartTime) * 0.001; // 秒に変換
            var timeData = new double[numPointsDataAnalyzed];
            for (int i = 0; i < numPointsDataAnalyzed; i++)
            {
                timeData[i] = startTimeSec + (samplingInterval * i) * 0.001; // 秒に変換
            }
            return timeData;
        }

        /// <summary>
        /// Lists each unanalysed trace with its actual length in ms, e.g. 500 points at 1000 Hz
        /// gives 500 msec, and shows one warning only when at least one trace is listed.
        /// </summary>
        private static void ShowMessageIfUnanalyzed()
        {
            var analyzedTraceList = DataManager.Instance.AnalyzedTraceList;
            string messageStr = "";
            for (int i = 0; i < analyzedTraceList.Length; i++)
            {
                if (!analyzedTraceList[i])
                {
                    messageStr = messageStr + "Trace# " + (i + 1).ToString() + ": actual duration = " + (DataManager.Instance.ActualTraceSizeList[i] / DataManager.Instance.HeaderInfo.SamplingFrequency * 1000).ToString() + " msec\r\n";
                }
            }
            if (messageStr.Length != 0)
            {
                Utilities.ShowWariningMessage("The following trace(s) cannot be analyzed because of a lack of data.\r\n\r\n" + messageStr);
            }
        }

        /// <summary>
        /// ウィンドウ間で平均したPSDを算出する
        /// </summary>
        /// <param name="psdDataList"></param>
        /// <returns></returns>
        public static double[] GetAveragedPSD(List<double[]> psdDataList)
        {
            // Arithmetic mean per bin over all windows, e.g. 2, 4 and 9 give 5; the list needs at
            // least one window, and the first array's length sets the bin count.
            int numWindows = psdDataList.Count;
            int freqPointNum = psdDataList[0].Length;
            double[] averagedPSD = new double[freqPointNum];
            for (int windowNum = 0; windowNum < numWindows; windowNum++)
            {
                for (int i = 0; i < freqPointNum; i++)
                {
                    averagedPSD[i] += psdDataList[windowNum][i];
                }
            }
            for (int i = 0; i < freqPointNum; i++)
            {
                averagedPSD[i] = averagedPSD[i] / numWindows;
            }
            return averagedPSD;
        }

        /// <summary>
        /// ウィンドウ間で最大値となったPSDを算出する
        /// </summary>
        /// <param name="psdDataList"></param>
        /// <returns></returns>
        public static double[] GetMaxPSDAcrossWindows(List<double[]> psdDataList)
        {
            // Starting from double.MinValue lets negative values such as dB levels win, e.g. -30,
            // -12 and -20 give -12; the list needs at least one window.
            int numWindows = psdDataList.Count;
            int freqPointNum = psdDataList[0].Length;
            double[] maxPSD = new double[freqPointNum];
            for (int i = 0; i < freqPointNum; i++)
            {
                double maxValue = double.MinValue;
                for (int windowNum = 0; windowNum < numWindows; windowNum++)
                {
                    if (psdDataList[windowNum][i] > maxValue)
                    {
                        maxValue = psdDataList[windowNum][i];
                    }
                }
                maxPSD[i] = maxValue;
            }
            return maxPSD;
        }
    }
}
