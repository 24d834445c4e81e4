/*
 * Computes a short-time power spectrogram. DoSTFT slides a window of WindowSize samples by
 * StepSize, removes a linear trend from each slice, applies a Hann or Hamming window, transforms
 * the slice with Fft and stores one power spectrum per slice. All per-slice work reuses buffers
 * made in the constructor, so DoFFT returns the shared _power array and DoSTFT stores a clone of
 * it. The time and frequency axes are filled only on the first DoSTFT call and kept afterwards,
 * while later calls replace PowerSpectrumList.
 */
using System.Collections.Generic;
using System.Linq;

namespace FFTCore.FFT
{
    public class STFTManager
    {
        List<double[]> _powerSpectrumList;
        double[] _frequencyAxis;
        List<double> _timeList;
        FFTConfig _config;
        Fft _fft;
        /// <summary>
        /// Reused slice buffer: GetData returns this array, and trend removal then rewrites it in
        /// place.
        /// </summary>
        double[] _trimmingData;
        double[] _window;
        double[] _windowData;
        WindowFanc _windwFanc;

        //FFTの途中で使われるインスタンス
        double[] _power;
        /// <summary>
        /// FFT buffers sized to the power-of-two length; when WindowSize is not a power of two, the
        /// tail past the window stays zero after Clear and acts as zero padding.
        /// </summary>
        Complex[] _input;
        Complex[] _output;

        /// <summary>
        /// True until the first DoSTFT finishes; it guards the one-time filling of the two axes.
        /// </summary>
        bool _isFirst;
        HamFilter _hamFilter;

        public STFTManager(FFTConfig conf)
        {
            _powerSpectrumList = new List<double[]>();
            _timeList = new List<double>();
            _config = conf;

            _fft = new Fft(_config.WindowSize);
            _trimmingData = new double[_config.WindowSize];

            _windwFanc = new WindowFanc();
            // UseHannWindow set to false selects the Hamming window.
            _window = _config.UseHannWindow ? _windwFanc.GetHannFunction(_config.WindowSize) : _windwFanc.GetHammingFunction(_config.WindowSize);

            _windowData = new double[_config.WindowSize];


            _power = new double[_fft.DataCount];
            _input = new Complex[_fft.DataCount];
            _output = new Complex[_fft.DataCount];
            // Every element is created here because Fft writes into existing Complex objects
            // instead of allocating new ones.
            for (int i = 0; i < _fft.DataCount; i++)
            {
                _input[i] = new Complex(0.0, 0.0);
                _output[i] = new Complex(0.0, 0.0);
            }

            _isFirst = true;
            _hamFilter = new HamFilter();
        }

        public List<double[]> PowerSpectrumList
        {
            get
            {
                return _powerSpectrumList;
            }
            set
            {
                _powerSpectrumList = value;
            }
        }
        public double[] FrequencyAxis
        {
            get
            {
                return _frequencyAxis;
            }
            set
            {
                _frequencyAxis = value;
            }
        }
        public double[] Time
        {
            get{
                return _timeList.ToArray();
            }
            set
            {
                // Appends to the stored time list instead of replacing it.
                _timeList.AddRange(value);
            }
        }

        public void DoSTFT(double[] time, double[] inputData)
        {
            TrendCutter trendCutter = new TrendCutter();
            if (_powerSpectrumList.Count != 0)
            {
                _powerSpectrumList.Clear();
            }
            int winSize = _config.WindowSize;
            int stepSize = _config.StepSize;
            bool useHann = _config.UseHannWindow;
            bool isLog = _config.IsLogDisplay;
            // E.g. 10000 samples, window 1024 and step 512 give (10000 - 1024) / 512 + 1 = 18
            // slices; input shorter than the window gives none.
            int length = GetLoopNumber(inputData.Length, winSize, stepSize);

            for (int i = 0; i < length; i++)
            {
                double[] data = GetData(inputData, winSize, stepSize, i);
                trendCutter.CutTrendOff(ref data);
                // The clone is needed because DoFFT returns the shared _power buffer, which the
                // next slice overwrites.
                PowerSpectrumList.Add((double[])DoFFT(_fft, data, useHann, isLog, time).Clone());
                if (_isFirst)
                {
                    // Recorded only on the first call, one time stamp per slice.
                    _timeList.Add(GetTime(time, i, stepSize, winSize));
                }
            }
            if (_isFirst)
            {
                FrequencyAxis = _fft.MakeFrequencyData(time);
                _isFirst = false;
            }
        }

        public double GetDeltaFrequency(double[] time)
        {
            return _fft.GetDeltaFreqency(time);
        }
        /// <summary>
        /// ループする回数を取得します
        /// </summary>
        /// <param name="length"></param>
        /// <param name="windowSize"></param>
        /// <param name="StepSize"></param>
        /// <returns></returns>
        private int GetLoopNumber(int length, int windowSize, int StepSize)
        {
            // A StepSize of zero throws DivideByZeroException from the integer division.
            return  length < windowSize ? 0 : (length - windowSize) / StepSize + 1;
        }

        /// <summary>
        /// 巡回回数から対応するオフセットを求めてデータを切り出します
        /// </summary>
        /// <param name="data"></param>
        /// <param name="windowSize"></param>
        /// <param name="stepSize"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private double[] GetData(double[] data, int windowSize, int stepSize, int index)
        {
            int offset = index * stepSize;

            // Slice i starts at i·stepSize, and the last slice counted by GetLoopNumber ends
            // inside the data.
            for(int i = 0; i < windowSize; i++){
                _trimmingData[i] = data[offset + i];
            }
            return _trimmingData;
        }

        /// <summary>
        /// FFTを実行し、パワースペクトルを返却します
        /// </summary>
        /// <param name="fft"></param>
        /// <param name="data"></param>
        /// <param name="useHann"></param>
        /// <param name="isLog"></param>
        /// <returns></returns>
        private double[] DoFFT(Fft fft, double[] data, bool useHann, bool isLog, double[] time)
        {
            // Both buffers are zeroed before each slice so earlier values cannot leak into the
            // padding.
            _fft.Clear(_input);
            _fft.Clear(_output);

            // The window was built with WindowSize, so the lengths match and _windowData is
            // filled.
            _windwFanc.ApplyWindowFunction(data, _window, ref _windowData);
            fft.SetInputToComplex(_windowData, ref _input);
            fft.ExecuteFFT(_input, ref _output, false);

            double dHz = fft.GetDeltaFreqency(time);
            fft.GetPowerSeries(_output, isLog, ref _power);

            if (!_config.UseHUMFilter)
            {
                return _power;
            }

            // The filter edits _power in place and returns that same array.
            return _hamFilter.CutoffHamFrq(_power, dHz, _config.HamTargetFrq);
        }

        /// <summary>
        /// 時間軸に使われる値を求めて返却する
        /// </summary>
        /// <param name="time"></param>
        /// <param name="index"></param>
        /// <param name="step"></param>
        /// <param name="windowSize"></param>
        /// <returns></returns>
        private double GetTime(double[] time, int index, int step, int windowSize)
        {
            int offset = index * step;
            int end = offset + windowSize - 1;
            // A slice's time stamp is the midpoint of its first and last sample times, e.g. 0 and
            // 1.023 give 0.5115.
            return ((time[end] - time[offset])/2.0 + time[offset]);
        }
    }
}
