/*
 * Builds Hann and Hamming window tables and multiplies data by a window element by element.
 */
using System;

namespace FFTCore.FFT
{
    public class WindowFanc
    {
        /// <summary>
        /// double配列の窓関数を適応した値を返却する。
        /// dataの配列数とwindowの配列数が合致しないと失敗
        /// </summary>
        /// <param name="data"></param>
        /// <param name="window"></param>
        /// <returns></returns>
        public void ApplyWindowFunction(double[] data, double[] window, ref double[] windowApplyedData)
        {
            // Mismatched lengths return without writing, leaving the output buffer as it was.
            if (data.Length != window.Length)
            {
                return;
            }
            for (int i = 0; i < data.Length; i++)
            {
                windowApplyedData[i] = window[i] * data[i];
            }
        }

        public double[] GetHannFunction(int dataLength)
        {
            double PI = Math.PI;
            // Dividing by dataLength instead of dataLength - 1 gives the periodic form: for length
            // 4 the Hann table is 0, 0.5, 1, 0.5.
            double constD = (2.0 * PI) / dataLength;
            double[] hannValue = new double[dataLength];

            // ハン窓を作成する
            for (int i = 0; i < dataLength; i++)
            {
                hannValue[i] = 0.5 - (0.5 * Math.Cos(i * constD));
            }

            return hannValue;
        }

        public double[] GetHammingFunction(int dataLength)
        {
            double PI = Math.PI;
            double constD = (2.0 * PI) / dataLength;
            double[] hammingValue = new double[dataLength];

            // ハミング窓を作成する
            for (int i = 0; i < dataLength; i++)
            {
                // Same shape as Hann but with coefficients 0.54 and 0.46, so the ends sit at 0.08
                // instead of 0.
                hammingValue[i] = 0.54 - (0.46 * Math.Cos(i * constD));
            }

            return hammingValue;
        }
    }
}
