using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// Child Form for raster plot and firing rate chart
    /// </summary>
    public partial class RasterAndFiringRateForm : Form
    {
        /// <summary>
        /// Gets SaveFileDialog
        /// </summary>
        public SaveFileDialog SaveFileDialog 
        {
            get => this._saveFileDialog;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RasterAndFiringRateForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event handler when the mouse selection is changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">cursor event arguments</param>
        private void _rasterAndFiringRate_SelectionRangeChanged(object sender, CursorEventArgs e)
        {
            // if there is no selection, return.
            if (e.NewSelectionStart == e.NewSelectionEnd)
            {
                // Equal start and end means a click without a drag, so the current zoom is left
                // unchanged.
                return;
            }

            // Returns milliseconds snapped outward to bin edges. The chart's X values are OLE
            // Automation dates, so Zoom converts them back.
            double[] xRange = this.GetRoundedXRange(e.NewSelectionStart, e.NewSelectionEnd);
            double xStart = xRange[0];
            double xEnd = xRange[1];

            // zoom raster plot
            ChartArea chartArea_rasterPlot = this._rasterAndFiringRateChart.ChartAreas[ConstProvider.RASTER_PLOT_NAME];
            ChartArea chartArea_firingRate = this._rasterAndFiringRateChart.ChartAreas[ConstProvider.FIRING_RATE_CHART_NAME];
            chartArea_rasterPlot.AxisX.ScaleView.Zoom(DateTimeConverter.msecToOADate(xStart), DateTimeConverter.msecToOADate(xEnd));

            // sync firing rate chart with the zoomed raster plot
            chartArea_firingRate.AxisX.Minimum = chartArea_rasterPlot.AxisX.ScaleView.ViewMinimum;
            chartArea_firingRate.AxisX.Maximum = chartArea_rasterPlot.AxisX.ScaleView.ViewMaximum;
            chartArea_rasterPlot.AxisX.IntervalAutoMode = IntervalAutoMode.FixedCount;
            chartArea_firingRate.AxisX.Interval = chartArea_rasterPlot.AxisX.Interval;

            // update the chart
            this._rasterAndFiringRateChart.Update();

            // remove the selection from the cursor.
            chartArea_rasterPlot.CursorX.SelectionStart = double.NaN;
            chartArea_rasterPlot.CursorX.SelectionEnd = double.NaN;
            chartArea_firingRate.CursorX.SelectionStart = double.NaN;
            chartArea_firingRate.CursorX.SelectionEnd = double.NaN;

            // update common axis params
            this.UpdateXAxisParams(xStart, xEnd);

            // sync event chart with the raster chart
            ChartArea chartArea = this._rasterAndFiringRateChart.ChartAreas[ConstProvider.EVENT_CHART_NAME];
            // The event chart plots time on its Y axis, so it receives the raster plot's X range
            // here.
            chartArea.AxisY.Minimum = DateTimeConverter.msecToOADate(xStart);
            chartArea.AxisY.Maximum = DateTimeConverter.msecToOADate(xEnd);
        }

        /// <summary>
        /// Gets rounded X axis range
        /// </summary>
        /// <param name="selectionStart">selection start</param>
        /// <param name="selectionEnd">selection end</param>
        /// <returns>x range (xMin, xMax)</returns>
        private double[] GetRoundedXRange(double selectionStart, double selectionEnd)
        {
            double xMin;
            double xMax;
            double selectedXMin;
            double selectedXMax;

            // TraceNumber is 1-based; the trace lists are indexed with traceNum - 1.
            int traceNum = ((MainForm)this.MdiParent).SettingsForm.TraceNumber;
            double traceStartTime = DataManager.Instance.InputData.DataParameters.TraceStartTimeList[traceNum - 1];
            int binWidth = ((MainForm)this.MdiParent).SettingsForm.BinWidth;

            // A selection dragged right-to-left arrives with start greater than end, so the bounds
            // are ordered first.
            if (selectionEnd > selectionStart)
            {
                selectedXMin = selectionStart;
                selectedXMax = selectionEnd;
            }
            else
            {
                selectedXMin = selectionEnd;
                selectedXMax = selectionStart;
            }

            // Snaps to bin edges measured from the trace start, and binWidth must be positive. For
            // example, with start 100, width 50 and a selection of 180..260 ms, xMin = 1*50+100 =
            // 150 and xMax = 4*50+100 = 300.
            xMin = Math.Floor((DateTimeConverter.oaDateToMsec(selectedXMin) - traceStartTime) / binWidth) * binWidth + traceStartTime;
            xMax = Math.Ceiling((DateTimeConverter.oaDateToMsec(selectedXMax) - traceStartTime) / binWidth) * binWidth + traceStartTime;

            return new double[] { xMin, xMax };
        }

        /// <summary>
        /// Updates X axis parameters
        /// </summary>
        /// <param name="xMin">xMin</param>
        /// <param name="xMax">xMax</param>
        private void UpdateXAxisParams(double xMin, double xMax)
        {
            ChartDisplayParams[] chartDisplayParamsList = DataManager.Instance.ChartDisplayParamsList;
            int traceNum = ((MainForm)this.MdiParent).SettingsForm.TraceNumber;
            double traceStartTime = DataManager.Instance.InputData.DataParameters.TraceStartTimeList[traceNum - 1];

            // Only entry 0 is updated. Auto scale is turned off because the user picked an
            // explicit range.
            chartDisplayParamsList[0].XMin = xMin;
            chartDisplayParamsList[0].XMax = xMax;
            chartDisplayParamsList[0].XMinByTrace = xMin - traceStartTime;
            chartDisplayParamsList[0].XMaxByTrace = xMax - traceStartTime;
            chartDisplayParamsList[0].XAutoScale = false;
        }

        /// <summary>
        /// Updates the event chart range to the given time range
        /// </summary>
        /// <param name="xMin">xMin</param>
        /// <param name="xMax">xMax</param>
        private void UpdateEventChartXAxisRange(double xMin, double xMax)
        {
            // sync event chart with the raster chart
            ChartArea chartArea = this._rasterAndFiringRateChart.ChartAreas[ConstProvider.EVENT_CHART_NAME];
            chartArea.AxisY.Minimum = DateTimeConverter.msecToOADate(xMin);
            chartArea.AxisY.Maximum = DateTimeConverter.msecToOADate(xMax);
        }

        /// <summary>
        /// Event handler when the x Axis view changes
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">view event arguments</param>
        private void _rasterAndFiringRate_AxisViewChanged(object sender, ViewEventArgs e)
        {
            // if the changed chart area is the raster plot, sync the firing rate chart and the event chart
            if (e.ChartArea.Name == ConstProvider.RASTER_PLOT_NAME)
            {
                // sync firing rate chart with the zoomed raster plot
                ChartArea chartArea_rasterPlot = this._rasterAndFiringRateChart.ChartAreas[ConstProvider.RASTER_PLOT_NAME];
                ChartArea chartArea_firingRate = this._rasterAndFiringRateChart.ChartAreas[ConstProvider.FIRING_RATE_CHART_NAME];

                double chartMinX = chartArea_rasterPlot.AxisX.ScaleView.ViewMinimum;
                double chartMaxX = chartArea_rasterPlot.AxisX.ScaleView.ViewMaximum;

                chartArea_firingRate.AxisX.Minimum = chartMinX;
                chartArea_firingRate.AxisX.Maximum = chartMaxX;
                chartArea_rasterPlot.AxisX.IntervalAutoMode = IntervalAutoMode.FixedCount;
                chartArea_firingRate.AxisX.Interval = chartArea_rasterPlot.AxisX.Interval;

                int traceNum = ((MainForm)this.MdiParent).SettingsForm.TraceNumber;
                double traceStartTime = DataManager.Instance.InputData.DataParameters.TraceStartTimeList[traceNum - 1];

                ChartDisplayParams[] chartDisplayParamsList = DataManager.Instance.ChartDisplayParamsList;

                // ScaleView bounds are OA dates. They are stored in milliseconds, both absolute
                // and relative to the trace start.
                chartDisplayParamsList[0].XMin = DateTimeConverter.oaDateToMsec(chartMinX);
                chartDisplayParamsList[0].XMax = DateTimeConverter.oaDateToMsec(chartMaxX);
                chartDisplayParamsList[0].XMinByTrace = chartDisplayParamsList[0].XMin - traceStartTime;
                chartDisplayParamsList[0].XMaxByTrace = chartDisplayParamsList[0].XMax - traceStartTime;
                // Auto scale stays on only when the new view size type is Auto; any other view
                // change counts as a fixed range.
                chartDisplayParamsList[0].XAutoScale = e.NewSizeType == DateTimeIntervalType.Auto;

                ChartArea chartArea_event = this._rasterAndFiringRateChart.ChartAreas[ConstProvider.EVENT_CHART_NAME];
                // The bounds are already OA dates here, so no conversion is needed, unlike the
                // selection handler.
                chartArea_event.AxisY.Minimum = chartMinX;
                chartArea_event.AxisY.Maximum = chartMaxX;
            }
        }
        /// <summary>
        /// Event handler when the form size changed.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void RasterAndFiringRateForm_SizeChanged(object sender, EventArgs e)
        {
            this.SetLUTBarPositions();
        }

        /// <summary>
        /// Closes this child form and passes null to parent form when this form is closed.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">form closed event argument</param>
        private void RasterAndFiringRateForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MainForm mainForm = (MainForm)this.MdiParent;
            // The parent's reference is cleared so it no longer points at a closed form.
            mainForm.RasterAndFiringRateForm = null;
        }

        /// <summary>
        /// Event handler for saving chart image options
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void saveChartImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainForm mainForm = (MainForm)this.MdiParent;
            this._saveFileDialog.FilterIndex = mainForm.SaveChartImageFilterIndex;

            if (this._saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // create chart
                    ChartMaker chartMaker = new ChartMaker();
                    chartMaker.SaveChartAsImage(this, this._saveFileDialog.FileName);
                    // The filter choice is remembered only after the image was saved without an
                    // exception.
                    mainForm.SaveChartImageFilterIndex = this._saveFileDialog.FilterIndex;
                }
                catch (Exception ex)
                {
                    Utilities.ShowErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Event Handler for modifying chart
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void modifyChartMenu_Click(object sender, EventArgs e)
        {
            MainForm mainForm = (MainForm)this.MdiParent;
            ChartPropertiesDialog chartPropertiesDialog = new ChartPropertiesDialog(mainForm, mainForm.ChartPropertiesDialogSelectedTab);
            if (chartPropertiesDialog.ShowDialog() == DialogResult.OK)
            {
                // Without input data there is nothing to draw; the dialog is disposed on this
                // early return as well.
                if (DataManager.Instance.InputData == null)
                {
                    chartPropertiesDialog.Dispose();
                    return;
                }

                try
                {
                    if (DataManager.Instance.FiringRateData == null)   // a cancelled detection clears it
                    {
                        FiringRateCalculator.GetFiringRate(mainForm.SettingsForm.TraceNumber, mainForm.SettingsForm.BinWidth, false, mainForm.SettingsForm.NumBinsForSmoothing);
                    }
                    ChartMaker chartMaker = new ChartMaker();

                    // A full redraw rebuilds the raster plot; otherwise only properties of the
                    // existing chart are changed.
                    if (chartPropertiesDialog.IsRasterPlotRedrawn)
                    {
                        chartMaker.DrawRasterPlotAndFiringRateChart(this, mainForm.SettingsForm.TraceNumber, mainForm.SettingsForm.BinWidth, mainForm.SettingsForm.DetectionMethod, mainForm.SettingsForm.HighThreshold, mainForm.SettingsForm.LowThreshold);
                    }
                    else
                    {
                        chartMaker.ModifyRasterPlotAndFiringRateChart(this, mainForm.SettingsForm.TraceNumber);
                    }
                }
                catch(Exception ex)
                {
                    Utilities.ShowErrorMessage(ex);
                }

                // set the selected tab index
                mainForm.ChartPropertiesDialogSelectedTab = chartPropertiesDialog.SelectedTabIndex;
            }
            // A dialog shown with ShowDialog is not disposed when it closes, so it is released
            // here on every path.
            chartPropertiesDialog.Dispose();
        }

        /// <summary>
        /// Save the firing rate and time data as CSV format
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void saveChartAsCSVMenu_Click(object sender, EventArgs e)
        {
            MainForm mainForm = (MainForm)this.MdiParent;
            int traceNum = mainForm.SettingsForm.TraceNumber;

            // Short-circuit evaluation keeps InputData from being read when FiringRateData is
            // null. The per-trace flag blocks export of a trace that was never analyzed.
            if (DataManager.Instance.FiringRateData == null || !DataManager.Instance.InputData.DataParameters.AnalyzedTraces[traceNum - 1])
            {
                Utilities.ShowWariningMessage("There is no ASDR data.");
                return;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "CSV (*.csv)|*.csv";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    this.saveASDRAsCSV(saveFileDialog.FileName, traceNum);
                }
                catch (Exception ex)
                {
                    Utilities.ShowErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Save burst data and network burst data as CSV format
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void saveBurstAsCSVMenu_Click(object sender, EventArgs e)
        {
            if (DataManager.Instance.BurstData == null || DataManager.Instance.FiringRateData == null)
            {
                Utilities.ShowWariningMessage("There is no results data.");
                return;
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "CSV (*.csv)|*.csv";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    MainForm mainForm = (MainForm)this.MdiParent;
                    // Only the currently selected trace is exported.
                    DataManager.Instance.BurstEventExtractor.SaveBurstEventsAsCSV(saveFileDialog.FileName, new int[] { mainForm.SettingsForm.TraceNumber }, mainForm.SettingsForm.BinWidth);
                }
                catch (Exception ex)
                {
                    Utilities.ShowErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Set LUT bar position
        /// </summary>
        public void SetLUTBarPositions()
        {
            // width of lut Picture Box should be determined by the form size ratio.
            if ((int)(this.Size.Width * 0.02) < 22)
            {
                this._lutPictureBox.Location = new System.Drawing.Point((int)(this.Size.Width * 0.91), (int)(this.Size.Height * 0.34));
                this._lutPictureBox.Size = new System.Drawing.Size((int)(this.Size.Width * 0.02), (int)(this.Size.Height * 0.25));
            }
            else
            {
                this._lutPictureBox.Location = new System.Drawing.Point((int)(this.Size.Width * 0.915), (int)(this.Size.Height * 0.34));
                this._lutPictureBox.Size = new System.Drawing.Size(22, (int)(this.Size.Height * 0.25));
            }

            // -8 for fitting with text center.
            this._levelMinLabel.Location = new System.Drawing.Point((int)(this._lutPictureBox.Location.X + this._lutPictureBox.Size.Width + this._lutPictureBox.Size.Width * 0.3), this._lutPictureBox.Location.Y + this._lutPictureBox.Size.Height - 8);
            this._levelMaxLabel.Location = new System.Drawing.Point((int)(this._lutPictureBox.Location.X + this._lutPictureBox.Size.Width + this._lutPictureBox.Size.Width * 0.3), this._lutPictureBox.Location.Y - 8);
        }

        /// <summary>
        /// Save the firing rate and time data as CSV format
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <param name="traceNum">trace number</param>
        public void saveASDRAsCSV(string filePath, int traceNum)
        {
            try
            {
                // Passing false overwrites an existing file instead of appending to it.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath, false))
                {
                    List<string[]> dataStrList = this.GetDataStrList(traceNum);
                    for (int i = 0; i < dataStrList.Count; i++)
                    {
                        string[] dataArr = dataStrList[i];
                        string line = String.Join(",", dataArr);
                        sw.WriteLine(line);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure inside the using block, including errors from GetDataStrList, is
                // reported with this single message; the original exception is not kept.
                throw new MCBAException("Cannot create a file.");
            }
        }

        /// <summary>
        /// Gets data string list
        /// </summary>
        /// <param name="traceNum">trace number</param>
        /// <returns>data string list</returns>
        private List<string[]> GetDataStrList(int traceNum)
        {
            List<string[]> dataStrList = new List<string[]>();

            // add header
            string[] header = new string[2] { "time (ms)", "ASDR (spikes/s)" };
            dataStrList.Add(header);

            // Both lists are read for the same 1-based trace, and elapsedTimeList must be at least
            // as long as firingRateList.
            double[] firingRateList = DataManager.Instance.FiringRateData.SmoothedTotalChFiringRateList[traceNum - 1];
            double[] elapsedTimeList = DataManager.Instance.FiringRateData.ElapsedTimeList[traceNum - 1];

            for (int i = 0; i < firingRateList.Length; i++)
            {
                string[] dataStr = new string[2];
                // InvariantCulture always writes '.' as the decimal separator, so a comma
                // separator could not split a value across CSV columns.
                dataStr[0] = elapsedTimeList[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
                // NaN rates are written as empty cells rather than as the text "NaN".
                dataStr[1] = double.IsNaN(firingRateList[i]) ? string.Empty : firingRateList[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
                dataStrList.Add(dataStr);
            }

            return dataStrList;
        }
    }
}
