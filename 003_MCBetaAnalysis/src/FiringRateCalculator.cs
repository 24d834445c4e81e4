using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// A class to calculate the firing rate
    /// </summary>
    public static class FiringRateCalculator
    {
        /// <summary>
        /// Computes Average spike data rate (ASDR) using the specified bin width
        /// </summary>
        /// <param name="traceNum">Trace number</param>
        /// <param name="binWidth">bin width</param>
        /// <param name="traceDurationCheck">if true, then the number of bins in the calculation is the quotient of the trace duration and bin size
        /// and the last bin is omitted. If false, the number of bins in the calculation is the trace duration and the last bin is kept.</param>
        /// <param name="numBinsForSmoothing">number of bins for smoothing</param>
        /// <returns>true if the smoothing is conducted; false otherwise</returns>
        public static bool GetFiringRate(int traceNum, int binWidth, bool traceDurationCheck, int numBinsForSmoothing)
        {
            // FiringRateData is created on the first call only. Later calls reuse it and overwrite
            // just this trace's slot, so earlier traces keep their results.
            var dataMng = DataManager.Instance;
            if (dataMng.FiringRateData == null)
                dataMng.FiringRateData = new FiringRateData();

            // Check the trace duration integer multiple of the window size
            dataMng.FiringRateData.BinWidth = binWidth;
            // TraceDurationAnalyzed is only updated when the check is requested. Otherwise it
            // keeps whatever value it already had. The check may open a modal warning.
            if (traceDurationCheck)
                DataManager.Instance.InputData.DataParameters.TraceDurationAnalyzed = CheckTraceDuration(dataMng.InputData.DataParameters.TraceDuration, binWidth);

            // Calculate ASDR
            var firingRateData = GetFiringRateData(dataMng.InputData, traceNum, binWidth);
            // traceNum is 1-based. The per-trace lists must already hold at least traceNum
            // entries.
            dataMng.FiringRateData.TotalChFiringRateList[traceNum - 1] = firingRateData;
            dataMng.FiringRateData.ElapsedTimeList[traceNum - 1] = GetFiringRateTime(dataMng.InputData, traceNum, binWidth);

            double[] smoothedFiringRateData;
            bool smoothingCheck;
            // The window spans 2n+1 bins centred on each bin, so n is capped at half of (length -
            // 1). For example, 10 bins gives (int)4.5 = 4, a 9-bin window. Zero, negative or
            // oversized values disable smoothing.
            if (numBinsForSmoothing > 0 && numBinsForSmoothing <= (int)((firingRateData.Length - 1) * 0.5))
            {
                smoothedFiringRateData = MovingAverageFilter.ApplyMovingAverageFilter(firingRateData, numBinsForSmoothing * 2 + 1);
                smoothingCheck = true;
            }
            else
            {
                // The smoothed slot then holds the same array as the raw slot, so changing one
                // changes the other.
                smoothedFiringRateData = firingRateData;
                smoothingCheck = false;
                // Records that no smoothing was applied. This single value is shared by all
                // traces, so the last call wins.
                numBinsForSmoothing = 0;
            }
            dataMng.FiringRateData.SmoothedTotalChFiringRateList[traceNum - 1] = smoothedFiringRateData;
            dataMng.FiringRateData.NumBinsForSmoothing = numBinsForSmoothing;
            return smoothingCheck;
        }

        /// <summary>
        /// Checks the specified trace duration whether it is an integer multiple of the specified bin width
        /// </summary>
        /// <param name="traceDuration">the specified trace duration (milisec)</param>
        /// <param name="binWidth">bin width</param>
        /// <returns>the trace duration without the last incomplete bin</returns>
        private static double CheckTraceDuration(double traceDuration, int binWidth)
        {
            // For example, 1050.5 % 100 = 50.5, so the analysed duration becomes 1000. An exact
            // multiple leaves the duration unchanged.
            var rest = traceDuration % binWidth;
            if (rest != 0)
            {
                var warningMsg = "This trace (duration: " + traceDuration.ToString() + " msec) cannot be divided by the window size (" + binWidth.ToString() +
                    " msec), so that the last bin (duration: " + rest.ToString("f2") + " msec) will be excluded from the analysis.";
                MessageBox.Show(warningMsg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            traceDuration -= rest;
            return traceDuration;
        }

        /// <summary>
        /// Computes the firing rate (Average spike data rate: ASDR) data
        /// </summary>
        /// <param name="inputData">Input data</param>
        /// <param name="traceNum">Trace number</param>
        /// <param name="binWidth">bin With</param>
        /// <returns>The firing rate (ASDR) data</returns>
        private static double[] GetFiringRateData(InputData inputData, int traceNum, int binWidth)
        {
            int[] totalChSpikeHistogram = GetTotalSpikeHistogram(inputData, traceNum, binWidth);

            return CalculateFiringRate(totalChSpikeHistogram, binWidth);
        }

        /// <summary>
        /// Computes the elapsed time of ASDR
        /// </summary>
        /// <param name="inputData">Input data</param>
        /// <param name="traceNum">Trace number</param>
        /// <param name="binWidth">Bin width (msec)</param>
        /// <returns>the Elapsed time of ASDR</returns>
        private static double[] GetFiringRateTime(InputData inputData, int traceNum, int binWidth)
        {
            // Floor drops any partial last bin whether or not the duration check ran. It uses
            // TraceDuration, not TraceDurationAnalyzed.
            var numBins = (int)Math.Floor(inputData.DataParameters.TraceDuration / binWidth);
            double[] ret = new double[numBins];
            var traceOffset = inputData.DataParameters.TraceStartTimeList[traceNum - 1];
            // Division by 2.0 keeps half a bin exact (width 25 gives 12.5, not 12). Times are bin
            // centres shifted by the trace start, e.g. start 0 and width 100 give 50, 150, ….
            var time = traceOffset + binWidth / 2.0;
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = time;
                time += binWidth;
            }

            return ret;
        }

        /// <summary>
        /// Gets the total spike histogram
        /// </summary>
        /// <param name="inputData">input data</param>
        /// <param name="traceNum">trace number</param>
        /// <param name="binWidth">bin width</param>
        /// <returns>total spike histogram data</returns>
        private static int[] GetTotalSpikeHistogram(InputData inputData, int traceNum, int binWidth)
        {
            // Uses the same bin count as GetFiringRateTime, so rates and times line up index by
            // index.
            var numBins = (int)Math.Floor(inputData.DataParameters.TraceDuration / binWidth);

            int[] totalChSpikeHistogram = new int[numBins];
            for (int i = 0; i < totalChSpikeHistogram.Length; i++)
            {
                totalChSpikeHistogram[i] = 0;
            }

            for (int i = 0; i < inputData.DataParameters.NumChannels; i++)
            {
                // Event times are binned from zero with no trace start subtracted, so they are
                // taken as relative to the trace.
                List<double> eventTime = inputData[traceNum - 1][i].EventTimeByTrace;
                int[] spikeHistogram = GetSingleChSpikeHistogram(eventTime, binWidth, numBins);
                for (int j = 0; j < numBins; j++)
                {
                    totalChSpikeHistogram[j] += spikeHistogram[j];
                }
            }
            return totalChSpikeHistogram;
        }

        /// <summary>
        /// gets the single channel spike histogram
        /// </summary>
        /// <param name="rasterData">raster data</param>
        /// <param name="binWidth">bin width</param>
        /// <param name="numBins">num bins</param>
        /// <returns>single channel spike histogram data</returns>
        private static int[] GetSingleChSpikeHistogram(List<double> rasterData, int binWidth, int numBins)
        {
            int[] spikeHistogram = new int[numBins];

            for (int i = 0; i < spikeHistogram.Length; i++)
            {
                spikeHistogram[i] = 0;
            }

            for (int i = 0; i < rasterData.Count; i++)
            {
                // Spikes past the last whole bin are ignored. With width 100 and 10 bins, 999.9
                // goes to bin 9 and 1000 is dropped.
                var index = (int)Math.Floor(rasterData[i] / binWidth);
                if (index < numBins)
                    spikeHistogram[index]++;
            }

            return spikeHistogram;
        }

        /// <summary>
        /// Calculates all channel firing rate (msec) using the total spike histogram
        /// </summary>
        /// <param name="totalChSpikeHistogram">total spike histogram</param>
        /// <param name="binWidth">bin width</param>
        /// <returns>the firing rate (msec) data</returns>
        private static double[] CalculateFiringRate(int[] totalChSpikeHistogram, int binWidth)
        {
            double[] ret = new double[totalChSpikeHistogram.Length];

            for (int i = 0; i < ret.Length; i++)
            {
                // Converts the bin width from ms to seconds, giving spikes per second summed over
                // all channels. For example, 30 spikes in a 50 ms bin give 600.
                ret[i] = totalChSpikeHistogram[i] / (binWidth * 0.001);
            }

            return ret;
        }
    }
}
