using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Data;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// Batch Export Manager class
    /// </summary>
    public class BatchExportManager
    {
        /* **********************************************
         * export Settings
         * **********************************************/
        /// <summary>
        /// Folder path
        /// </summary>
        private string m_saveFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

        /// <summary>
        /// Export Trace Mode
        /// </summary>
        private ExportTraceMode m_exportTraceMode;

        /// <summary>
        /// Save image format
        /// </summary>
        private string m_imageFormat = "emf";

        /// <summary>
        /// The select chart image to save
        /// </summary>
        private bool m_isChartImageSaved;

        /// <summary>
        /// Chart image file postfix
        /// </summary>
        private string m_chartImagePostfix = "Spike events";

        /// <summary>
        /// The select ASDR to save
        /// </summary>
        private bool m_isASDRSaved;

        /// <summary>
        /// ASDR file postfix
        /// </summary>
        private string m_asdrPostfix = "Chart";

        /// <summary>
        /// The select burst traces to save
        /// </summary>
        private bool m_isBurstTraceSaved;

        /// <summary>
        /// Burst traces file postfix
        /// </summary>
        private string m_burstTracePostfix = "Burst";

        /// <summary>
        /// The select summary results to save
        /// </summary>
        private bool m_isSummaryResultsSaved;

        /// <summary>
        /// Summary results file postfix
        /// </summary>
        private string m_summaryResultsPostfix = "Summary values";

        /// <summary>
        /// The select individual results to save
        /// </summary>
        private bool m_isIndividualResultsSaved;

        /// <summary>
        /// Individual results file postfix
        /// </summary>
        private string m_individualResultsPostfix = "Individual values";

        /// <summary>
        /// The select details to save
        /// </summary>
        private bool m_isDetailsSaved;

        /// <summary>
        /// Details file postfix
        /// </summary>
        private string m_detailPostfix = "Details";

        /// <summary>
        /// analysis parameters
        /// </summary>
        private int m_binWidth;
        /// <summary>
        /// Used only when chart images are regenerated for each trace in the non-Single modes.
        /// </summary>
        private DetectionMethod m_detectionMethod;
        private double m_highThreshold;
        private double m_lowThreshold;

        /// <summary>
        /// Gets or sets the folder path to save
        /// </summary>
        public string SaveFolderPath
        {
            get { return m_saveFolderPath; }
            set { m_saveFolderPath = value; }
        }

        /// <summary>
        /// Gets or sets the export trace mode
        /// </summary>
        public ExportTraceMode ExportTraceMode
        {
            get { return m_exportTraceMode; }
            set { m_exportTraceMode = value; }
        }

        /// <summary>
        /// Gets or sets the image format to save (emf/jpg/png/bmp)
        /// </summary>
        public string ImageFormat
        {
            get { return m_imageFormat; }
            set { m_imageFormat = value; }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether to save chart image data
        /// </summary>
        public bool IsChartImageSaved
        {
            get { return m_isChartImageSaved; }
            set { m_isChartImageSaved = value; }
        }

        /// <summary>
        /// Gets or sets the chart image file postfix
        /// </summary>
        public string ChartImagePostfix
        {
            get { return m_chartImagePostfix; }
            set { m_chartImagePostfix = value; }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether to save average spike data rate (ASDR)
        /// </summary>
        public bool IsASDRSaved
        {
            get { return m_isASDRSaved; }
            set { m_isASDRSaved = value; }
        }

        /// <summary>
        /// Gets or sets the ASDF file postfix
        /// </summary>
        public string AsdrPostfix
        {
            get { return m_asdrPostfix; }
            set { m_asdrPostfix = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to save burst traces
        /// </summary>
        public bool IsBurstTraceSaved
        {
            get { return m_isBurstTraceSaved; }
            set { m_isBurstTraceSaved = value; }
        }

        /// <summary>
        /// Gets or sets the burst traces file postfix
        /// </summary>
        public string BurstTracePostfix
        {
            get { return m_burstTracePostfix; }
            set { m_burstTracePostfix = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to save summary results
        /// </summary>
        public bool IsSummaryResultsSaved
        {
            get { return m_isSummaryResultsSaved; }
            set { m_isSummaryResultsSaved = value; }
        }

        /// <summary>
        /// Gets or sets the summary results file postfix
        /// </summary>
        public string SummaryResultsPostfix
        {
            get { return m_summaryResultsPostfix; }
            set { m_summaryResultsPostfix = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to save indivisual results
        /// </summary>
        public bool IsIndividualResultsSaved
        {
            get { return m_isIndividualResultsSaved; }
            set { m_isIndividualResultsSaved = value; }
        }

        /// <summary>
        /// Gets or sets the individual results file postfix
        /// </summary>
        public string IndividualResultsPostfix
        {
            get { return m_individualResultsPostfix; }
            set { m_individualResultsPostfix = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to save details
        /// </summary>
        public bool IsDetailsSaved
        {
            get { return m_isDetailsSaved; }
            set { m_isDetailsSaved = value; }
        }

        /// <summary>
        /// Gets or sets the details file postfix
        /// </summary>
        public string DetailPostfix
        {
            get { return m_detailPostfix; }
            set { m_detailPostfix = value; }
        }

        /// <summary>
        /// Gets a value indicating whether no export items are selected
        /// </summary>
        public bool IsNoSelection
        {
            // True only when all six export flags are false.
            get { return CheckSelections(); }
        }

        /// <summary>
        /// Gets or sets the bin width
        /// </summary>
        public int BinWidth
        {
            get { return m_binWidth; }
            set { m_binWidth = value; }
        }

        /// <summary>
        /// Gets or sets the burst detection method
        /// </summary>
        public DetectionMethod DetectionMethod
        {
            get { return m_detectionMethod; }
            set { m_detectionMethod = value; }
        }

        /// <summary>
        /// Gets or sets the high threshold
        /// </summary>
        public double HighThreshold
        {
            get { return m_highThreshold; }
            set { m_highThreshold = value; }
        }

        /// <summary>
        /// Gets or sets the low threshold
        /// </summary>
        public double LowThreshold
        {
            get { return m_lowThreshold; }
            set { m_lowThreshold = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BatchExportManager"/> class.
        /// </summary>
        public BatchExportManager()
        {

        }

        /// <summary>
        /// Saves the results
        /// </summary>
        /// <param name="mainForm">MainForm instance</param>
        /// <param name="dataFileName">Data file name</param>
        /// <returns>0: succeeded, non-zero: failed</returns>
        public int SaveResults(MainForm mainForm, string folderPath, string dataFileName)
        {
            // Returns 1 before any file is written when burst or firing-rate data is missing. The
            // writers throw MCBAException instead of returning a code, so files written before the
            // failure remain. Output goes to the folderPath argument, and SaveFolderPath is not
            // read here.
            if (DataManager.Instance.BurstData == null || DataManager.Instance.FiringRateData == null)
            {
                Utilities.ShowWariningMessage("There is no results data.");
                return 1;
            }

            if (m_isChartImageSaved)
            {
                SaveChartImage(mainForm, folderPath, dataFileName);
            }

            if (m_isASDRSaved)
            {
                SaveASDR(mainForm, folderPath, dataFileName);
            }

            if (m_isBurstTraceSaved)
            {
                SaveBursts(mainForm, folderPath, dataFileName);
            }

            if (m_isSummaryResultsSaved)
            {
                SaveSummaryResults(mainForm, folderPath, dataFileName);
            }

            if (m_isIndividualResultsSaved)
            {
                SaveIndividualResults(mainForm, folderPath, dataFileName);
            }

            if (m_isDetailsSaved)
            {
                SaveDetails(mainForm, folderPath, dataFileName);
            }

            return 0;
        }

        /// <summary>
        /// Saves the chart image
        /// </summary>
        /// <param name="mainForm">MainForm</param>
        /// <param name="folderPath">folder path</param>
        /// <param name="dataFileName">Data file name</param>
        private void SaveChartImage(MainForm mainForm, string folderPath, string dataFileName)
        {
            ChartMaker chartMaker = new ChartMaker();
            // Single saves the form currently shown in MainForm. AllInEach and AllInOne both
            // produce one image per trace.
            if (m_exportTraceMode == ExportTraceMode.Single)
            {
                var chartFileName = dataFileName + m_chartImagePostfix + "." + m_imageFormat;
                var chartFilePath = Path.Combine(folderPath, chartFileName);
                chartMaker.SaveChartAsImage(mainForm.RasterAndFiringRateForm, chartFilePath);
            }
            else
            {
                // Trace numbers are 1-based throughout this class.
                var numTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
                for (int i = 1; i <= numTraces; i++)
                {
                    RasterAndFiringRateForm form = new RasterAndFiringRateForm();
                    chartMaker.DrawRasterPlotAndFiringRateChart(form, i, m_binWidth, m_detectionMethod, m_highThreshold, m_lowThreshold);

                    // The form is shown and updated so the chart has been drawn before its axis
                    // limits are read and the image is saved.
                    form.Show();
                    form._rasterAndFiringRateChart.Update();
                    form.Visible = true;

                    // to avoid error
                    var firingRateChartArea = form._rasterAndFiringRateChart.ChartAreas[ConstProvider.FIRING_RATE_CHART_NAME];
                    // Both limits at 0 give an empty Y range. Setting the maximum to 1 gives the
                    // axis a non-zero span.
                    if (firingRateChartArea.AxisY.Minimum == 0 && firingRateChartArea.AxisY.Maximum == 0)
                    {
                        firingRateChartArea.AxisY.Maximum = 1;
                    }

                    // The secondary Y axis is set to the primary's limits so both scales line up
                    // in the saved image.
                    firingRateChartArea.AxisY2.Minimum = firingRateChartArea.AxisY.Minimum;
                    firingRateChartArea.AxisY2.Maximum = firingRateChartArea.AxisY.Maximum;
                    form._rasterAndFiringRateChart.Update();

                    // for getting the same size as the raster and firing rate form
                    if (mainForm.RasterAndFiringRateForm != null)
                    {
                        // Without an open RasterAndFiringRateForm, the image keeps the new form's
                        // default size.
                        form.Width = mainForm.RasterAndFiringRateForm.Width;
                        form.Height = mainForm.RasterAndFiringRateForm.Height;
                    }

                    // saves the image
                    var chartFileName = dataFileName + "_" + i.ToString("d3") + "_" + m_chartImagePostfix + "." + m_imageFormat;
                    var chartFilePath = Path.Combine(folderPath, chartFileName);
                    chartMaker.SaveChartAsImage(form, chartFilePath);

                    // Each trace gets its own form, which is disposed once its image is saved.
                    form.Dispose();
                }
            }
        }

        /// <summary>
        /// Saves the ASDR
        /// </summary>
        /// <param name="mainForm">mainForm instance</param>
        /// <param name="folderPath">folder path</param>
        /// <param name="dataFileName">Data file name</param>
        private void SaveASDR(MainForm mainForm, string folderPath, string dataFileName)
        {
            if (m_exportTraceMode == ExportTraceMode.Single)
            {
                var asdrFileName = dataFileName + m_asdrPostfix + ".csv";
                var asdrFilePath = Path.Combine(folderPath, asdrFileName);
                // Single exports only the trace selected in SettingsForm.
                mainForm.RasterAndFiringRateForm.saveASDRAsCSV(asdrFilePath, mainForm.SettingsForm.TraceNumber);
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInEach)
            {
                var numTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
                for (int i = 1; i <= numTraces; i++)
                {
                    var asdrFileName = dataFileName + "_" + i.ToString("d3") + "_" + m_asdrPostfix + ".csv";
                    var asdrFilePath = Path.Combine(folderPath, asdrFileName);
                    mainForm.RasterAndFiringRateForm.saveASDRAsCSV(asdrFilePath, i);
                }
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInOne)
            {
                SaveASDRAsAllInOne(folderPath, dataFileName);
            }
        }

        /// <summary>
        /// Saves the ASDR as all in one format
        /// </summary>
        /// <param name="folderPath">folder path</param>
        /// <param name="dataFileName">Data file name</param>
        private void SaveASDRAsAllInOne(string folderPath, string dataFileName)
        {
            try
            {
                // This shares its file name with the Single-mode ASDR file; only the contents
                // differ.
                var asdrFileName = dataFileName + m_asdrPostfix + ".csv";
                var asdrFilePath = Path.Combine(folderPath, asdrFileName);
                // append is false, so an existing file is overwritten.
                using (StreamWriter sw = new StreamWriter(asdrFilePath, false))
                {
                    List<string[]> outputData = GetASDRStrList();
                    for (int i = 0; i < outputData.Count; i++)
                    {
                        string[] items = outputData[i];
                        var line = string.Join(",", items);
                        sw.WriteLine(line);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including while writing rows, is reported with this one message,
                // and the original exception is dropped.
                throw new MCBAException("Cannot create a file.");
            }
        }

        /// <summary>
        /// Gets the ASDR string list
        /// </summary>
        /// <returns>the ASDR string list</returns>
        private List<string[]> GetASDRStrList()
        {
            List<string[]> asdrStrList = new List<string[]>();

            // Header row written once; all traces follow it in the same two columns.
            string[] items = new string[2];
            items[0] = "time (ms)";
            items[1] = "ASDR (spikes/s)";
            asdrStrList.Add(items);

            for (int traceNum = 1; traceNum <= DataManager.Instance.InputData.DataParameters.NumTraces; traceNum++)
            {
                double[] smoothedFiringRateData = DataManager.Instance.FiringRateData.SmoothedTotalChFiringRateList[traceNum - 1];

                var timeData = DataManager.Instance.FiringRateData.ElapsedTimeList[traceNum - 1];
                for (int i = 0; i < smoothedFiringRateData.Length; i++)
                {
                    items = new string[2];
                    // Invariant culture keeps '.' as the decimal mark so values never add commas
                    // to the CSV. timeData must have at least as many entries as the rate data.
                    items[0] = timeData[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
                    items[1] = double.IsNaN(smoothedFiringRateData[i]) ? string.Empty : smoothedFiringRateData[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
                    asdrStrList.Add(items);
                }
                // A row of two nulls is joined as "," and gives a blank line between traces.
                asdrStrList.Add(new string[2]);
            }

            return asdrStrList;
        }

        /// <summary>
        /// Saves the detected burst events
        /// </summary>
        /// <param name="mainForm">mainForm instance</param>
        /// <param name="folderPath">folder path</param>
        /// <param name="dataFileName">Data file name</param>
        private void SaveBursts(MainForm mainForm, string folderPath, string dataFileName)
        {
            if (m_exportTraceMode == ExportTraceMode.Single)
            {
                var burstFileName = dataFileName + m_burstTracePostfix + ".csv";
                var burstFilePath = Path.Combine(folderPath, burstFileName);
                // Bin width comes from SettingsForm here, not from BinWidth.
                DataManager.Instance.BurstEventExtractor.SaveBurstEventsAsCSV(burstFilePath, new int[]{ mainForm.SettingsForm.TraceNumber }, mainForm.SettingsForm.BinWidth);
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInEach)
            {
                var numTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
                for (int i = 1; i <= numTraces; i++)
                {
                    var burstFileName = dataFileName + "_" + i.ToString("d3") + "_" + m_burstTracePostfix + ".csv";
                    var burstFilePath = Path.Combine(folderPath, burstFileName);
                    DataManager.Instance.BurstEventExtractor.SaveBurstEventsAsCSV(burstFilePath, new int[] { i }, mainForm.SettingsForm.BinWidth);
                }
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInOne)
            {
                var burstFileName = dataFileName + m_burstTracePostfix + ".csv";
                var burstFilePath = Path.Combine(folderPath, burstFileName);
                var totalNumTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
                int[] traceList = new int[totalNumTraces];
                for (int i = 0; i < traceList.Length; i++)
                {
                    traceList[i] = i + 1;
                }
                DataManager.Instance.BurstEventExtractor.SaveBurstEventsAsCSV(burstFilePath, traceList, mainForm.SettingsForm.BinWidth);
            }
        }

        /// <summary>
        /// Saves summary results
        /// </summary>
        /// <param name="mainForm">MainForm instance</param>
        /// <param name="folderPath">folder path</param>
        /// <param name="dataFileName">Data file name</param>
        private void SaveSummaryResults(MainForm mainForm, string folderPath, string dataFileName)
        {
            SummaryData summaryData = new SummaryData();
            System.Data.DataTable dataTable = new System.Data.DataTable();

            // The table gets five generic columns, Column0 to Column4, before
            // CreateSummaryResultsTable adds rows.
            for (int i = 0; i < 5; i++)
            {
                dataTable.Columns.Add("Column" + i.ToString());
            }

            if (m_exportTraceMode == ExportTraceMode.Single)
            {
                var summaryFileName = dataFileName + m_summaryResultsPostfix + ".csv";
                var summaryFilePath = Path.Combine(folderPath, summaryFileName);
                summaryData.CreateSummaryResultsTable(dataTable, new int[] { mainForm.SettingsForm.TraceNumber }, false);
                SaveResultsAsCSV(summaryFilePath, dataTable);
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInEach)
            {
                var numTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
                for (int i = 1; i <= numTraces; i++)
                {
                    var summaryFileName = dataFileName + "_" + i.ToString("d3") + "_" + m_summaryResultsPostfix + ".csv";
                    var summaryFilePath = Path.Combine(folderPath, summaryFileName);

                    // Clear drops the previous trace's rows but keeps the five columns, so one
                    // table serves every trace.
                    dataTable.Clear();
                    summaryData.CreateSummaryResultsTable(dataTable, new int[] { i }, false);
                    SaveResultsAsCSV(summaryFilePath, dataTable);
                }
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInOne)
            {
                var summaryFileName = dataFileName + m_summaryResultsPostfix + ".csv";
                var summaryFilePath = Path.Combine(folderPath, summaryFileName);
                var totalNumTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
                int[] traceList = new int[totalNumTraces];
                for (int i = 0; i < traceList.Length; i++)
                {
                    traceList[i] = i + 1;
                }
                summaryData.CreateSummaryResultsTable(dataTable, traceList, false);
                SaveResultsAsCSV(summaryFilePath, dataTable);
            }
        }

        /// <summary>
        /// Saves individual results
        /// </summary>
        /// <param name="mainForm">MainForm instance</param>
        /// <param name="folderPath">folder path</param>
        /// <param name="dataFileName">Data file name</param>
        private void SaveIndividualResults(MainForm mainForm, string folderPath, string dataFileName)
        {
            SummaryData summaryData = new SummaryData();
            System.Data.DataTable dataTable = new System.Data.DataTable();

            if (m_exportTraceMode == ExportTraceMode.Single)
            {
                var individualFileName = dataFileName + m_individualResultsPostfix + ".csv";
                var individualFilePath = Path.Combine(folderPath, individualFileName);
                summaryData.CreateIndividualResultsTable(dataTable, new int[] { mainForm.SettingsForm.TraceNumber }, false);
                SaveResultsAsCSV(individualFilePath, dataTable);
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInEach)
            {
                var numTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
                for (int i = 1; i <= numTraces; i++)
                {
                    var individualFileName = dataFileName + "_" + i.ToString("d3") + "_" + m_individualResultsPostfix + ".csv";
                    var individualFilePath = Path.Combine(folderPath, individualFileName);

                    // A new table for each trace, so no rows or columns carry over from the
                    // previous trace.
                    dataTable = new System.Data.DataTable();
                    summaryData.CreateIndividualResultsTable(dataTable, new int[] { i }, false);
                    SaveResultsAsCSV(individualFilePath, dataTable);
                }
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInOne)
            {
                var individualFileName = dataFileName + m_individualResultsPostfix + ".csv";
                var individualFilePath = Path.Combine(folderPath, individualFileName);
                var totalNumTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
                int[] traceList = new int[totalNumTraces];
                for (int i = 0; i < traceList.Length; i++)
                {
                    traceList[i] = i + 1;
                }
                summaryData.CreateIndividualResultsTable(dataTable, traceList, false);
                SaveResultsAsCSV(individualFilePath, dataTable);
            }
        }

        /// <summary>
        /// Saves detail results
        /// </summary>
        /// <param name="mainForm">MainForm instance</param>
        /// <param name="folderPath">folder path</param>
        /// <param name="dataFileName">Data file name</param>
        private void SaveDetails(MainForm mainForm, string folderPath, string dataFileName)
        {
            if (m_exportTraceMode == ExportTraceMode.Single)
            {
                var detailFileName = dataFileName + m_detailPostfix + ".csv";
                var detailFilePath = Path.Combine(folderPath, detailFileName);
                SaveDetailsAsCSV(detailFilePath, new int[] { mainForm.SettingsForm.TraceNumber });
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInEach)
            {
                var numTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
                for (int i = 1; i <= numTraces; i++)
                {
                    var detailFileName = dataFileName + "_" + i.ToString("d3") + "_" + m_detailPostfix + ".csv";
                    var detailFilePath = Path.Combine(folderPath, detailFileName);
                    SaveDetailsAsCSV(detailFilePath, new int[] { i });
                }
            }
            else if (m_exportTraceMode == ExportTraceMode.AllInOne)
            {
                var detailFileName = dataFileName + m_detailPostfix + ".csv";
                var detailFilePath = Path.Combine(folderPath, detailFileName);
                var totalNumTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
                int[] traceList = new int[totalNumTraces];
                for (int i = 0; i < traceList.Length; i++)
                {
                    traceList[i] = i + 1;
                }
                SaveDetailsAsCSV(detailFilePath, traceList);
            }
        }

        /// <summary>
        /// Saves the sorted burst results
        /// </summary>
        /// <param name="filePath">file path to save</param>
        /// <param name="traceList">trace list for spike extraction</param>
        private void SaveDetailsAsCSV(string filePath, int[] traceList)
        {
            try
            {
                // Rows from GetSortedBurstSpikes are joined with commas as they are, without
                // quoting.
                using (StreamWriter sw = new StreamWriter(filePath, false))
                {
                    List<string[]> outputData = DataManager.Instance.BurstData.GetSortedBurstSpikes(traceList);
                    for (int i = 0; i < outputData.Count; i++)
                    {
                        string[] items = outputData[i];
                        var line = string.Join(",", items);
                        sw.WriteLine(line);
                    }
                }
            }
            catch (Exception)
            {
                throw new MCBAException("Cannot create a file.");
            }
        }

        /// <summary>
        /// Checks the export checking boxes
        /// </summary>
        /// <returns>true if no item is selected; false otherwise</returns>
        private bool CheckSelections()
        {
            if (m_isChartImageSaved || m_isASDRSaved || m_isBurstTraceSaved || m_isSummaryResultsSaved || m_isIndividualResultsSaved || m_isDetailsSaved)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Saves results as csv
        /// </summary>
        /// <param name="filePath">file path to save</param>
        /// <param name="dataTable">data table to save</param>
        private void SaveResultsAsCSV(string filePath, System.Data.DataTable dataTable)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(filePath, false))
                {
                    List<string[]> outputData = GetStrDataList(dataTable);
                    for (int i = 0; i < outputData.Count; i++)
                    {
                        string[] items = outputData[i];
                        var line = string.Join(",", items);
                        sw.WriteLine(line);
                    }
                }
            }
            catch (Exception)
            {
                throw new MCBAException("Cannot create a file.");
            }
        }

        /// <summary>
        /// Gets the string data list from a data table
        /// </summary>
        /// <param name="dataTable">a data table</param>
        /// <returns>string data list</returns>
        private List<string[]> GetStrDataList(System.Data.DataTable dataTable)
        {
            List<string[]> outputData = new List<string[]>();

            foreach (System.Data.DataRow row in dataTable.Rows)
            {
                string[] items = new string[dataTable.Columns.Count];
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    var ret = row[i].ToString();
                    // Carriage returns become spaces so a multi-line cell does not split its CSV
                    // row. DBNull cells give empty strings.
                    if (ret.Contains("\r"))
                    {
                        ret = ret.Replace("\r", " ");
                    }
                    items[i] = ret;
                }
                outputData.Add(items);
            }

            return outputData;
        }

        /// <summary>
        /// Checks whether the export files exists in the specified folder.
        /// </summary>
        /// <param name="folderPath">Folder path</param>
        /// <param name="dataFileName">Data file name</param>
        /// <returns>true if the specified file exists; false otherwise</returns>
        public bool CheckIfFileExists(MainForm mainForm, string folderPath, string dataFileName)
        {

            // Returns true when no target file exists, or when the user agreed and deletion went
            // through. Returns false if the user declines or a file is open. The list covers all
            // six outputs whatever is selected, so agreeing removes matching files of unselected
            // types as well.
            List<string> filePathList = GetFileNameList(folderPath, dataFileName);
            for (int i = 0; i < filePathList.Count; i++)
            {
                string filePath = filePathList[i];
                // The user is asked once, at the first existing file found.
                if (File.Exists(filePath))
                {
                    var message = "Some files in the export folder have the same file names as those of the batch export files. Is it OK to delete those files before saving?";
                    var result = MessageBox.Show(mainForm, message, "Is it OK to delete the files before saving?",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        // delete
                        return DeleteFiles(mainForm, filePathList);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes the files in the export folder
        /// </summary>
        /// <param name="filePathList">file path list</param>
        private bool DeleteFiles(MainForm mainForm, List<string> filePathList)
        {
            // Lock state is checked for every file before any deletion, so either all existing
            // files are removed or none are. File.Delete can still throw afterwards.
            if (!CheckFileOpen(filePathList))
            {
                var message = "Some of the files in the export folder are open. Please close those files before saving.";
                MessageBox.Show(mainForm, message, "Some files are open", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            for (int i = 0; i < filePathList.Count; i++)
            {
                string filePath = filePathList[i];
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether files to be deleted are open or not
        /// </summary>
        /// <param name="filePathList">file path list</param>
        /// <returns>true if no files are open; false otherwise</returns>
        private bool CheckFileOpen(List<string> filePathList)
        {

            for (int i = 0; i < filePathList.Count; i++)
            {
                string filePath = filePathList[i];
                if (File.Exists(filePath) && IsFileLocked(filePath))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether the specified file is locked (open)
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <returns>true if the specified file is locked; false otherwise</returns>
        private bool IsFileLocked(string filePath)
        {
            FileStream fs = null;
            try
            {
                // An exclusive read/write open fails if another process has the file open.
                fs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch
            {
                // Any failure to open counts as locked, including access denied.
                return true;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            return false;
        }

        /// <summary>
        /// Gets this app images and export file name list.
        /// </summary>
        /// <returns>list those file names</returns>
        private List<string> GetFileNameList(string folderPath, string dataFileName)
        {
            List<string> fileNameList = new List<string>();

            // Example: data name "rec", trace 7, burst output gives "rec_007_Burst.csv" in
            // AllInEach. Single and AllInOne use "recBurst.csv", with no separator.
            if (m_exportTraceMode == ExportTraceMode.AllInEach)
            {
                var totalNumTraces = DataManager.Instance.InputData.DataParameters.NumTraces;
                for (int traceNum = 1; traceNum <= totalNumTraces; traceNum++)
                {
                    fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + m_chartImagePostfix + "." + m_imageFormat));
                    fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + m_asdrPostfix + ".csv"));
                    fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + m_burstTracePostfix + ".csv"));
                    fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + m_summaryResultsPostfix + ".csv"));
                    fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + m_individualResultsPostfix + ".csv"));
                    fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + m_detailPostfix + ".csv"));
                }
            }
            else
            {
                // Single and AllInOne write to the same names, so both are checked against this
                // one set.
                fileNameList.Add(Path.Combine(folderPath, dataFileName + m_chartImagePostfix + "." + m_imageFormat));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + m_asdrPostfix + ".csv"));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + m_burstTracePostfix + ".csv"));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + m_summaryResultsPostfix + ".csv"));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + m_individualResultsPostfix + ".csv"));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + m_detailPostfix + ".csv"));
            }

            // remove the current data file in the deleteion list
            var currentDataFilePath = DataManager.Instance.InputData.FilePath;
            // Walking backwards keeps removal from shifting entries that have not been checked
            // yet.
            for (int i = fileNameList.Count - 1; i >= 0; i--)
            {
                // Case-sensitive ordinal comparison keeps the loaded data file off the deletion
                // list when an export name equals it.
                if (fileNameList[i].Equals(currentDataFilePath))
                    fileNameList.Remove(fileNameList[i]);
            }
            return fileNameList;
        }
    }
}
