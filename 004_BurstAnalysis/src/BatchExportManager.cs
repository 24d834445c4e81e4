/*
 * Holds the batch export settings and writes the selected results of the loaded traces to disk as
 * chart images and CSV files. SaveResults checks that trace data exists, then runs the image
 * savers, the chart CSV savers and the information saver, in that order, for each flag that is
 * set. Every saver branches on the export trace mode; images are written once per trace in every
 * mode except SingleTrace. CheckIfFileExists lists every name an export could produce, deletes
 * existing ones once the user agrees, and reports whether saving may go ahead.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;

using Burst_Analysis.data;

namespace Burst_Analysis
{
    public class BatchExportManager
    {
        /// <summary>
        /// Owner used for the data check, the selected channel, the trace count and the information
        /// table. The save methods also take a MainForm argument and read trace data and chart
        /// forms from that one.
        /// </summary>
        MainForm m_mainForm;

        /// <summary>
        /// Defaults to the user's Personal (My Documents) folder until the dialog sets another.
        /// </summary>
        string m_saveFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        ExportTraceMode m_exportTraceMode;

        /// <summary>
        /// Stored without a leading dot and appended after '.' to form the extension that
        /// SaveChartImage matches on.
        /// </summary>
        string m_imageFormat = "emf";

        /// <summary>
        /// One flag per output; all start false, so a new manager exports nothing until the dialog
        /// sets them.
        /// </summary>
        bool m_isSpikesImageSaved = false;
        bool m_isNumBurstsImageSaved = false;
        bool m_isNumSpikesImageSaved = false;
        bool m_isIBIImageSaved = false;
        bool m_isDurationImageSaved = false;

        bool m_isNumBurstsSaved = false;
        bool m_isNumSpikesSaved = false;
        bool m_isIBISaved = false;
        bool m_isDurationSaved = false;
        bool m_isInformationSaved = false;

        /// <summary>
        /// Postfixes are appended straight to the data file name with no separator in unnumbered
        /// names, so data file 'rec' gives 'recSpike events.emf'. In per-trace names they follow
        /// '_NNN_'. Image and CSV postfixes share default texts, and only the extension tells those
        /// files apart.
        /// </summary>
        string m_spikesImagePostfix = "Spike events";
        string m_numBurstsImagePostfix = "Number of bursts in a trace";
        string m_numSpikesImagePostfix = "Number of spikes in a burst";
        string m_ibiImagePostfix = "Inter-burst interval";
        string m_durationImagePostfix = "Duration of a burst";

        string m_numBurstsPostfix = "Number of bursts in a trace";
        string m_numSpikesPostfix = "Number of spikes in a burst";
        string m_ibiPostfix = "Inter-burst interval";
        string m_durationPostfix = "Duration of a burst";
        string m_informationPostfix = "All";

        public string SaveFolderPath { get { return this.m_saveFolderPath;  } set { this.m_saveFolderPath = value; } }
        public ExportTraceMode ExportTraceMode { get { return this.m_exportTraceMode; } set { this.m_exportTraceMode = value; } }
        public string ImageFormat { get { return this.m_imageFormat; } set { this.m_imageFormat = value; } }

        public bool IsSpikesImageSaved { get { return this.m_isSpikesImageSaved; } set { this.m_isSpikesImageSaved = value; } }
        public string SpikesImagePostfix { get { return this.m_spikesImagePostfix; } set { this.m_spikesImagePostfix = value; } }

        public bool IsNumBurstsImageSaved { get { return this.m_isNumBurstsImageSaved; } set { this.m_isNumBurstsImageSaved = value; } }
        public string NumBurstsImagePostfix { get { return this.m_numBurstsImagePostfix; } set { this.m_numBurstsImagePostfix = value; } }

        public bool IsNumSpikesImageSaved { get { return this.m_isNumSpikesImageSaved; } set { this.m_isNumSpikesImageSaved = value; } }
        public string NumSpikesImagePostfix { get { return this.m_numSpikesImagePostfix; } set { this.m_numSpikesImagePostfix = value; } }

        public bool IsIBIImageSaved { get { return this.m_isIBIImageSaved; } set { this.m_isIBIImageSaved = value; } }
        public string IbiImagePostfix { get { return this.m_ibiImagePostfix; } set { this.m_ibiImagePostfix = value; } }

        public bool IsDurationImageSaved { get { return this.m_isDurationImageSaved; } set { this.m_isDurationImageSaved = value; } }
        public string DurationImagePostfix { get { return this.m_durationImagePostfix; } set { this.m_durationImagePostfix = value; } }

        public bool IsNumBurstsSaved { get { return this.m_isNumBurstsSaved; } set { this.m_isNumBurstsSaved = value; } }
        public string NumBurstsPostfix { get { return this.m_numBurstsPostfix; } set { this.m_numBurstsPostfix = value; } }

        public bool IsNumSpikesSaved { get { return this.m_isNumSpikesSaved; } set { this.m_isNumSpikesSaved = value; } }
        public string NumSpikesPostfix { get { return this.m_numSpikesPostfix; } set { this.m_numSpikesPostfix = value; } }

        public bool IsIBISaved { get { return this.m_isIBISaved; } set { this.m_isIBISaved = value; } }
        public string IbiPostfix { get { return this.m_ibiPostfix; } set { this.m_ibiPostfix = value; } }

        public bool IsDurationSaved { get { return this.m_isDurationSaved; } set { this.m_isDurationSaved = value; } }
        public string DurationPostfix { get { return this.m_durationPostfix; } set { this.m_durationPostfix = value; } }

        public bool IsInformationSaved { get { return this.m_isInformationSaved; } set { this.m_isInformationSaved = value; } }
        public string InformationPostfix { get { return this.m_informationPostfix; } set { this.m_informationPostfix = value; } }

        /// <summary>
        /// True only when all ten export flags are false.
        /// </summary>
        public bool IsNoSelection { get { return this.CheckSelections(); } }

        public BatchExportManager(MainForm mainForm)
        {
            this.m_mainForm = mainForm;
        }

        /// <summary>
        /// Returns 0 on every path, including the no-data path, so the result does not show whether
        /// anything was written. The data check uses the stored main form, while the exports use
        /// the mainForm argument.
        /// </summary>
        public int SaveResults(MainForm mainForm, string folderPath, string dataFileName)
        {
            if (this.m_mainForm.TraceDataList == null)
            {
                MessageBox.Show(this.m_mainForm, "There is no results data.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }

            if (m_isSpikesImageSaved == true)
            {
                this.SaveSpikeImage(mainForm, folderPath, dataFileName);
            }
            if (m_isNumBurstsImageSaved == true)
            {
                this.SaveChartImage(mainForm, folderPath, dataFileName, ChartType.NumberOfBurstsInATraceForm);
            }
            if (m_isNumSpikesImageSaved == true)
            {
                this.SaveChartImage(mainForm, folderPath, dataFileName, ChartType.NumberOfSpikesInABurstForm);
            }
            if (m_isIBIImageSaved == true)
            {
                this.SaveChartImage(mainForm, folderPath, dataFileName, ChartType.InterBurstIntervalForm);
            }
            if (m_isDurationImageSaved == true)
            {
                this.SaveChartImage(mainForm, folderPath, dataFileName, ChartType.DurationOfABurstForm);
            }

            //saving as CSV
            if (m_isNumBurstsSaved == true)
            {
                this.SaveChartAsCSV(mainForm, folderPath, dataFileName, ChartType.NumberOfBurstsInATraceForm);
            }
            if (m_isNumSpikesSaved == true)
            {
                this.SaveChartAsCSV(mainForm, folderPath, dataFileName, ChartType.NumberOfSpikesInABurstForm);
            }
            if (m_isIBISaved == true)
            {
                this.SaveChartAsCSV(mainForm, folderPath, dataFileName, ChartType.InterBurstIntervalForm);
            }
            if (m_isDurationSaved == true)
            {
                this.SaveChartAsCSV(mainForm, folderPath, dataFileName, ChartType.DurationOfABurstForm);
            }
            if (m_isInformationSaved == true)
            {
                this.SaveInformation(mainForm, folderPath, dataFileName);
            }

            return 0;
        }

        private void SaveSpikeImage(MainForm mainForm, string folderPath, string dataFileName)
        {
            // The channel comes from the parameter form and is the same for every trace written.
            int channelNum = this.m_mainForm.ParaForm.GetSelectedChannel();

            // SingleTrace saves the spike chart as it is currently shown. Every other mode,
            // AllInOne included, draws and saves one image per trace.
            if (this.m_exportTraceMode == ExportTraceMode.SingleTrace)
            {
                string imageFileName = dataFileName + this.m_spikesImagePostfix + "." + this.m_imageFormat;
                string filePath = Path.Combine(folderPath, imageFileName);

                this.SaveChartImage(mainForm.SpikeEventForm._spikeEventChart, filePath);
            }
            else
            {
                int numTraces = mainForm.MaxTraceNumber;
                List<TraceData> dataList = mainForm.TraceDataList;

                // Trace numbers are 1-based and index the trace list as traceNum - 1.
                for (int traceNum = 1; traceNum <= numTraces; traceNum++)
                {
                    // Each trace gets a fresh form sized like the visible one, so all images share
                    // its size. The form is disposed after its image is saved.
                    SpikeEventForm spikeEventForm = new SpikeEventForm(mainForm);
                    spikeEventForm.Size = mainForm.SpikeEventForm.Size;

                    ChannelData channelData = dataList[traceNum - 1].ChannelData[channelNum];

                    // Only traces with spike data and spike event X values are drawn. Otherwise
                    // the new form's blank chart is still saved, so every trace number gets a
                    // file.
                    if (channelData.SpikeData != null)
                    {
                        if (channelData.BurstData.ChartData.ChartOfSpikeEvent_X != null)
                        {
                            spikeEventForm.UpdateChart(channelNum, mainForm.ChartDisplayParams[0, 0, 0], traceNum);
                        }
                    }

                    // 'd3' zero-pads the trace number. Trace 7 with data file 'rec' and default
                    // settings gives 'rec_007_Spike events.emf'; trace 1000 stays '1000'.
                    string imageFileName = dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_spikesImagePostfix + "." + this.m_imageFormat;
                    string filePath = Path.Combine(folderPath, imageFileName);

                    this.SaveChartImage(spikeEventForm._spikeEventChart, filePath);
                    spikeEventForm.Dispose();
                }
            }
        }

        /// <summary>
        /// Uses the same mode split as SaveSpikeImage. SingleTrace saves the chart of the open
        /// chart form; other modes draw a temporary ChartForm per trace through DrawChartImage and
        /// give it the open form's size.
        /// </summary>
        private void SaveChartImage(MainForm mainForm, string folderPath, string dataFileName, ChartType chartType)
        {
            int channelNum = this.m_mainForm.ParaForm.GetSelectedChannel();

            ChartForm chartForm = this.GetChartForm(mainForm, chartType);

            if (this.m_exportTraceMode == ExportTraceMode.SingleTrace)
            {
                string imageFileName = dataFileName + this.GetChartImagePostfix(chartType) + "." + this.m_imageFormat;
                string filePath = Path.Combine(folderPath, imageFileName);

                this.SaveChartImage(chartForm._chart, filePath);
            }
            else
            {
                int numTraces = mainForm.MaxTraceNumber;
                for (int traceNum = 1; traceNum <= numTraces; traceNum++)
                {
                    ChartForm tempChartForm = this.DrawChartImage(mainForm, traceNum, channelNum, chartType);
                    tempChartForm.Size = chartForm.Size;

                    string imageFileName = dataFileName + "_" + traceNum.ToString("d3") + "_" + this.GetChartImagePostfix(chartType) + "." + this.m_imageFormat;
                    string filePath = Path.Combine(folderPath, imageFileName);

                    this.SaveChartImage(tempChartForm._chart, filePath);
                    tempChartForm.Dispose();
                }
            }
        }

        /// <summary>
        /// Image postfix for each chart type; CSV postfixes come from GetChartPostfix instead. Any
        /// other type gives an empty postfix.
        /// </summary>
        private string GetChartImagePostfix(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.NumberOfBurstsInATraceForm:
                    return this.m_numBurstsImagePostfix;

                case ChartType.InterBurstIntervalForm:
                    return this.m_ibiImagePostfix;

                case ChartType.NumberOfSpikesInABurstForm:
                    return this.m_numSpikesImagePostfix;

                case ChartType.DurationOfABurstForm:
                    return this.m_durationImagePostfix;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps a chart type to the chart form currently open on the main form. It supplies the
        /// SingleTrace image and serves as the size template for per-trace images.
        /// </summary>
        private ChartForm GetChartForm(MainForm mainForm, ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.NumberOfBurstsInATraceForm:
                    return mainForm.NumberOfBurstsInATraceForm;

                case ChartType.InterBurstIntervalForm:
                    return mainForm.InterBurstIntervalForm;

                case ChartType.NumberOfSpikesInABurstForm:
                    return mainForm.NumberOfSpikesInABurstForm;

                case ChartType.DurationOfABurstForm:
                    return mainForm.DurationOfABurstForm;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Sends each type to its drawing method. Each returns a new ChartForm that the caller
        /// disposes, drawn or left blank when the trace has no usable data.
        /// </summary>
        private ChartForm DrawChartImage(MainForm mainForm, int traceNum, int channelNum, ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.NumberOfBurstsInATraceForm:
                    return DrawNumBurstsImage(mainForm, traceNum, channelNum);

                case ChartType.InterBurstIntervalForm:
                    return DrawIBIImage(mainForm, traceNum, channelNum);

                case ChartType.NumberOfSpikesInABurstForm:
                    return DrawNumSpikesImage(mainForm, traceNum, channelNum);

                case ChartType.DurationOfABurstForm:
                    return DrawDurationImage(mainForm, traceNum, channelNum);

                default:
                    return null;
            }
        }

        /// <summary>
        /// GetChartData reads these burst-count arrays at index traceNum - 1 and filters X between
        /// 1 and MaxTraceNumber, so they hold one value per trace; here they are drawn whole. If Y
        /// is empty or its maximum is 0, a one-point chart is drawn. If either array is null, the
        /// form stays undrawn.
        /// </summary>
        private ChartForm DrawNumBurstsImage(MainForm mainForm, int traceNum, int channelNum)
        {
            List<TraceData> dataList = mainForm.TraceDataList;
            ChannelData channelData = dataList[traceNum - 1].ChannelData[channelNum];

            ChartForm chartForm = new ChartForm(false, mainForm, 4, traceNum);

            if (channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_X != null &&
                channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y != null)
            {
                if (channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y.Length > 0 &&
                    channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y.Max() != 0)
                {
                    if (channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_X.Length != 0)
                    {
                        chartForm.Drawchart(channelNum, 4, channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_X, channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y, mainForm.ChartDisplayParams, dataList[traceNum - 1], traceNum - 1);
                    }
                }
                else
                {
                    // new double[1] holds a single zero, which gives the one-point (0, 0) chart.
                    chartForm.Drawchart(channelNum, 4, new double[1], new double[1], mainForm.ChartDisplayParams, dataList[traceNum - 1], traceNum - 1);
                }
            }

            return chartForm;
        }

        /// <summary>
        /// Draws whenever both arrays exist, even when they are empty; this drawer has no length
        /// check.
        /// </summary>
        private ChartForm DrawNumSpikesImage(MainForm mainForm, int traceNum, int channelNum)
        {
            List<TraceData> dataList = mainForm.TraceDataList;
            ChannelData channelData = dataList[traceNum - 1].ChannelData[channelNum];

            ChartForm chartForm = new ChartForm(false, mainForm, 4, traceNum);

            if (channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_X != null &&
                channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_Y != null)
            {
                chartForm.Drawchart(channelNum, 0, channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_X, channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_Y, mainForm.ChartDisplayParams, dataList[traceNum - 1], traceNum - 1);
            }

            return chartForm;
        }

        private ChartForm DrawIBIImage(MainForm mainForm, int traceNum, int channelNum)
        {
            List<TraceData> dataList = mainForm.TraceDataList;
            ChannelData channelData = dataList[traceNum - 1].ChannelData[channelNum];

            ChartForm chartForm = new ChartForm(false, mainForm, 4, traceNum);

            // Recomputes inter-burst data for the whole trace list, and does so once for every
            // trace exported.
            IBICalclator ibiCalculator = new IBICalclator();
            ibiCalculator.GetIBIList(ref dataList);

            InterBurstIntervalDat ibiList = dataList[traceNum - 1].ChannelData[channelNum].IBIData;
            if (ibiList == null)
            {
                ibiList = new InterBurstIntervalDat();
            }

            if (channelData.BurstData.ChartData.ChartInterBurstInterval_X != null &&
                channelData.BurstData.ChartData.ChartInterBurstInterval_Y != null)
            {
                // The chart arrays only decide whether to draw. The plotted points are
                // IBIData.Time and the frequencies computed from IBIData.Ibi.
                if (channelData.BurstData.ChartData.ChartInterBurstInterval_X.Length != 0 && channelData.BurstData.ChartData.ChartInterBurstInterval_Y.Length != 0)
                {
                    double[] ibiFrequency = new double[channelData.IBIData.Ibi.Count];

                    for (int i = 0; i < ibiFrequency.Length; i++)
                    {
                        // Turns a millisecond interval into a rate per second: a floating-point
                        // interval of 250 gives 1 / 0.25 = 4. A zero interval maps to 0 instead of
                        // dividing by zero.
                        ibiFrequency[i] = (channelData.IBIData.Ibi[i] == 0) ? 0 : 1 / (channelData.IBIData.Ibi[i] / 1000);
                    }

                    chartForm.Drawchart(channelNum, 2, channelData.IBIData.Time.ToArray(), ibiFrequency, mainForm.ChartDisplayParams, dataList[traceNum - 1], traceNum - 1);
                }
            }

            return chartForm;
        }

        /// <summary>
        /// Draws burst durations only when both arrays exist and are non-empty.
        /// </summary>
        private ChartForm DrawDurationImage(MainForm mainForm, int traceNum, int channelNum)
        {
            List<TraceData> dataList = mainForm.TraceDataList;
            ChannelData channelData = dataList[traceNum - 1].ChannelData[channelNum];

            ChartForm chartForm = new ChartForm(false, mainForm, 4, traceNum);

            if (channelData.BurstData.ChartData.ChartDurationOfABurst_X != null && channelData.BurstData.ChartData.ChartDurationOfABurst_Y != null)
            {
                if (channelData.BurstData.ChartData.ChartDurationOfABurst_X.Length != 0 &&
                    channelData.BurstData.ChartData.ChartDurationOfABurst_Y.Length != 0)
                {
                    chartForm.Drawchart(channelNum, 1, channelData.BurstData.ChartData.ChartDurationOfABurst_X, channelData.BurstData.ChartData.ChartDurationOfABurst_Y, mainForm.ChartDisplayParams, dataList[traceNum - 1], traceNum - 1);
                }
            }

            return chartForm;
        }

        /// <summary>
        /// The format is picked from the extension, compared case-sensitively. '.emf', '.bmp' and
        /// '.png' are saved; any other extension, such as '.PNG' or '.jpg', writes no file and
        /// reports nothing.
        /// </summary>
        public void SaveChartImage(Chart chart, string filePath)
        {
            string strExtension;

            strExtension = Path.GetExtension(filePath);

            switch (strExtension)
            {
                case ".emf":
                    chart.SaveImage(filePath, ChartImageFormat.Emf);
                    break;

                case ".bmp":
                    chart.SaveImage(filePath, ChartImageFormat.Bmp);
                    break;

                case ".png":
                    chart.SaveImage(filePath, ChartImageFormat.Png);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// export chart values to the result folder as CSV file
        /// </summary>
        private void SaveChartAsCSV(MainForm mainForm, string folderPath, string dataFileName, ChartType chartType)
        {
            // The channel is fixed for the whole CSV export.
            int channelNum = this.m_mainForm.ParaForm.GetSelectedChannel();

            // SingleTrace exports the trace chosen on the parameter form. AllInEach writes one
            // file per trace. AllInOne merges every trace into one file. A NONE mode writes no CSV
            // at all.
            if (this.m_exportTraceMode == ExportTraceMode.SingleTrace)
            {
                string csvFileName = dataFileName + this.GetChartPostfix(chartType) + ".csv";
                string filePath = Path.Combine(folderPath, csvFileName);

                int traceNum = mainForm.ParaForm.GetTrace();

                List<double[]> chartData = this.GetChartData(mainForm, chartType, traceNum, channelNum);

                this.SaveChartAsCSV(mainForm, filePath, chartData, channelNum, chartType);
            }
            else if (this.m_exportTraceMode == ExportTraceMode.AllInEach)
            {
                int numTraces = mainForm.MaxTraceNumber;
                for (int traceNum = 1; traceNum <= numTraces; traceNum++)
                {
                    string csvFileName = dataFileName + "_" + traceNum.ToString("d3") + "_" + this.GetChartPostfix(chartType) + ".csv";
                    string filePath = Path.Combine(folderPath, csvFileName);

                    List<double[]> chartData = this.GetChartData(mainForm, chartType, traceNum, channelNum);

                    this.SaveChartAsCSV(mainForm, filePath, chartData, channelNum, chartType);
                }
            }
            else if (this.m_exportTraceMode == ExportTraceMode.AllInOne)
            {
                string csvFileName = dataFileName + this.GetChartPostfix(chartType) + ".csv";
                string filePath = Path.Combine(folderPath, csvFileName);

                List<double[]> chartData = this.GetChartDataAllInOne(mainForm, chartType, channelNum);

                this.SaveChartAsCSV(mainForm, filePath, chartData, channelNum, chartType);
            }
        }

        private string GetChartPostfix(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.NumberOfBurstsInATraceForm:
                    return this.m_numBurstsPostfix;

                case ChartType.InterBurstIntervalForm:
                    return this.m_ibiPostfix;

                case ChartType.NumberOfSpikesInABurstForm:
                    return this.m_numSpikesPostfix;

                case ChartType.DurationOfABurstForm:
                    return this.m_durationPostfix;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// chartData holds X at index 0 and Y at index 1; an empty list writes the header alone.
        /// StreamWriter replaces any existing file at the path.
        /// </summary>
        private void SaveChartAsCSV(MainForm mainForm, string filePath, List<double[]> chartData, int channelNum, ChartType chartType)
        {
            double[] x, y;

            if (chartData.Count == 0)
            {
                x = new double[0];
                y = new double[0];
            }
            else
            {
                x = chartData[0];
                y = chartData[1];
            }

            using (StreamWriter sw = new StreamWriter(filePath))
            {
                sw.Write(GetHeader(chartType, channelNum));
                String strOut = null;

                for (int i = 0; i < x.Length; i++)
                {
                    // A (-1, NaN) pair is the trace separator added by GetChartDataAllInOne and
                    // becomes a lone ',' line. Equals is used because NaN == NaN is false, while
                    // NaN.Equals(NaN) is true.
                    if (x[i] == -1 && y[i].Equals(double.NaN))
                    {
                        sw.WriteLine(",");
                        continue;
                    }
                    // Any other NaN point is skipped. Numbers use the invariant culture, so the
                    // decimal mark is always '.' and never clashes with the comma separator.
                    if (!y[i].Equals(double.NaN))
                    {
                        strOut = x[i].ToString(CultureInfo.InvariantCulture) + "," + y[i].ToString(CultureInfo.InvariantCulture);
                        sw.WriteLine(strOut);
                    }
                }
            }
        }

        /// <summary>
        /// Builds two CRLF-terminated header lines with the channel shown 1-based, so channel index
        /// 0 gives 'Ch1'. An unknown type gives a single space with no line break.
        /// </summary>
        private string GetHeader(ChartType chartType, int channelNum)
        {
            string sResults = null;

            switch (chartType)
            {
                case ChartType.NumberOfSpikesInABurstForm:
                    {
                        sResults = "Ch" + (channelNum + 1).ToString() + " Chart of number of spikes in a burst\r\n";
                        sResults += "Time(ms),Number of spikes in a burst\r\n";
                        break;
                    }

                case ChartType.DurationOfABurstForm:
                    {
                        sResults = "Ch" + (channelNum + 1).ToString() + " Chart of duration of a burst\r\n";
                        sResults += "Time(ms),Duration of a burst\r\n";
                        break;
                    }

                case ChartType.InterBurstIntervalForm:
                    {
                        sResults = "Ch" + (channelNum + 1).ToString() + " Chart of inter-burst interval\r\n";
                        sResults += "Time(ms),Inter-burst interval\r\n";
                        break;
                    }

                case ChartType.NumberOfBurstsInATraceForm:
                    {
                        sResults = "Ch" + (channelNum + 1).ToString() + " Chart of number of burst in a trace\r\n";
                        sResults += "trace,Number of burst in a trace\r\n";
                        break;
                    }

                default:
                    sResults = " ";
                    break;
            }

            return sResults;
        }

        /// <summary>
        /// Builds the X/Y pair for one 1-based trace of one channel. Missing arrays leave an empty
        /// list rather than null, so the writer emits only the header. Null is returned only for an
        /// unknown chart type.
        /// </summary>
        private List<double[]> GetChartData(MainForm mainForm, ChartType chartType, int traceNum, int channelNum)
        {
            List<double[]> chartDataList = new List<double[]>();

            List<TraceData> dataList = mainForm.TraceDataList;
            ChannelData channelData = dataList[traceNum - 1].ChannelData[channelNum];

            switch (chartType)
            {
                case ChartType.NumberOfBurstsInATraceForm:
                    if (channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_X != null && channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y != null)
                    {
                        if (channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y.Length > 0 && channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y.Max() != 0)
                        {
                            if (channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_X.Length != 0)
                            {
                                // Takes this trace's single value from the per-trace arrays at
                                // index traceNum - 1; for trace 3 that is element 2.
                                double[] numBurstX = new double[] { channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_X[traceNum - 1] };
                                double[] numBurstY = new double[] { channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y[traceNum - 1] };

                                chartDataList = this.GetChartData(chartType, numBurstX, numBurstY, dataList[traceNum - 1]);
                            }
                        }
                        else
                        {
                            // This (0, 0) point does not survive the filter in GetChartData. Its Y
                            // of 0 is dropped by GetTraceData and its X of 0 lies below trace 1,
                            // so the CSV gets no data row for this trace.
                            chartDataList = this.GetChartData(chartType, new double[1], new double[1], dataList[traceNum - 1]);
                        }
                    }
                    break;

                case ChartType.InterBurstIntervalForm:
                    // Recomputes inter-burst data for the whole list before reading this trace, as
                    // DrawIBIImage does.
                    IBICalclator ibiCalculator = new IBICalclator();
                    ibiCalculator.GetIBIList(ref dataList);

                    InterBurstIntervalDat ibiList = dataList[traceNum - 1].ChannelData[channelNum].IBIData;
                    if (ibiList == null)
                    {
                        ibiList = new InterBurstIntervalDat();
                    }

                    if (channelData.BurstData.ChartData.ChartInterBurstInterval_X != null && channelData.BurstData.ChartData.ChartInterBurstInterval_Y != null)
                    {
                        if (channelData.BurstData.ChartData.ChartInterBurstInterval_X.Length != 0 && channelData.BurstData.ChartData.ChartInterBurstInterval_Y.Length != 0)
                        {
                            double[] ibiFrequency = new double[channelData.IBIData.Ibi.Count];

                            for (int i = 0; i < ibiFrequency.Length; i++)
                            {
                                // Uses the same conversion as DrawIBIImage: an interval of 500
                                // gives 2, and an interval of 0 gives 0.
                                ibiFrequency[i] = (channelData.IBIData.Ibi[i] == 0) ? 0 : 1 / (channelData.IBIData.Ibi[i] / 1000);
                            }

                            chartDataList = this.GetChartData(chartType, channelData.IBIData.Time.ToArray(), ibiFrequency, dataList[traceNum - 1]);
                        }
                    }
                    break;

                case ChartType.NumberOfSpikesInABurstForm:
                    if (channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_X != null && channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_Y != null)
                    {
                        chartDataList = this.GetChartData(chartType, channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_X, channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_Y, dataList[traceNum - 1]);
                    }
                    break;

                case ChartType.DurationOfABurstForm:
                    if (channelData.BurstData.ChartData.ChartDurationOfABurst_X != null && channelData.BurstData.ChartData.ChartDurationOfABurst_Y != null)
                    {
                        if (channelData.BurstData.ChartData.ChartDurationOfABurst_X.Length != 0 &&
                            channelData.BurstData.ChartData.ChartDurationOfABurst_Y.Length != 0)
                        {
                            chartDataList = this.GetChartData(chartType, channelData.BurstData.ChartData.ChartDurationOfABurst_X, channelData.BurstData.ChartData.ChartDurationOfABurst_Y, dataList[traceNum - 1]);
                        }
                    }
                    break;

                default:
                    // An unknown type returns null rather than an empty list.
                    return null;

            }

            return chartDataList;
        }

        /// <summary>
        /// Returns a two-element list of X and Y after filtering. Time-based charts keep only
        /// points within the trace's start and end times, and the burst count keeps X between 1 and
        /// MaxTraceNumber. Any other type passes through unfiltered.
        /// </summary>
        public List<double[]> GetChartData(ChartType chartType, double[] inputX, double[] inputY, TraceData data)
        {
            List<double[]> chartData = new List<double[]>();
            double[] x = null, y = null;

            switch (chartType)
            {
                case ChartType.NumberOfSpikesInABurstForm:
                case ChartType.DurationOfABurstForm:
                case ChartType.InterBurstIntervalForm:
                    this.GetTraceData(inputX, inputY, data.TraceStartTime, data.TraceEndTime, out x, out y);
                    break;

                case ChartType.NumberOfBurstsInATraceForm:
                    this.GetTraceData(inputX, inputY, 1, this.m_mainForm.MaxTraceNumber, out x, out y);
                    break;

                default:
                    x = inputX;
                    y = inputY;
                    break;
            }

            chartData.Add(x);
            chartData.Add(y);

            return chartData;
        }

        /// <summary>
        /// Keeps, in order, the points with startTime &lt;= X &lt;= endTime and a non-zero Y.
        /// Example: X {5, 15, 25}, Y {2, 0, 3} and a window of 10 to 30 give X {25}, Y {3}, since 5
        /// is outside the window and 15 has Y 0. inpY must be at least as long as InpX.
        /// </summary>
        private void GetTraceData(double[] InpX, double[] inpY, double startTime, double endTime, out double[] x, out double[] y)
        {
            List<double> xList = new List<double>();
            List<double> yList = new List<double>();

            for (int i = 0; i < InpX.Length; i++)
            {
                if (startTime <= InpX[i] && InpX[i] <= endTime)
                {
                    if (inpY[i] != 0)
                    {
                        xList.Add(InpX[i]);
                        yList.Add(inpY[i]);
                    }
                }
            }

            x = xList.ToArray();
            y = yList.ToArray();
        }

        /// <summary>
        /// Concatenates every trace's series for one channel into a single X/Y pair for the
        /// AllInOne CSV.
        /// </summary>
        private List<double[]> GetChartDataAllInOne(MainForm mainForm, ChartType chartType, int channelNum)
        {
            List<double[]> chartData = new List<double[]>();
            List<double> xList = new List<double>();
            List<double> yList = new List<double>();

            int numTraces = mainForm.MaxTraceNumber;
            for (int traceNum = 1; traceNum <= numTraces; traceNum++)
            {
                List<double[]> traceChartData = this.GetChartData(mainForm, chartType, traceNum, channelNum);
                double[] x = (traceChartData.Count == 0) ? new double[0] : traceChartData[0];
                double[] y = (traceChartData.Count == 0) ? new double[0] : traceChartData[1];

                // Adds a (-1, NaN) separator before each trace once anything has been collected.
                // Leading empty traces add nothing, but each empty trace after that still adds
                // one, which the writer turns into a ',' line. Burst counts get no separators,
                // since each trace adds at most one row.
                if (xList.Count != 0)
                {
                    if (chartType != ChartType.NumberOfBurstsInATraceForm)
                    {
                        xList.Add(-1);
                        yList.Add(double.NaN);
                    }
                }

                for (int i = 0; i < x.Length; i++)
                {
                    xList.Add(x[i]);
                    yList.Add(y[i]);
                }
            }

            chartData.Add(xList.ToArray());
            chartData.Add(yList.ToArray());

            return chartData;
        }

        private void SaveInformation(MainForm mainForm, string folderPath, string dataFileName)
        {
            // Each mode only changes the trace list passed to SaveInformationAsCSV: the parameter
            // form's trace, one trace per file, or traces 1 to MaxTraceNumber in one file.
            if (this.m_exportTraceMode == ExportTraceMode.SingleTrace)
            {
                string csvFileName = dataFileName + this.m_informationPostfix + ".csv";
                string filePath = Path.Combine(folderPath, csvFileName);

                int[] traceList = new int[] { mainForm.ParaForm.GetTrace() };

                this.SaveInformationAsCSV(filePath, traceList);
            }
            else if (this.m_exportTraceMode == ExportTraceMode.AllInEach)
            {
                // This count and the AllInOne list below come from the stored main form, not the
                // mainForm argument.
                int numTraces = m_mainForm.MaxTraceNumber;
                for (int traceNum = 1; traceNum <= numTraces; traceNum++)
                {
                    string csvFileName = dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_informationPostfix + ".csv";
                    string filePath = Path.Combine(folderPath, csvFileName);

                    int[] traceList = new int[] { traceNum };

                    this.SaveInformationAsCSV(filePath, traceList);
                }
            }
            else if (this.m_exportTraceMode == ExportTraceMode.AllInOne)
            {
                string csvFileName = dataFileName + this.m_informationPostfix + ".csv";
                string filePath = Path.Combine(folderPath, csvFileName);

                int[] traceList = new int[this.m_mainForm.MaxTraceNumber];
                for (int i = 0; i < traceList.Length; i++)
                {
                    traceList[i] = i + 1;
                }

                this.SaveInformationAsCSV(filePath, traceList);
            }
        }

        /// <summary>
        /// Writes nothing, not even an empty file, when there is no information object or
        /// GetDataText returns null, which happens when the table has no rows.
        /// </summary>
        private void SaveInformationAsCSV(string filePath, int[] traceList)
        {
            if (this.m_mainForm.Infomation == null)
            {
                return;
            }

            string sResultsText = GetDataText(this.m_mainForm.Infomation.ResultsTable, traceList);
            if (sResultsText == null)
            {
                return;
            }

            using (StreamWriter sw = new StreamWriter(filePath))
            {
                sw.Write(sResultsText);
            }
        }

        /// <summary>
        /// Row 0 is copied whatever its trace and serves as the column header. Later rows are kept
        /// only when column 0 parses to a number in traceList. traceList must hold at least one
        /// element. A row whose column 0 does not parse gets trace 0 and is dropped, unless 0 is in
        /// the list.
        /// </summary>
        private string GetDataText(DataTable dataTable, int[] traceList)
        {
            string sResults = null;
            int previousTrace = traceList[0];

            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow row = dataTable.Rows[i];
                for (int j = 0; j < dataTable.Columns.Count; j++)
                {
                    if (i == 0)
                    {
                        sResults += row[j].ToString();
                        sResults += (j == dataTable.Columns.Count - 1) ? "\r\n" : ",";
                    }
                    else
                    {
                        int traceNum;
                        // Parsed again for every column, so each column of a row gets the same
                        // keep or drop decision.
                        int.TryParse(row[0].ToString(), out traceNum);

                        if (traceList.Contains(traceNum))
                        {
                            // A ',,,,,' line separates blocks when the trace number changes.
                            // previousTrace starts at traceList[0], so the first block gets no
                            // separator when it belongs to that trace. It is updated after column
                            // 0, so later columns of the same row add no second separator. Rows
                            // for traces 1, 1, 2 with list {1, 2} give two rows, ',,,,,', then one
                            // row.
                            if (traceNum != previousTrace)
                            {
                                sResults += ",,,,,\r\n";
                            }

                            sResults += row[j].ToString();
                            sResults += (j == dataTable.Columns.Count - 1) ? "\r\n" : ",";

                            previousTrace = traceNum;
                        }
                    }
                }
            }

            return sResults;
        }

        /// <summary>
        /// True only when no export flag is set; IsNoSelection exposes this result.
        /// </summary>
        private bool CheckSelections()
        {
            if (this.m_isSpikesImageSaved == true ||
                this.m_isNumBurstsImageSaved == true ||
                this.m_isNumSpikesImageSaved == true ||
                this.m_isIBIImageSaved == true ||
                this.m_isDurationImageSaved == true ||

                this.m_isNumBurstsSaved == true ||
                this.m_isNumSpikesSaved == true ||
                this.m_isIBISaved == true ||
                this.m_isDurationSaved == true ||
                this.m_isInformationSaved == true)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when saving may go ahead: either no clashing file exists, or the user
        /// agreed and every clashing file was deleted. A single question, asked at the first clash,
        /// covers the whole list. Answering No returns false.
        /// </summary>
        public bool CheckIfFileExists(MainForm mainForm, string folderPath, string dataFileName)
        {
            // The list holds every name the current mode could produce for all ten outputs,
            // selected or not. An existing file of an unselected type therefore also triggers the
            // question and is deleted on Yes.
            List<string> filePathList = this.GetFileNameList(mainForm, folderPath, dataFileName, mainForm.MaxTraceNumber);

            for (int i = 0; i < filePathList.Count; i++)
            {
                string filePath = filePathList[i];

                if (File.Exists(filePath) == true)
                {
                    string sMessage = "Some files in the export folder have the same file names as those of the batch export files. Is it OK to delete those files before saving?";

                    bool checkResult = MessageBox.Show(mainForm, sMessage, "Is it OK to delete files before saving?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                    return (checkResult == true) ? this.DeleteFiles(mainForm, filePathList) : false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every lock is checked before anything is deleted, so one open file leaves all files in
        /// place.
        /// </summary>
        private bool DeleteFiles(MainForm mainForm, List<string> filePathList)
        {
            if (this.CheckFileOpen(filePathList) == false)
            {
                string sMessage = "Some of the files in the export folder are open. Please close those files before saving.";
                MessageBox.Show(mainForm, sMessage, "Some files are open", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            for (int i = 0; i < filePathList.Count; i++)
            {
                string filePath = filePathList[i];
                if (File.Exists(filePath) == true)
                {
                    File.Delete(filePath);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false as soon as one existing file cannot be opened exclusively; files that do
        /// not exist are skipped.
        /// </summary>
        private bool CheckFileOpen(List<string> filePathList)
        {
            for (int i = 0; i < filePathList.Count; i++)
            {
                string filePath = filePathList[i];

                if (File.Exists(filePath) == true)
                {
                    if (this.IsFileLocked(filePath) == true)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Tries an exclusive read-write open, and any failure, such as a sharing violation or
        /// denied access, counts as locked. The finally block closes the stream when the open
        /// succeeded.
        /// </summary>
        private bool IsFileLocked(string filePath)
        {
            FileStream stream = null;

            try
            {
                stream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch
            {
                //the file is unavailable because it is: 
                //still being written to. 
                //or being processed by another thread.
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }

            //file is not locked
            return false;
        }

        /// <summary>
        /// Builds the same names the save methods build. Per-trace image names are added in every
        /// mode except SingleTrace, per-trace CSV names only in AllInEach, and unnumbered image and
        /// CSV names in every mode except AllInEach.
        /// </summary>
        private List<string> GetFileNameList(MainForm mainForm, string folderPath, string dataFileName, int numTraces)
        {
            List<string> fileNameList = new List<string>();

            if (this.m_exportTraceMode != ExportTraceMode.SingleTrace)
            {
                for (int traceNum = 1; traceNum <= numTraces; traceNum++)
                {
                    fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_spikesImagePostfix + "." + this.m_imageFormat));
                    fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_numBurstsImagePostfix + "." + this.m_imageFormat));
                    fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_numSpikesImagePostfix + "." + this.m_imageFormat));
                    fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_ibiImagePostfix + "." + this.m_imageFormat));
                    fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_durationImagePostfix + "." + this.m_imageFormat));

                    if (this.m_exportTraceMode == ExportTraceMode.AllInEach)
                    {
                        fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_numBurstsPostfix + ".csv"));
                        fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_numSpikesPostfix + ".csv"));
                        fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_ibiPostfix + ".csv"));
                        fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_durationPostfix + ".csv"));
                        fileNameList.Add(Path.Combine(folderPath, dataFileName + "_" + traceNum.ToString("d3") + "_" + this.m_informationPostfix + ".csv"));
                    }
                }
            }
            if (this.m_exportTraceMode != ExportTraceMode.AllInEach)
            {
                fileNameList.Add(Path.Combine(folderPath, dataFileName + this.m_spikesImagePostfix + "." + this.m_imageFormat));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + this.m_numBurstsImagePostfix + "." + this.m_imageFormat));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + this.m_numSpikesImagePostfix + "." + this.m_imageFormat));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + this.m_ibiImagePostfix + "." + this.m_imageFormat));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + this.m_durationImagePostfix + "." + this.m_imageFormat));

                fileNameList.Add(Path.Combine(folderPath, dataFileName + this.m_numBurstsPostfix + ".csv"));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + this.m_numSpikesPostfix + ".csv"));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + this.m_ibiPostfix + ".csv"));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + this.m_durationPostfix + ".csv"));
                fileNameList.Add(Path.Combine(folderPath, dataFileName + this.m_informationPostfix + ".csv"));
            }

            //get out source file name
            string inputFile = mainForm.InputFile.FileName;
            // Drops any candidate equal to the input data file's name, compared as exact strings,
            // so that file is not deleted. Walking backwards keeps the remaining indexes valid
            // while removing.
            for (int i = fileNameList.Count - 1; i >= 0; i--)
            {
                if (fileNameList[i].Equals(inputFile) == true)
                {
                    fileNameList.Remove(fileNameList[i]);
                }
            }

            return fileNameList;
        }
    }
}
