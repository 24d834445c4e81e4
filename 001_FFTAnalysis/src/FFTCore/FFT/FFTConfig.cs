/*
 * A plain settings holder that STFTManager reads: window length and hop, Hann or Hamming window,
 * log scaling of power, and the hum frequency with its on/off switch.
 */
namespace FFTCore.FFT
{
    public class FFTConfig
    {
        /// <summary>
        /// Samples per analysis window; the FFT length is this value rounded up to a power of two.
        /// </summary>
        private int _windowSize;
        /// <summary>
        /// Samples the window moves between successive spectra; it must be positive.
        /// </summary>
        private int _stepSize;
        private bool _useHannWindow;
        private bool _isLogDisplay;
        private double _hamTargetFrq;
        private bool _useHUMFilter;

        public int WindowSize
        {
            get
            {
                return _windowSize;
            }
            set
            {
                _windowSize = value;
            }
        }

        public int StepSize
        {
            get
            {
                return _stepSize;
            }
            set
            {
                _stepSize = value;
            }
        }

        public bool UseHannWindow
        {
            get
            {
                return _useHannWindow;
            }
            set
            {
                _useHannWindow = value;
            }
        }

        public bool IsLogDisplay
        {
            get
            {
                return _isLogDisplay;
            }
            set
            {
                _isLogDisplay = value;
            }
        }

        /// <summary>
        /// Frequency, in the units of the frequency axis, whose spectral bin is replaced when
        /// UseHUMFilter is set.
        /// </summary>
        public double HamTargetFrq
        {
            get
            {
                return _hamTargetFrq;
            }
            set
            {
                _hamTargetFrq = value;
            }
        }

        public bool UseHUMFilter
        {
            get
            {
                return _useHUMFilter;
            }
            set
            {
                _useHUMFilter = value;
            }
        }
    }
}
