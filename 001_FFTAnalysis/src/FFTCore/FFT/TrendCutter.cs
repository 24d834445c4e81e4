/*
 * Fits a least-squares straight line against the sample index and subtracts it from the data array
 * in place.
 */
namespace FFTCore.FFT
{
    public class TrendCutter
    {
        public void CutTrendOff(ref double[] data)
        {
            double a = 0.0;
            double b = 0.0;
            GetTrendCoeff(data, out a, out b);
            CutTrend(ref data,a,b);
        }

        /// <summary>
        /// トレンド関数の係数を取得
        /// </summary>
        /// <param name="data"></param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void GetTrendCoeff(double[] data, out double a, out double b)
        {
            int N = data.Length;

            double sCivi = 0.0;
            double sIndex = 0.0;
            double sData = 0.0;
            double sIndex2 = 0.0;

            for (int i = 0; i < N; i++)
            {
                sCivi += i * data[i];
                sIndex += i;
                sData += data[i];
                sIndex2 += i * i;
            }

            // Normal-equation solution for slope a and intercept b of y = a·i + b; with fewer than
            // two samples the denominator is zero and both become NaN.
            a = (N * sCivi - sIndex * sData) / (N * sIndex2 - sIndex * sIndex);
            b = (sIndex2 * sData - sCivi * sIndex) / (N * sIndex2 - sIndex * sIndex);
        }
        /// <summary>
        /// トレンド除去
        /// </summary>
        /// <param name="data"></param>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private void CutTrend(ref double[] data, double a, double b)
        {
            int N = data.Length;

            for (int i = 0; i < N; i++)
            {
                // E.g. data 1, 3, 5 fits a = 2 and b = 1 and leaves all zeros.
                data[i] = data[i] - (a * i + b);
            }
        }
    }
}
