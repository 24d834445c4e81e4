using System.Collections.Generic;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// Firing Rate Data
    /// </summary>
    public class FiringRateData
    {
        /// <summary>
        /// Bin width
        /// </summary>
        private int m_binWidth;

        /// <summary>
        /// The total channel firing rate list 
        /// (The first dimension of the list is the trace, and the second one is the time series firing rate data)
        /// </summary>
        private List<double[]> m_totalChFiringRateList;

        /// <summary>
        /// The elapsed time list 
        /// (The first dimension of the list is the trace, and the second one is the time series)
        /// </summary>
        private List<double[]> m_elapsedTimeList;

        /// <summary>
        /// The smoothed total channel firing rate list 
        /// (The first dimension of the list is the trace, and the second one is the time series firing rate data)
        /// </summary>
        private List<double[]> m_smoothedTotalChFiringRateList;

        /// <summary>
        /// The number of bins for smoothing
        /// </summary>
        private int m_numBinsForSmoothing;

        /// <summary>
        /// Gets ot sets bin width
        /// </summary>
        public int BinWidth
        {
            set
            {
                m_binWidth = value;
            }
            get
            {
                return m_binWidth;
            }
        }

        /// <summary>
        /// Gets or sets the total channel firing rate list 
        /// (The first dimension of the list is the trace, and the second one is the time series firing rate data)
        /// </summary>
        public List<double[]> TotalChFiringRateList
        {
            set
            {
                m_totalChFiringRateList = value;
            }
            get
            {
                return m_totalChFiringRateList;
            }
        }

        /// <summary>
        /// Gets or sets the elapsed time list 
        /// (The first dimension of the list is the trace, and the second one is the time series)
        /// </summary>
        public List<double[]> ElapsedTimeList
        {
            set
            {
                m_elapsedTimeList = value;
            }
            get
            {
                return m_elapsedTimeList;
            }
        }

        /// <summary>
        /// Gets or sets the smoothed total channel firing rate list 
        /// (The first dimension of the list is the trace, and the second one is the time series firing rate data)
        /// </summary>
        public List<double[]> SmoothedTotalChFiringRateList
        {
            set
            {
                m_smoothedTotalChFiringRateList = value;
            }
            get
            {
                return m_smoothedTotalChFiringRateList;
            }
        }

        /// <summary>
        /// Gets or sets the number of bins for smoothing
        /// </summary>
        public int NumBinsForSmoothing
        {
            set
            {
                m_numBinsForSmoothing = value;
            }
            get
            {
                return m_numBinsForSmoothing;
            }
        }

        /// <summary>
        /// Averages the per-trace means over only the traces flagged in AnalyzedTraces. For
        /// example, trace means {2, NaN, 4} with flags {true, false, true} pass {2, 4} to GetMean.
        /// AnalyzedTraces must hold at least as many entries as the firing rate list, or the lookup
        /// goes out of range.
        /// </summary>
        public double MeanTotalChFiringRate
        {
            get
            {
                double[] meanTotalChFiringRateInTrace = this.GetMeanTotalChFiringRateInTrace();
                bool[] analyzedTraces = DataManager.Instance.InputData.DataParameters.AnalyzedTraces;
                List<double> meanTotalChFiringRateInTraceList = new List<double>();

                for (int i = 0; i < meanTotalChFiringRateInTrace.Length; i++)
                {
                    if (analyzedTraces[i])
                    {
                        meanTotalChFiringRateInTraceList.Add(meanTotalChFiringRateInTrace[i]);
                    }
                }

                // No trace is flagged, or there are no traces, so NaN is returned rather than
                // calling GetMean on an empty array.
                if (meanTotalChFiringRateInTraceList.Count == 0)
                {
                    return double.NaN;
                }

                return Utilities.GetMean(meanTotalChFiringRateInTraceList.ToArray());
            }
        }

        /// <summary>
        /// Recomputed from the current list on every read and returns a new array each time.
        /// </summary>
        public double[] MeanTotalChFiringRateInTrace => this.GetMeanTotalChFiringRateInTrace();

        /// <summary>
        /// Constructor
        /// </summary>
        public FiringRateData()
        {
            m_totalChFiringRateList = new List<double[]>();
            m_elapsedTimeList = new List<double[]>();
            m_smoothedTotalChFiringRateList = new List<double[]>();

            // DataManager.Instance.InputData must already be loaded when this object is built.
            // Each list gets one empty array per trace, so trace i is always at index i, even
            // before any rates are computed.
            int numTraces = DataManager.Instance.InputData.DataParameters.NumTraces;

            for (int i = 0; i < numTraces; i++)
            {
                m_totalChFiringRateList.Add(new double[0]);
                m_elapsedTimeList.Add(new double[0]);
                m_smoothedTotalChFiringRateList.Add(new double[0]);
            }
        }

        private double[] GetMeanTotalChFiringRateInTrace()
        {
            // The result has one entry per trace in the list, not only per analyzed trace, so
            // callers can index it by trace number.
            int numTraces = m_totalChFiringRateList.Count;
            double[] meanTotalChFiringRateInTrace = new double[numTraces];

            for (int i = 0; i < numTraces; i++)
            {
                double[] totalChFiringRateInTrace = m_totalChFiringRateList[i];

                // An empty array means the trace holds no rate data yet. It is marked NaN instead
                // of being averaged.
                if (totalChFiringRateInTrace.Length == 0)
                {
                    meanTotalChFiringRateInTrace[i] = double.NaN;
                }
                else
                {
                    meanTotalChFiringRateInTrace[i] = Utilities.GetMean(totalChFiringRateInTrace);
                }
            }

            return meanTotalChFiringRateInTrace;
        }
    }
}
