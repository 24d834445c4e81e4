/*
 * Smooths a series with a centered moving average over an odd window, after CheckInputData rejects
 * even windows and series shorter than the window.
 */
using System;

namespace MultiChBurstAnalysis
{
    public static class MovingAverageFilter
    {
        public static double[] ApplyMovingAverageFilter(double[] inputData, int numPointsAveraged)
        {
            CheckInputData(inputData, numPointsAveraged);

            double[] outputData = new double[inputData.Length];

            // Positions with no full window stay NaN: for 10 inputs and a window of 5, indices 0,
            // 1, 8 and 9 are NaN.
            for (int i = 0; i < inputData.Length; i++)
                outputData[i] = Double.NaN;

            // Half-width of the window: 5 points gives 2, so each output averages the inputs from
            // i-2 to i+2.
            int arrayHalfLength = (int)((numPointsAveraged - 1) * 0.5);

            for (int i = arrayHalfLength; i < inputData.Length - arrayHalfLength; i++)
            {
                double sum = 0.0;

                for(int j = arrayHalfLength * -1; j <= arrayHalfLength; j++)
                {
                    sum += inputData[i + j];
                }

                outputData[i] = sum / numPointsAveraged;
            }

            return outputData;
        }

        private static void CheckInputData(double[] inputData, int numPointsAveraged)
        {
            // Only an odd window has a center point that lines up with index i.
            if (numPointsAveraged % 2 == 0)
            {
                throw new MCBAException("The number of bins averaged is an even number.");
            }

            if (inputData.Length < numPointsAveraged)
            {
                throw new MCBAException("The number of bins averaged is beyond the length of ASDR data.");
            }
        }
    }
}
