/*
 * A mutable complex number whose parts Fft reads and overwrites in place, so arrays of it act as
 * reusable transform buffers.
 */
namespace FFTCore.FFT
{
    public class Complex
    {
        private double _re;
        private double _im;

        public Complex()
        {
        }
        public Complex(double Re, double Im)
        {
            _re = Re;
            _im = Im;
        }
        public double Re
        {
            get{
                return _re;
            }
            set
            {
                _re = value;
            }
        }
        public double Im
        {
            get
            {
                return _im;
            }
            set
            {
                _im = value;
            }
        }
        /// <summary>
        /// Overwrites both parts and returns the same instance so calls can be chained.
        /// </summary>
        public Complex Set(double Re, double Im)
        {
            _re = Re;
            _im = Im;
            return this;
        }
    }
}
