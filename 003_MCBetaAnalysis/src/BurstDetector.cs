/*
 * Finds bursts in one trace by scanning its smoothed array-wide firing rate, and stores the result
 * in the shared BurstDataClass. GetBurstData creates that object on first use, records the
 * thresholds, and replaces the trace's slot with DetectBurst's output. DetectBurst walks the
 * smoothed rate bin by bin. When a bin reaches the start threshold, AnalyzeBurstEvent follows the
 * burst until the smoothed rate drops below the end threshold, measuring it from both the raw and
 * the smoothed rate. Per-channel spike counts and spans come from cutting each channel's sorted
 * spike times to the burst window with GetSingleChBurstRasterData.
 */
using System.Collections.Generic;

namespace MultiChBurstAnalysis
{
    public static class BurstDetector
    {
        /// <summary>
        /// パラメータを設定しながらバーストデータを取得する
        /// </summary>
        /// <param name="startThreshold">バースト開始判別しきい値</param>
        /// <param name="endThreshold">バースト終了判別しきい値</param>
        /// <param name="detectionMethod">バースト検出法</param>
        public static void GetBurstData(int traceNum, DetectionMethod detectionMethod, double startThreshold, double endThreshold)
        {
            DataManager dm = DataManager.Instance;
            if (dm.BurstData == null)
            {
                dm.BurstData = new BurstDataClass();
            }
            dm.BurstData.StartThreshold = startThreshold;
            dm.BurstData.EndThreshold = endThreshold;
            dm.BurstData.DetectionMethod = detectionMethod;

            // traceNum is 1-based, and the slot must already exist; the BurstDataClass constructor
            // creates one for each trace counted when it is built.
            dm.BurstData.TraceBurstDataList[traceNum - 1] = DetectBurst(traceNum, startThreshold, endThreshold);
        }

        /// <summary>
        /// バースト検出アルゴリズム
        /// </summary>
        private static TraceBurstData DetectBurst(int traceNum, double startThreshold, double endThreshold)
        {
            FiringRateData firingRateData = DataManager.Instance.FiringRateData;
            double[] smoothedTotalChFiringRate = firingRateData.SmoothedTotalChFiringRateList[traceNum - 1];
            double[] totalChFiringRate = firingRateData.TotalChFiringRateList[traceNum - 1];
            double binWidth = firingRateData.BinWidth;
            double startTime = DataManager.Instance.InputData.DataParameters.TraceStartTimeList[traceNum - 1];
            TraceBurstData traceBurstData = new TraceBurstData();

            // Scanning leaves numBins bins untouched at each end of the smoothed array; for
            // example, 100 bins with numBins 5 scans bins 5 through 94.
            int numBins = firingRateData.NumBinsForSmoothing;
            int startPoint = numBins;
            int endPoint = smoothedTotalChFiringRate.Length - numBins - 1;

            // -1 means no burst has been kept yet, which gives the first kept burst a NaN
            // interval.
            double previousEventStartTime = -1;
            int p = startPoint;
            do
            {
                if (smoothedTotalChFiringRate[p] >= startThreshold)
                {
                    BurstEventData burstEventData = AnalyzeBurstEvent(smoothedTotalChFiringRate, totalChFiringRate, endThreshold, binWidth, startTime, p, previousEventStartTime, traceNum);
                    // null means the rate never fell back below the end threshold before the array
                    // ended; the remaining bins belong to that burst, so scanning stops.
                    if (burstEventData == null)
                    {
                        break;
                    }
                    // A burst found at the first scanned bin may already have been under way, and
                    // one ending past endPoint reaches into the untouched edge bins. Both are
                    // dropped, yet p still jumps past them, and the next interval is measured from
                    // the last kept burst.
                    if ((p != startPoint) && (p + (int)(burstEventData.EventDuration / binWidth) <= endPoint))
                    {
                        traceBurstData.BurstEventDataList.Add(burstEventData);
                        previousEventStartTime = burstEventData.EventStartTime;
                    }
                    // Duration over bin width is the number of bins up to the first
                    // below-threshold bin, so scanning resumes there. For example, start bin 20,
                    // first low bin 27 and bin width 10 give duration 70 and p 27.
                    p = p + (int)(burstEventData.EventDuration / binWidth);
                }
                else
                {
                    p = p + 1;
                }
            } while (p <= endPoint);
            return traceBurstData;
        }

        /// <summary>
        /// バーストイベントのデータを取得する
        /// </summary>
        private static BurstEventData AnalyzeBurstEvent(double[] smoothedTotalChFiringRate, double[] totalChFiringRate, double threshold, double binWidth, double startTime, int startPoint, double previousEventStartTime, int traceNum)
        {
            int p = startPoint;
            int peakPoint = p;
            int endPoint = -1;
            double eventNumSpikes = 0;
            // Peak rate comes from the raw rate, while the peak time follows the maximum of the
            // smoothed rate, so the two may fall in different bins.
            double eventPeakRate = totalChFiringRate[startPoint];
            double eventPeakSmoothRate = smoothedTotalChFiringRate[startPoint];
            do
            {
                if (smoothedTotalChFiringRate[p] < threshold)
                {
                    // The break comes before p advances, so p equals endPoint, and the duration
                    // counts only the bins at or above the threshold.
                    endPoint = p;
                    break;
                }
                else
                {
                    if (totalChFiringRate[p] > eventPeakRate)
                    {
                        eventPeakRate = totalChFiringRate[p];
                    }
                    // Each bin adds rate times bin width times 0.001 to the spike estimate; for
                    // example, a rate of 200 at bin width 10 adds 2. The sum is truncated to an
                    // int when stored.
                    eventNumSpikes += totalChFiringRate[p] * (binWidth * 0.001);
                    if (smoothedTotalChFiringRate[p] > eventPeakSmoothRate)
                    {
                        eventPeakSmoothRate = smoothedTotalChFiringRate[p];
                        peakPoint = p;
                    }
                }
                p = p + 1;
            } while (p < smoothedTotalChFiringRate.Length);

            if (endPoint == -1)
            {
                return null;
            }
            BurstEventData burstEventData = new BurstEventData();
            // Start and peak times are offset by the trace's start time. The per-channel windows
            // below use bin times only, matching EventTimeByTrace rather than session times.
            burstEventData.EventStartTime = startTime + (startPoint * binWidth);
            burstEventData.EventPeakRate = eventPeakRate;
            burstEventData.EventDuration = (p - startPoint) * binWidth;
            burstEventData.EventSpikes = (int)eventNumSpikes;
            burstEventData.EventPeakTime = startTime + (peakPoint * binWidth);
            if (previousEventStartTime == -1)
            {
                burstEventData.InterBurstInterval = double.NaN;
            }
            else
            {
                burstEventData.InterBurstInterval = burstEventData.EventStartTime - previousEventStartTime;
            }
            burstEventData.NumBurstSpikesByChannel = GetNumBurstSpikesByChannel(traceNum, startPoint, endPoint, binWidth);
            burstEventData.MaxInterSpikeIntervalByChannel = GetMaxInterSpikeIntervalByChannel(traceNum, startPoint, endPoint, binWidth);
            return burstEventData;
        }
        private static int[] GetNumBurstSpikesByChannel(int traceNum, int startPoint, int endPoint, double binWidth)
        {
            int numChannels = DataManager.Instance.InputData.DataParameters.NumChannels;
            int[] numBurstSpikesByChannel = new int[numChannels];
            TraceData traceData = DataManager.Instance.InputData[traceNum - 1];
            for (int channel = 0; channel < numChannels; channel++)
            {
                List<double> singleChBurstRasterData = GetSingleChBurstRasterData(traceData[channel].EventTimeByTrace, startPoint * binWidth, endPoint * binWidth);
                numBurstSpikesByChannel[channel] = singleChBurstRasterData.Count;
            }
            return numBurstSpikesByChannel;
        }
        private static double[] GetMaxInterSpikeIntervalByChannel(int traceNum, int startPoint, int endPoint, double binWidth)
        {
            int numChannels = DataManager.Instance.InputData.DataParameters.NumChannels;
            double[] maxInterSpikeIntervalByChannel = new double[numChannels];
            TraceData traceData = DataManager.Instance.InputData[traceNum - 1];
            for (int channel = 0; channel < numChannels; channel++)
            {
                List<double> singleChBurstRasterData = GetSingleChBurstRasterData(traceData[channel].EventTimeByTrace, startPoint * binWidth, endPoint * binWidth);
                if (singleChBurstRasterData.Count >= 2)
                {
                    // Stores the span from the first to the last spike in the window, not a gap
                    // between neighbouring spikes; channels with fewer than two spikes get NaN.
                    maxInterSpikeIntervalByChannel[channel] = singleChBurstRasterData[singleChBurstRasterData.Count - 1] - singleChBurstRasterData[0];
                }
                else
                {
                    maxInterSpikeIntervalByChannel[channel] = double.NaN;
                }
            }
            return maxInterSpikeIntervalByChannel;
        }

        /// <summary>
        /// Returns the spikes from startTime up to but excluding endTime as a new list, relying on
        /// rasterData being in ascending order. It finds the first spike inside the window, then
        /// the first spike at or past endTime. For example, [1, 5, 9, 12] with window 4 to 10 gives
        /// startIndex 1, endIndex 2 and [5, 9]; with no spike in the window the list is empty.
        /// </summary>
        public static List<double> GetSingleChBurstRasterData(List<double> rasterData, double startTime, double endTime)
        {
            int startIndex = -1;
            for (int i = 0; i < rasterData.Count; i++)
            {
                if ((rasterData[i] >= startTime) && (rasterData[i] < endTime))
                {
                    startIndex = i;
                    break;
                }
            }
            List<double> singleChBurstRasterData = new List<double>();
            if (startIndex != -1)
            {
                int endIndex = -1;
                for (int i = startIndex; i < rasterData.Count; i++)
                {
                    if (rasterData[i] >= endTime)
                    {
                        endIndex = i - 1;
                        break;
                    }
                }
                // With no spike at or past endTime, the window runs to the last spike.
                if (endIndex == -1)
                {
                    endIndex = rasterData.Count - 1;
                }
                // The count is endIndex minus startIndex plus one, so both end indices are
                // included.
                singleChBurstRasterData = rasterData.GetRange(startIndex, endIndex - (startIndex - 1));
            }
            return singleChBurstRasterData;
        }
    }
}
