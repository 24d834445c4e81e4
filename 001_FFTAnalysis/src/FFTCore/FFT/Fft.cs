/*
 * A radix-2 FFT sized to the smallest power of two not below the requested sample count, plus
 * helpers that build the frequency axis and the power spectrum. Callers fill a Complex buffer with
 * SetInputToComplex, run ExecuteFFT, then turn the output into power with GetPowerSeries.
 * MakeFrequencyData and GetDeltaFreqency derive the bin spacing from the first two time stamps.
 * ExecuteFFT reorders and transforms its input buffer in place before copying it to the output, so
 * both buffers need at least DataCount non-null elements.
 */
using System;

namespace FFTCore.FFT
{
    public class Fft
    {
        /// <summary>
        /// Transform length, 1 &lt;&lt; _twoToTheN; ExecuteFFT recomputes it from the exponent, so
        /// a value set through DataCount lasts only until the next transform.
        /// </summary>
        private int _dataCount;
        private int _twoToTheN;

        public Fft(int dataCount)
        {
            // E.g. 1000 samples give exponent 10 and a length of 1024, and 1024 samples also give
            // exponent 10.
            _twoToTheN = AccommodateDataCount(dataCount);
            _dataCount = 1 << _twoToTheN;
        }
        /// <summary>
        /// 入力データ数を2^Nに変換する
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private int AccommodateDataCount(int data)
        {
            bool IsTwoToTheN;
            int num = Calcurate2ToTheN(data, out IsTwoToTheN);
            // An exact power keeps its exponent and any other count takes the next one up; 0 and 1
            // both give exponent 0 and length 1.
            return IsTwoToTheN ? num : num + 1;
        }

        public int DataCount
        {
            get
            {
                return _dataCount;
            }
            set
            {
                _dataCount = value;
            }
        }
        /// <summary>
        /// サンプリング周波数の取得
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public double GetDeltaFreqency(double[]time)
        {
            if (_dataCount == 0)
            {
                return 0.0;
            }
            // Spacing is 1/(dt·N); with dt = 0.001 and N = 1024 it is about 0.977 in reciprocal
            // time units. The time array needs at least two entries.
            double dt = time[1] - time[0];
            return 1.0/dt / _dataCount;
        }

        /// <summary>
        /// doubleの時系列データを複素数の時系列データへの変換
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="input"></param>
        public void SetInputToComplex(double[] inputData, ref Complex[] input)
        {
            // Only inputData.Length entries are written and the rest keep their earlier values, so
            // clearing the buffer first gives zero padding.
            for (int i = 0; i < inputData.Length; i++)
            {
                input[i].Re = inputData[i];
                input[i].Im = 0.0;
            }
        }

        public void Clear(Complex[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                data[i].Re = 0.0;
                data[i].Im = 0.0;
            }
        }
        /// <summary>
        /// 横軸に取る周波数のリストを作成
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public double[] MakeFrequencyData(double[] time)
        {
            if (_dataCount == 0)
            {
                return null;
            }
            double dt = time[1] - time[0];
            double df = 1.0/dt / _dataCount;
            double[] frequencyArray = new double[_dataCount];

            frequencyArray[0] = 0.0;
            // Bins are built by repeated addition from 0, so bin i equals i·df up to rounding; the
            // array covers all N bins, including the mirrored upper half.
            for (int i = 1; i < frequencyArray.Length; i++)
            {
                frequencyArray[i] = frequencyArray[i - 1] + df;
            }

            return frequencyArray;
        }
        /// <summary>
        /// パワースペクトルの取得
        /// </summary>
        /// <param name="fftResult">FFTによって得られた結果</param>
        /// <param name="isLog">log表示かどうか</param>
        /// <returns></returns>
        public double[] GetPowerSeries(Complex[] fftResult,bool isLog, ref double[] power)
        {
            if (fftResult == null || fftResult.Length == 0)
            {
                return null;
            }

            // The loop runs over power.Length, so fftResult must be at least that long; the filled
            // array is also the return value.
            for (int i = 0; i < power.Length; i++)
            {
                power[i] = GetPower(fftResult[i], isLog);
            }

            return power;
        }
        /// <summary>
        /// パワースペクトルを取得します
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isLog"></param>
        private double GetPower(Complex data, bool isLog)
        {
            double power = data.Re * data.Re + data.Im * data.Im;

            if (isLog)
            {
                // A zero bin gives negative infinity here.
                power = Math.Log10(power);
            }
            return power;
        }

        /// <summary>
        /// 引数の配列にFFT結果を詰め込む
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <param name="isInverseFFT">逆変換かどうか</param>
        public void ExecuteFFT(Complex[] input,ref Complex[] output,bool isInverseFFT)
        {
            // Recomputed from the exponent so the loops below use the power-of-two length.
            _dataCount = 1 << _twoToTheN;

            // ゼロ埋めを行う
            for (int i = 0; i < _dataCount; i++)
            {
                output[i].Re = 0.0;
                output[i].Im = 0.0;
            }

            // 逆変換かどうかで基底の計算を分ける
            double sign = isInverseFFT == true ? -1.0 : 1.0;
            int N = _dataCount;
            int N2 = N / 2;

            // The start angle is π, the twiddle step for the first stage of span 1; it halves at
            // each stage.
            double angle = 2.0 * Math.PI / 2.0;   // 基底の角度
            int jj = 0;
            double w;         // 入れ替え用
            // In-place bit-reversal reorder: jj runs through the bit-reversed partner of ii
            // (0,4,2,6,1,5,3,7 for N = 8), and the ii <= jj test swaps each pair once. The last
            // index maps to itself, so the loop stops at N - 1.
            for (int ii = 0; ii < N - 1; ii++)
            {
                if (ii <= jj)
                {
                    w = input[ii].Re;
                    input[ii].Re = input[jj].Re;
                    input[jj].Re = w;

                    w = input[ii].Im;
                    input[ii].Im = input[jj].Im;
                    input[jj].Im = w;
                }
                // Adds one to jj in reversed bit order: it clears leading set bits from the top
                // down, then sets the first clear bit.
                int kk = N2;
                while (kk <= jj)
                {
                    jj -= kk;
                    kk /= 2;
                }

                jj += kk;
            }
            double wre;     // バタフライ演算
            double wim;     // バタフライ演算
            int l1 = 1;     // 添字
            // Stage l1 = 1, 2, 4, …, N/2 combines elements l1 apart; u steps through that stage's
            // twiddle factors by repeated multiplication with (wre, wim).
            while (l1 <= N / 2)
            {
                wre = Math.Cos(angle);
                // The sign flips only the imaginary part, so the inverse uses the conjugate of the
                // forward twiddle.
                wim = Math.Sin(sign * angle);
                double ure = 1.0;
                double uim = 0.0;
                for (int kk = 0; kk < l1; kk++)
                {
                    int ii = kk;
                    while (ii < N)
                    {
                        //  バタフライ演算
                        // 対になるインデックスについて計算しておく
                        int pairIndex = ii + l1;
                        // Complex product of the paired element with the current twiddle u.
                        double xre = input[pairIndex].Re * ure - input[pairIndex].Im * uim;
                        double xim = input[pairIndex].Im * ure + input[pairIndex].Re * uim;
                        
                        // 計算結果を配列に格納する
                        input[pairIndex].Re = input[ii].Re - xre;
                        input[pairIndex].Im = input[ii].Im - xim;
                        input[ii].Re = input[ii].Re + xre;
                        input[ii].Im = input[ii].Im + xim;
                        
                        ii += 2 * l1;
                    }
                    w = wre * ure - wim * uim;
                    uim = wim * ure + wre * uim;
                    ure = w;
                }
                l1 *= 2;
                angle /= 2.0;
            }

            // The inverse is scaled by 1/N, so a forward pass followed by an inverse pass returns
            // the original values.
            for (int i = 0; i < N; i++)
            {
                if (isInverseFFT == true)
                {
                    output[i].Re = input[i].Re / N;
                    output[i].Im = input[i].Im / N;
                }
                else
                {
                    output[i].Re = input[i].Re;
                    output[i].Im = input[i].Im;
                }
            }
        }
        /// <summary>
        /// 引数より大きい最小の2^nを探します
        /// </summary>
        /// <param name="data">基準となる数値</param>
        /// <param name="IsTwoToTheN">true:2^n,false:>2^n</param>
        /// <returns>2^n=引数の時のn</returns>
        private int Calcurate2ToTheN(int data, out bool IsTwoToTheN)
        {
            IsTwoToTheN = true;
            int num = 0;
            // Counts halvings, i.e. floor(log2 data); any odd value above 1 along the way marks
            // data as not a power of two. E.g. 1000 passes through 125 and returns 9 with the flag
            // false.
            while (data > 1)
            {
                if (data % 2 != 0)//奇数でかつ1ではない場合は2べきではない
                {
                    IsTwoToTheN = false;
                }
                data >>= 1;//2で割り続ける
                num++;
            }
            return num;
        }
        /// <summary>
        /// バタフライ演算（入力配列のビット反転）
        /// </summary>
        /// <param name="arraySize">表示データ数</param>
        /// <returns>ビット反転配列</returns>
        private int[] BitScrollArray(int arraySize)
        {
            int[] resultArray = new int[arraySize];
            int round = arraySize >> 1;
            resultArray[0] = 0;

            // Builds the bit-reversed index table by doubling: each new block is the earlier
            // entries plus the current round value, giving 0,4,2,6,1,5,3,7 for size 8.
            for (int i = 1; i < arraySize; i <<= 1)
            {
                for (int j = 0; j < i; j++)
                {
                    resultArray[j + i] = resultArray[j] + round;
                }
                round >>= 1;
            }
            return resultArray;
        }

    }
}
