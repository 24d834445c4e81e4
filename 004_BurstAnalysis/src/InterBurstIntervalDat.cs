/*
 * Holds a Time list and an Ibi list, both created empty by the constructor so callers can append
 * straight away; the setters swap in a whole list.
 */
using System.Collections.Generic;
namespace Burst_Analysis
{
    public class InterBurstIntervalDat
    {

        #region "properties"
        private List<double> _time;
        public List<double> Time
        {
            get { return _time; }
            set { _time = value; }
        }

        private List<double> _ibi;
        public List<double> Ibi
        {
            get { return _ibi; }
            set { _ibi = value; }
        }
        #endregion

        public InterBurstIntervalDat()
        {
            _time = new List<double>();
            _ibi = new List<double>();
        }
    }
}
