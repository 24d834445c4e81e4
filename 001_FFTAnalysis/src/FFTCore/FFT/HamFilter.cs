/*
 * Removes one hum line from a power spectrum in place by replacing its bin with the mean of its
 * two neighbours.
 */
using System;

namespace FFTCore.FFT
{
    public class HamFilter
    {
        public double[] CutoffHamFrq(double[] power, double dHz, double targetFrq)
        {
            // E.g. dHz ≈ 0.977 with a target of 50 gives bin round(51.2) = 51; a result of bin 0,
            // the last bin or beyond leaves the spectrum untouched.
            int targetIndex = GetTargetIndex(dHz, targetFrq);
            if (targetIndex < 1 || power.Length - 2 < targetIndex)
            {
                return power;
            }
            else
            {
                power[targetIndex] = (power[targetIndex - 1] + power[targetIndex + 1]) * 0.5;
                return power;
            }
        }
        /// <summary>
        /// ハムの除去する周波数を求める
        /// </summary>
        /// <param name="dHz"></param>
        /// <param name="targetFrq"></param>
        /// <returns></returns>
        private int GetTargetIndex(double dHz, double targetFrq)
        {
            int targetIndex = (int)Math.Round(targetFrq / dHz);

            return targetIndex;
        }
    }
}
