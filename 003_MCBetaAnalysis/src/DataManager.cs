using System;
using System.Windows.Forms;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// Data manager class
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Single instance
        /// </summary>
        private static DataManager instance;

        /// <summary>
        /// Input data
        /// </summary>
        private InputData m_inputData;

        /// <summary>
        /// The total channel firing rate data
        /// </summary>
        private FiringRateData m_firingRateData;

        // burst data
        private BurstDataClass m_burstData;

        // chart display parameters list
        private ChartDisplayParams[] m_chartDisplayParamsList;

        // summary data
        private SummaryData m_summaryData;

        /// <summary>
        /// The burst event extractor
        /// </summary>
        private BurstEventExtractor m_burstEventExtractor;

        /// <summary>
        /// The batch export manager
        /// </summary>
        private BatchExportManager m_BatchExportManager;

        /// <summary>
        /// Gets DataManager instance
        /// </summary>
        public static DataManager Instance
        {
            // Created on the first read and reused afterwards. With the private constructor, this
            // is the only way to get an instance, so every caller shares these fields as common
            // analysis state.
            get
            {
                if (instance == null)
                {
                    instance = new DataManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Gets or sets input data
        /// </summary>
        public InputData InputData
        {
            set
            {
                // Each property starts as null until something sets it. Callers such as
                // FiringRateCalculator create the object on demand.
                m_inputData = value;
            }
            get
            {
                return m_inputData;
            }
        }

        /// <summary>
        /// Gets or sets the total channel firing rate data
        /// </summary>
        public FiringRateData FiringRateData
        {
            set
            {
                m_firingRateData = value;
            }
            get
            {
                return m_firingRateData;
            }
        }

        /// <summary>
        /// Gets or sets burst data
        /// </summary>
        public BurstDataClass BurstData
        {
            set
            {
                m_burstData = value;
            }
            get
            {
                return m_burstData;
            }
        }

        /// <summary>
        /// Gets or sets chart display parameters list
        /// </summary>
        public ChartDisplayParams[] ChartDisplayParamsList
        {
            set
            {
                // Arrays are reference types, so this stores the caller's array itself. Later
                // edits to its elements are seen through this property.
                m_chartDisplayParamsList = value;
            }

            get
            {
                return m_chartDisplayParamsList;
            }
        }

        /// <summary>
        /// Gets or sets summary data
        /// </summary>
        public SummaryData SummaryData
        {
            set
            {
                m_summaryData = value;
            }

            get
            {
                return m_summaryData;
            }
        }

        /// <summary>
        /// Gets or sets the bursst event setractor
        /// </summary>
        public BurstEventExtractor BurstEventExtractor
        {
            set
            {
                m_burstEventExtractor = value;
            }
            get
            {
                return m_burstEventExtractor;
            }
        }

        /// <summary>
        /// Gets or sets the batch export manager
        /// </summary>
        public BatchExportManager BatchExportManager
        {
            set
            {
                m_BatchExportManager = value;
            }
            get
            {
                return m_BatchExportManager;
            }
        }

        /// <summary>
        /// Private constructr
        /// </summary>
        private DataManager()
        {

        }
    }
}
