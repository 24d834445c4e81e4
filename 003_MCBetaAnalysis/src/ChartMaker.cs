using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;


namespace MultiChBurstAnalysis
{
    /// <summary>
    /// Draws the raster plot, firing-rate chart, threshold lines and burst bars onto the form's
    /// chart, reading all data from DataManager. Series are found again by name, so names must stay
    /// unique.
    /// </summary>
    class ChartMaker
    {
        private const int
            LOWER_OFFSET_LEVEL = 55;
        
        /// <summary>
        /// Used as the cursor interval and the smallest scroll step, so selections are effectively
        /// not snapped.
        /// </summary>
        private const double
            DELTA_X_SELECTION = 1E-12;      // sec

        private const string
            CHART_TIME_FORMAT = "'0d:'HH:mm:ss:fff";

        /// <summary>
        /// Must differ from the channel series names, which are channel numbers as text.
        /// </summary>
        private const string
            DUMMY_SERIES_NAME = "DammyData";

        private const int
            MARKER_SIZE_0 = 0;

        private const int
            DEFAULT_BORDER_WIDTH = 1;
        
        /// <summary>
        /// Five entries, indexed by GetColor for levels 0-4, matching the 5 levels from
        /// GetNumLevels.
        /// </summary>
        private readonly Color[]
            colorLevel = new[] {Color.Purple, Color.Blue, Color.Green, Color.Orange, Color.Red};


        #region Public Method

        public ChartMaker()
        {
        }

        /// <summary>
        /// Order matters. InitializeChart removes every series. Raster series must exist before
        /// SetRasterMarker looks them up by channel name. The firing-rate X range is copied from
        /// the raster view, so the raster is set up first. Burst bars are drawn only once detection
        /// has run.
        /// </summary>
        public void DrawRasterPlotAndFiringRateChart(RasterAndFiringRateForm form, int traceNum, int binWidth, DetectionMethod detectionMethod, double highThreshold, double lowThreshold)
        {
            InitializeChart(form, traceNum);
            var chart = form._rasterAndFiringRateChart;

            DrawRasterPlot(chart, traceNum);
            SetRasterMarker(form, traceNum);
            DrawFiringRateChart(chart, traceNum, binWidth, detectionMethod, highThreshold, lowThreshold);

            if (DataManager.Instance.BurstData != null)
            {
                DrawEventChart(chart, traceNum);
            }
        }

        /// <summary>
        /// Re-applies settings to series made by an earlier Draw call; nothing is recreated, and
        /// burst bars are refilled.
        /// </summary>
        public void ModifyRasterPlotAndFiringRateChart(RasterAndFiringRateForm form, int traceNum)
        {
            if (form._rasterAndFiringRateChart == null)
            {
                return;
            }

            var chart = form._rasterAndFiringRateChart;

            ModifyRasterPlot(chart, traceNum);
            SetRasterMarker(form, traceNum);
            ModifyFiringRateChart(chart, traceNum);

            if (DataManager.Instance.BurstData != null)
            {
                DrawEventChart(chart, traceNum);
            }
        }

        /// <summary>
        /// In Normal mode the low line is removed; other methods leave it as it is.
        /// </summary>
        public void DrawThresholdLines(Chart chart, int traceNum, DetectionMethod detectionMethod, double highThreshold, double lowThreshold)
        {
            DrawThresholdLine(chart, traceNum, ConstProvider.THRESHOLD_LINE_NAME, highThreshold, ChartDashStyle.Solid);

            // if not SchmittTrigger: remove lowThreshold and lowThresholdLine
            if (detectionMethod == DetectionMethod.Normal)
            {
                chart.Series.Remove(chart.Series.FindByName(ConstProvider.LOW_THRESHOLD_LINE_NAME));
            }
            else if (detectionMethod == DetectionMethod.SchmittTrigger)
            {
                DrawThresholdLine(chart, traceNum, ConstProvider.LOW_THRESHOLD_LINE_NAME, lowThreshold, ChartDashStyle.Dash);
            }
        }

        /// <summary>
        /// Reuses the named series if it exists. The line spans trace start to trace end at a
        /// constant y on the secondary Y axis, whose range SetFiringRateChartAxes aligns with the
        /// primary.
        /// </summary>
        private void DrawThresholdLine(Chart chart, int traceNum, string thresholdLineName, double threshold, ChartDashStyle chartDashStyle)
        {
            var thresholdLine = chart.Series.FindByName(thresholdLineName);
            if (thresholdLine == null)
            {
                thresholdLine = new Series(thresholdLineName);
                thresholdLine.YAxisType = AxisType.Secondary;

                chart.Series.Add(thresholdLine);

                var chartArea = chart.ChartAreas[ConstProvider.FIRING_RATE_CHART_NAME];
                thresholdLine.ChartArea = chartArea.Name;
                chartArea.AxisX.LabelStyle.Format = CHART_TIME_FORMAT;
                thresholdLine.XValueType = ChartValueType.Time;
            }
            else
            {
                thresholdLine.Points.Clear();   // if Series already exists: clear points
            }

            var traceStartTime = DataManager.Instance.InputData.DataParameters.TraceStartTimeList[traceNum - 1];
            var traceEndTime = traceStartTime + DataManager.Instance.InputData.DataParameters.TraceDuration;

            thresholdLine.Points.AddXY(DateTimeConverter.msecToOADate(traceStartTime), threshold);
            thresholdLine.Points.AddXY(DateTimeConverter.msecToOADate(traceEndTime), threshold);

            thresholdLine.ChartType = SeriesChartType.Line;
            thresholdLine.BorderWidth = 1;
            thresholdLine.BorderDashStyle = chartDashStyle;
            thresholdLine.Color = Color.Blue;
            thresholdLine.IsVisibleInLegend = false;
        }

        public void DrawEventChart(Chart chart, int traceNum)
        {
            // Each burst is a bar at X = 1 spanning start time to end time on the Y axis; the X
            // range 0-2 centres it.
            var eventChartArea = chart.ChartAreas[ConstProvider.EVENT_CHART_NAME];

            var eventChart = chart.Series.FindByName(ConstProvider.EVENT_CHART_NAME);
            if (eventChart == null)
            {
                eventChart = new Series(ConstProvider.EVENT_CHART_NAME);
                chart.Series.Add(eventChart);

                eventChart.ChartArea = eventChartArea.Name;
                eventChart.ChartType = SeriesChartType.RangeBar;
            }
            else
            {   // if Series already exists: clear
                eventChart.Points.Clear();
                eventChart.YValueType = ChartValueType.Auto;
            }

            var eventDataList = DataManager.Instance.BurstData.TraceBurstDataList[traceNum - 1].BurstEventDataList;
            for (var eventIndex = 0; eventIndex < eventDataList.Count; eventIndex++)
            {
                var eventData = eventDataList[eventIndex];
                eventChart.Points.AddXY(1, DateTimeConverter.msecToOADate(eventData.EventStartTime), DateTimeConverter.msecToOADate(eventData.EventStartTime + eventData.EventDuration));
            }

            eventChart.YValueType = ChartValueType.Time;
            eventChartArea.AxisY.LabelStyle.Format = CHART_TIME_FORMAT;
            eventChart.Color = Color.Black;

            eventChart.SetCustomProperty("PointWidth", "1");

            eventChartArea.AxisX.Minimum = 0;
            eventChartArea.AxisX.Maximum = 2;

            var firingRateChartArea = chart.ChartAreas[ConstProvider.FIRING_RATE_CHART_NAME];
            // The Y range follows the firing-rate chart's current X view so the bars line up with
            // the time axis. That view must be set first.
            eventChartArea.AxisY.Minimum = firingRateChartArea.AxisX.ScaleView.ViewMinimum;
            eventChartArea.AxisY.Maximum = firingRateChartArea.AxisX.ScaleView.ViewMaximum;

            var chartDisplayParams = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.FiringRate];
            eventChartArea.AxisX.TitleFont = chartDisplayParams.YTitleFont;
            eventChartArea.AxisX.Title = "";

            // On the draw path this series is added after SetFiringRateChartArea hid the others
            // from the legend, so it keeps its entry.
            eventChart.LegendText = "Bursts";
        }

        /// <summary>
        /// Renders the chart, then overlays the LUT bar and its labels at their form positions,
        /// which assumes they sit over the chart at the same offsets. Only lower-case .emf, .bmp
        /// and .png are written; any other extension saves nothing.
        /// </summary>
        public void SaveChartAsImage(RasterAndFiringRateForm form, string filePath)
        {
            if (form._rasterAndFiringRateChart == null)
            {
                return;
            }

            var width = form._rasterAndFiringRateChart.Width;
            var height = form._rasterAndFiringRateChart.Height;
            using (var bitmap = new Bitmap(width, height))
            {
                form._rasterAndFiringRateChart.DrawToBitmap(bitmap, new Rectangle(new Point(0, 0), new Size(width, height)));
                if (form._lutPictureBox.Visible || !form.IsMdiChild)
                {   // "_lut*" is simply draw on chart
                    form._lutPictureBox.DrawToBitmap(bitmap, new Rectangle(form._lutPictureBox.Location, form._lutPictureBox.Size));
                    form._levelMinLabel.DrawToBitmap(bitmap, new Rectangle(form._levelMinLabel.Location, form._levelMinLabel.Size));
                    form._levelMaxLabel.DrawToBitmap(bitmap, new Rectangle(form._levelMaxLabel.Location, form._levelMaxLabel.Size));
                }

                switch (Path.GetExtension(filePath))
                {
                    case ".emf":
                        bitmap.Save(filePath, ImageFormat.Emf);
                        break;

                    case ".bmp":
                        bitmap.Save(filePath, ImageFormat.Bmp);
                        break;

                    case ".png":
                        bitmap.Save(filePath, ImageFormat.Png);
                        break;
                }
            }
        }

        #endregion

        #region Private Method

        #region Initialization
        /// <summary>
        /// Axis range params are updated before anything is drawn, because later steps read XMin
        /// and XMax from them.
        /// </summary>
        private void InitializeChart(RasterAndFiringRateForm form, int traceNum)
        {
            UpdateAxisRangeParams(traceNum);

            var chart = form._rasterAndFiringRateChart;
            chart.Series.Clear();                       // clear all rasters and chart
            chart.Legends.Clear();

            var rasterChartArea = chart.ChartAreas[ConstProvider.RASTER_PLOT_NAME];
            rasterChartArea.AxisX.MajorTickMark.Enabled = false;
            rasterChartArea.AxisX.LabelStyle.Enabled = false;
            rasterChartArea.AxisX.Title = "";

            if (rasterChartArea.AxisX.ScaleView.IsZoomed)
            {
                rasterChartArea.AxisX.ScaleView.ZoomReset();
            }
        }

        /// <summary>
        /// Entry 0 is the source, and every chart type gets the same range. Manual mode turns
        /// trace-relative limits into session time: trace start 60000 with XMinByTrace 5000 gives
        /// XMin 65000. A start at or past the trace end falls back to the trace start, and an end
        /// past it is clamped.
        /// </summary>
        private void UpdateAxisRangeParams(int traceNum)
        {
            var chartDisplayParamsList = DataManager.Instance.ChartDisplayParamsList;
            var xAutoScale = chartDisplayParamsList[0].XAutoScale;
            var traceStartTime = DataManager.Instance.InputData.DataParameters.TraceStartTimeList[traceNum - 1];
            var traceDuration = DataManager.Instance.InputData.DataParameters.TraceDuration;
            var traceEndTime = traceStartTime + traceDuration;

            if (xAutoScale)
            {
                // if xAutoScale == true: initialize chart x-axis range
                for (int chartNum = 0; chartNum < (int) ChartDisplayType.Count; chartNum++)
                {
                    chartDisplayParamsList[chartNum].XMin = traceStartTime;
                    chartDisplayParamsList[chartNum].XMax = traceEndTime;
                    chartDisplayParamsList[chartNum].XMinByTrace = 0.0;
                    chartDisplayParamsList[chartNum].XMaxByTrace = traceDuration;
                    chartDisplayParamsList[chartNum].XAutoScale = true;
                }
            }
            else
            {
                // if xAutoScale == false: change xMin and xMax from definition by relative time [0-, where "traceDuration = X"] to [traceStartTime-traceEndTime]
                // xAutoScale ==> always set false
                var xMin = traceStartTime + chartDisplayParamsList[0].XMinByTrace;
                var xMax = traceStartTime + chartDisplayParamsList[0].XMaxByTrace;

                // check xMin and xMax are in trace range (as arrows who draw other trace)
                if (xMin >= traceEndTime)
                {
                    xMin = traceStartTime;
                }

                if (xMax > traceEndTime)
                {
                    xMax = traceEndTime;
                }
                
                // setting
                for (int chartNum = 0; chartNum < (int) ChartDisplayType.Count; chartNum++)
                {
                    chartDisplayParamsList[chartNum].XMin = xMin;
                    chartDisplayParamsList[chartNum].XMax = xMax;
                    chartDisplayParamsList[chartNum].XAutoScale = false;
                }
            }
        }

        #endregion

        #region Draw and Modify Chart
        /// <summary>
        /// In All mode the Y row is the channel number, leaving gaps for absent channels; otherwise
        /// rows run 1..n in list order.
        /// </summary>
        private void DrawRasterPlot(Chart chart, int traceNum)
        {
            var traceData = DataManager.Instance.InputData[traceNum - 1];
            var rasterChannelList = DataManager.Instance.InputData.DataParameters.RasterChannelList;
            var chartParams = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.RasterPlot];

            // set "raster plot"
            for (var index = 1; index <= rasterChannelList.Length; index++)
            {
                var channelNum = rasterChannelList[index - 1];
                // rasterNum: On a specific trace, a raster in another channel becomes vacant. mod-ed in order to give it no vacant rasterNum. 
                // On the other hand, in "DataChannelOnly" mode, rasterNum is channelNum. mod-ed in order not to move it
                var rasterNum = chartParams.RasterChannelDisplayMode == RasterChannelDisplayMode.All ? channelNum : index;  // (false: mod-ed / true: channelNum)

                // X positions use session times, while SetRasterMarker colours these points by
                // index from within-trace times, so both lists must pair up element by element.
                DrawSingleChRasterPlot(chart, rasterNum, channelNum, traceData[channelNum - 1].EventTimeBySession);
            }

            DrawDummyPlot(chart, traceNum);
            SetRasterPlotArea(chart, traceNum, chartParams);
        }

        private void DrawSingleChRasterPlot(Chart chart, int rasterNum, int channelNum, List<double> rasterData)
        {
            // SetRasterMarker finds this series by this name.
            var series = new Series(channelNum.ToString());     // create Series here (plot 1 channel per 1 Series)
            chart.Series.Add(series);

            var chartArea = chart.ChartAreas[ConstProvider.RASTER_PLOT_NAME];
            series.ChartArea = chartArea.Name;
            // ErrorBar with marker size 0 draws each spike as a vertical tick from rasterNum - 0.3
            // to rasterNum + 0.3.
            series.ChartType = SeriesChartType.ErrorBar;        // attempt to plot raster by drawing "error bar", but its easier to control "raster"
            series.MarkerStyle = MarkerStyle.Circle;
            series.MarkerSize = MARKER_SIZE_0;
            series.BorderWidth = DEFAULT_BORDER_WIDTH;

            var chartParams = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.RasterPlot];
            // Point colours are replaced afterwards by SetRasterMarker.
            series.Color = chartParams.BgColor;    // set background color once. It is off the screen obviously since it's impossible to click on "background" by mouse.

            var rasterPlotData = DateTimeConverter.msecToOADate(rasterData);
            chartArea.AxisX.LabelStyle.Format = CHART_TIME_FORMAT;
            series.XValueType = ChartValueType.Time;

            for (var index = 0; index < rasterData.Count; index++)
            {
                series.Points.AddXY(rasterPlotData[index], rasterNum, rasterNum - 0.3, rasterNum + 0.3);    // error bar length = 0.6 (rasterNum - 0.3 and rasterNum + 0.3)
            }
        }

        /// <summary>
        /// Adds NaN points one second apart, starting at the trace start. Duration 10500 ms gives
        /// indices 0..10, so 11 points.
        /// </summary>
        private void DrawDummyPlot(Chart chart, int traceNum)
        {
            var series = new Series(DUMMY_SERIES_NAME);
            chart.Series.Add(series);

            var chartArea = chart.ChartAreas[ConstProvider.RASTER_PLOT_NAME];
            series.ChartArea = chartArea.Name;
            series.ChartType = SeriesChartType.Point;       // To plot a dummy data, chart type must be definitely "Point". The result will be transparent because MarkerSize = 0 and MarkerStyle = None
            series.MarkerStyle = MarkerStyle.None;          // DISABLED (transparent)
            series.MarkerSize = MARKER_SIZE_0;              // DISABLED (transparent)
            series.BorderWidth = DEFAULT_BORDER_WIDTH;
            
            var traceStartTime = DataManager.Instance.InputData.DataParameters.TraceStartTimeList[traceNum - 1];
            var traceDuration = DataManager.Instance.InputData.DataParameters.TraceDuration;

            // plot raster: numbers are useless, its not used at all. 
            // X-value is decimal format, Y-value has nothing. just plot 1-pt / 1-sec / 1-Series
            // PointNum = "traceDuration [msec]" * 0.001 = "traceDuration [sec]"
            List<double> eventTimeData = new List<double>();
            for (var index = 0; index <= (int) (traceDuration * 0.001); index++)
            {
                eventTimeData.Add(traceStartTime + index * 1000);
            }

            var rasterPlotData = DateTimeConverter.msecToOADate(eventTimeData);

            chartArea.AxisX.LabelStyle.Format = CHART_TIME_FORMAT;
            series.XValueType = ChartValueType.Time;

            for (var index = 0; index < eventTimeData.Count; index++)
            {
                series.Points.AddXY(rasterPlotData[index], double.NaN);     // add "NaN pt at every 1 sec" to establish grid lines. "NaN pt" don't be displayed
            }
        }

        /// <summary>
        /// Changes only the area colour and the axes; series and points are kept.
        /// </summary>
        private void ModifyRasterPlot(Chart chart, int traceNum)
        {
            // Modified means "change params". No step with draw Series-object or ChartArea-object
            // ModifyRasterPlot -> SetRasterPlotAxes / SetRasterMarker / ModifyFiringRateChart

            var rasterPlotChartArea = chart.ChartAreas[ConstProvider.RASTER_PLOT_NAME];
            if (rasterPlotChartArea == null)
            {
                return;
            }

            var chartParams = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.RasterPlot];
            rasterPlotChartArea.BackColor = chartParams.BgColor;

            SetRasterPlotAxes(chart, traceNum);
        }

        private void SetRasterPlotArea(Chart chart, int traceNum, ChartDisplayParams chartParams)
        {
            var chartArea = chart.ChartAreas[ConstProvider.RASTER_PLOT_NAME];
            if (chartArea == null)
            {
                return;
            }

            chartArea.BackColor = chartParams.BgColor;
            SetRasterPlotAxes(chart, traceNum);
            SetXSelectionWithScroll(chartArea);         // Raster plot: can scroll

            chartArea.AxisX.Enabled = AxisEnabled.True;
            chartArea.AxisY.Enabled = AxisEnabled.True;
            chartArea.AxisX.Title = "Time";
            chartArea.AxisY.Title = "Channel Number";
        }
        
        #region RasterPlot Marker
        /// <summary>
        /// Bin levels are computed once per trace and applied to each channel's points. The LUT bar
        /// is shown only for Grayscale and Color.
        /// </summary>
        private void SetRasterMarker(RasterAndFiringRateForm form, int traceNum)
        {
            var numLevels = GetNumLevels();
            var firingRateLevels = GetFiringRateLevel(traceNum, numLevels);
            var rasterMarkerType = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.RasterPlot].RasterMarkerType;

            var chart = form._rasterAndFiringRateChart;
            var traceData = DataManager.Instance.InputData[traceNum - 1];
            var binWidth = DataManager.Instance.FiringRateData.BinWidth;
            var rasterChannelList = DataManager.Instance.InputData.DataParameters.RasterChannelList;

            for (var index = 1; index <= rasterChannelList.Length; index++)
            {
                var channelNum = rasterChannelList[index - 1];
                var series = chart.Series[channelNum.ToString()];
                SetMarkerPresentation(series, rasterMarkerType, traceData[channelNum - 1].EventTimeByTrace, firingRateLevels, numLevels, binWidth);
            }

            if (rasterMarkerType == RasterMarkerType.Grayscale || rasterMarkerType == RasterMarkerType.Color)
            {
                ShowLUTBar(form, true);
                MakeLUTBar(form, numLevels);
            }
            else
            {
                ShowLUTBar(form, false);
            }
        }

        private int GetNumLevels()
        {
            var rasterMarkerType = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.RasterPlot].RasterMarkerType;

            if (rasterMarkerType == RasterMarkerType.Grayscale || rasterMarkerType == RasterMarkerType.Color)
            {
                return 5;   // optimal num. level is 5 (according to ref.)
            }

            return 1;       // grayscale and colored raster: numLevels is one that corresponds to white dot (black raster: useless params)
        }

        /// <summary>
        /// level = floor(rate / RasterLevelMax * numLevels). With max 100 and 5 levels, 45 gives 2
        /// and 100 gives 5, which GetGrayscale and GetColor treat as over range.
        /// </summary>
        private int[] GetFiringRateLevel(int traceNum, int numLevels)
        {
            var chartDisplayParamsList = DataManager.Instance.ChartDisplayParamsList;

            // max/min OfFRLevel (but no definition (numLevels - 1))
            const int minOfFiringRateLevel = 0;
            var maxOfFiringRateLevel = chartDisplayParamsList[(int) ChartDisplayType.RasterPlot].RasterLevelMax;
            
            // (totalChFiringRate[n] - minOfFiringRateLevel) / (maxOfFRLevel - minOfFRLevel) ===> [0-1] ratio, and ratio * (numLevels - 1) ===> [0-(numLevels - 1)]
            var totalChFiringRate = DataManager.Instance.FiringRateData.TotalChFiringRateList[traceNum - 1];
            var firingRateLevel = new int[totalChFiringRate.Length];

            for (var index = 0; index < totalChFiringRate.Length; index++)
            {
                firingRateLevel[index] = (int) System.Math.Floor((totalChFiringRate[index] - minOfFiringRateLevel) / (maxOfFiringRateLevel - minOfFiringRateLevel) * numLevels);
                // maxOfFiringRateLevel is the value converted to [numLevels - 1]
            }

            return firingRateLevel;
        }

        /// <summary>
        /// The bin index is the within-trace time divided by binWidth, which must be the width used
        /// to build firingRateLevel. Plain mode colours every point black.
        /// </summary>
        private void SetMarkerPresentation(Series series, RasterMarkerType rasterMarkerType, List<double> rasterData, int[] firingRateLevel, int numLevels, int binWidth)
        {
            if (rasterMarkerType == RasterMarkerType.Grayscale)
            {
                for (var index = 0; index < rasterData.Count; index++)
                {
                    var level = (int) System.Math.Floor(rasterData[index] / binWidth);
                    // cf. firingRateLevel.Length = totalTime / binWidth
                    if (level < firingRateLevel.Length)
                    {   // OK: [0, totalTime)
                        var color = GetGrayscale(firingRateLevel[level], numLevels);
                        series.Points[index].Color = color;
                    }
                    else
                    {   // NG: overTime (color in non-use level: red)
                        series.Points[index].Color = Color.Red;
                    }
                }
            }
            else if (rasterMarkerType == RasterMarkerType.Color)
            {
                for (var index = 0; index < rasterData.Count; index++)
                {
                    var level = (int) System.Math.Floor(rasterData[index] / binWidth);
                    // cf. firingRateLevel.Length = totalTime / binWidth
                    if (level < firingRateLevel.Length)
                    {   // OK: [0, totalTime)
                        var color = GetColor(firingRateLevel[level]);
                        series.Points[index].Color = color;
                    }
                    else
                    {   // NG: overTime (color in non-use level: black)
                        series.Points[index].Color = Color.Black;
                    }
                }
            }
            else
            {
                for (var index = 0; index < rasterData.Count; index++)
                {
                    series.Points[index].Color = Color.Black;
                }
            }
        }

        /// <summary>
        /// The integer step is taken first. With 5 levels, (int)(200 / 4) = 50, so levels 0..4 give
        /// 200, 150, 100, 50, 0: low rates are light grey and high rates black. numLevels must
        /// exceed 1.
        /// </summary>
        private Color GetGrayscale(int level, int numLevels)
        {
            int colorValue;
            if (0 <= level && level < numLevels)
            {   // level 0:deap(lower) ~ numLevels - 1:brighten(higher) : apply 200 gray levels
                colorValue = (int) (200.0 / (numLevels - 1)) * (numLevels - 1 - level);     // avoid loss of significance
            }
            else
            {
                if (level >= numLevels)
                {
                    colorValue = 0;     // overLevels: black
                }
                else
                {
                    colorValue = 200;     // minusLevels: gray
                }
            }

            return Color.FromArgb(colorValue, colorValue, colorValue);
        }

        /// <summary>
        /// Levels 0-4 map purple to red; levels above 4 stay red and negative levels are black.
        /// </summary>
        private Color GetColor(int level)
        {
            if (0 <= level && level <= 4)
            {
                return colorLevel[level];
            }

            return level > 4 ? colorLevel[4] : Color.Black;     // overLevel: color / minusLevel: black
        }
        
        private void ShowLUTBar(RasterAndFiringRateForm form, bool isVisible)
        {   // visible or not
            form._lutPictureBox.Visible = isVisible;
            form._levelMinLabel.Visible = isVisible;
            form._levelMaxLabel.Visible = isVisible;
        }

        /// <summary>
        /// Height is trimmed to a multiple of numLevels. 203 px with 5 levels gives 200 px, 40 px
        /// per level, with level 0 at the bottom (rows 160-199).
        /// </summary>
        public void MakeLUTBar(RasterAndFiringRateForm form, int numLevels)
        {
            var picBox = form._lutPictureBox;
            var bitmap = new Bitmap(picBox.Width, picBox.Height - (picBox.Height % numLevels));     // align with #height of level bar/offset to avoid residual

            var levelUnitHeight = bitmap.Height / numLevels;
            var chartParams = DataManager.Instance.ChartDisplayParamsList[(int)ChartDisplayType.RasterPlot];

            for (var level = 0; level < numLevels; level++)
            {
                var barColor = Color.Black;
                if (chartParams.RasterMarkerType == RasterMarkerType.Grayscale)
                {
                    barColor = GetGrayscale(level, numLevels);
                }
                else if (chartParams.RasterMarkerType == RasterMarkerType.Color)
                {
                    barColor = GetColor(level);
                }

                var yStart = levelUnitHeight * (numLevels - level - 1);
                var yEnd = yStart + levelUnitHeight - 1;    // for-using index: include end-1
                for (var y = yStart; y <= yEnd; y++)
                {
                    for (var x = 0; x < bitmap.Width; x++)
                    {
                        bitmap.SetPixel(x, y, barColor);
                    }
                }
            }

            // The old image is disposed only after the new one is assigned, so the box never holds
            // a disposed image.
            var previousImage = picBox.Image;
            picBox.Image = bitmap;
            previousImage?.Dispose();
            form._levelMinLabel.Text = "0";     // why over write? because (label__background-transparent / label__writing-character=[0-max]) is selected
            form._levelMaxLabel.Text = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.RasterPlot].RasterLevelMax.ToString();
            form.SetLUTBarPositions();
        }

        #endregion

        #region Raster Plot Axis
        /// <summary>
        /// A display mode other than the two handled leaves the Y axis untouched.
        /// </summary>
        private void SetRasterPlotAxes(Chart chart, int traceNum)
        {
            var rasterPlotChartArea = chart.ChartAreas[ConstProvider.RASTER_PLOT_NAME];
            if (rasterPlotChartArea == null)
            {
                return;
            }

            var chartParams = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.RasterPlot];
            SetRasterPlotXAxis(rasterPlotChartArea, traceNum, chartParams);

            if (chartParams.RasterChannelDisplayMode == RasterChannelDisplayMode.All)
            {
                SetRasterPlotYAxis(rasterPlotChartArea, chartParams);
            }
            else if (chartParams.RasterChannelDisplayMode == RasterChannelDisplayMode.DataChannelOnly)
            {
                SetRasterPlotCustomYAxis(rasterPlotChartArea, chartParams);
            }
        }

        private void SetRasterPlotXAxis(ChartArea chartArea, int traceNum, ChartDisplayParams chartParams)
        {
            var traceStartTime = DataManager.Instance.InputData.DataParameters.TraceStartTimeList[traceNum - 1];
            var traceEndTime = traceStartTime + DataManager.Instance.InputData.DataParameters.TraceDuration;

            // Reset first so a zoom left from a previous trace does not carry over. The axis spans
            // the whole trace, and the view is zoomed only when XMin..XMax differs from it.
            chartArea.AxisX.ScaleView.ZoomReset();
            chartArea.AxisX.Minimum = DateTimeConverter.msecToOADate(traceStartTime);
            chartArea.AxisX.Maximum = DateTimeConverter.msecToOADate(traceEndTime);

            // xMin/xMax may be a time past/future than traceStartTime/traceEndTime (xAutoScale = false)
            if (!chartParams.XAutoScale)
            {
                // XMin and XMax are session times; when they equal the trace bounds, no zoom is
                // applied.
                if (chartParams.XMin != traceStartTime || chartParams.XMax != traceEndTime)
                {
                    chartArea.AxisX.ScaleView.Zoom(DateTimeConverter.msecToOADate(chartParams.XMin), DateTimeConverter.msecToOADate(chartParams.XMax));
                }
            }

            chartArea.AxisX.MajorTickMark.Enabled = true;
            chartArea.AxisX.IntervalAutoMode = IntervalAutoMode.FixedCount;

            chartArea.AxisX.LabelStyle.Enabled = true;
            chartArea.AxisX.LabelStyle.Font = chartParams.XLabelFont;
            chartArea.AxisX.TitleFont = chartParams.XTitleFont;
        }

        /// <summary>
        /// The auto range is 0..NumChannels + 1; 16 channels give 0..17, with ticks every 5 because
        /// the span is 10 or more.
        /// </summary>
        private void SetRasterPlotYAxis(ChartArea chartArea, ChartDisplayParams chartParams)
        {
            double yMin, yMax;
            // set yAxis range
            if (chartParams.YAutoScale)
            {   // pattern: autoScale --> min = 0 (not (1,1)) / max = NumChannels + 1 (to display tick at edge of up)
                yMin = 0;
                yMax = DataManager.Instance.InputData.DataParameters.NumChannels + 1;
            }
            else
            {
                // a) autoScale == false -- user select down bottom ch# like (5,7) --> plot (5,7)
                // b) autoScale == false -- user select (3,17) --> plot (3,17)
                // therefore... yMin = ByUserInputVal, yMax = ByUserInputVal. No mod method like x-axis

                yMin = chartParams.YMin;
                yMax = chartParams.YMax;
            }

            chartArea.AxisY.Minimum = yMin;
            chartArea.AxisY.Maximum = yMax;

            // set interval
            if (yMax - yMin < 10)
            {   // a little channels plot
                // A span under 10 gives every row a tick; otherwise every fifth row gets one.
                chartArea.AxisY.MajorTickMark.Interval = 1;
                chartArea.AxisY.IntervalOffset = 0;
                chartArea.AxisY.Interval = 1;
            }
            else
            {   // many channels plot
                chartArea.AxisY.MajorTickMark.Interval = 5;
                chartArea.AxisY.IntervalOffset = 0;
                chartArea.AxisY.Interval = 5;
            }

            // set label
            chartArea.AxisY.CustomLabels.Clear();       // initialize: if "DataChannnelOnly" mode used before

            chartArea.AxisY.LabelStyle.Enabled = true;  // (re)activate label (because of maybe custom-ed it) 
            chartArea.AxisY.LabelStyle.Font = chartParams.YLabelFont;

            chartArea.AxisY.TitleFont = chartParams.YTitleFont;
        }

        /// <summary>
        /// Y positions here are raster rows 1..n, not channel numbers; user limits in channel
        /// numbers are converted to rows.
        /// </summary>
        private void SetRasterPlotCustomYAxis(ChartArea chartArea, ChartDisplayParams chartParams)
        {
            double yMin, yMax;
            // set yAxis range
            if (chartParams.YAutoScale)
            {   // For DataOnlyChannel plot: channel # are discontinued. so range is regulated at [0, RasterChannelList.Length + 1]
                // channelRasterNum == 0 ... <channelNum == 1>
                // channelRasterNum == 1 ... <channelNum == 10>
                // channelRasterNum == 2 ... <channelNum == 21>
                // channelRasterNum == 3 ... <channelNum == 50>

                yMin = 0;
                yMax = DataManager.Instance.InputData.DataParameters.RasterChannelList.Length + 1; // extra range
            }
            else
            {   // a) autoScale == false -- user select down bottom ch# --> translates to rasterNum (5 --> 3 because 1,2,4 are removed)
                // b) autoScale == false -- user slect (5,23) --> translates to rasterNum (3,13) because the original bottom/top = (8,45)
                // therefore...
                // down value = ((channel# in DataChannelList) or (channel#(register here instead of onChange_) in DataChannelList + 1) index convert to rasterNum)
                // up value = (normally channel# in DataChannelList index convert to rasterNum. but if over than (upper limit channel or lower limit -1) --> rasterNum be a min-max.
                // for example...rasterPlot data have channel (11, 18, 25, 32, 39).... bottom / top == 15 / 35 -> converted to a bottom rasterNum = 12 (because it is in between 18 and 25)
                // the top - max = 39, so its confine in (18, 25, 32) --> converted to rasterNum = 35
                // therefore, rasterPlot axis is (1.5, 4.5).

                yMin = ConvertMinChannelNumToRasterNum(chartParams.YMin, chartParams);
                yMax = ConvertMaxChannelNumToRasterNum(chartParams.YMax, chartParams);
            }

            chartArea.AxisY.Minimum = yMin;
            chartArea.AxisY.Maximum = yMax;

            // set label
            SetRasterPlotYAxisLabels(chartArea, yMin, yMax);
            chartArea.AxisY.LabelStyle.Enabled = true;
            chartArea.AxisY.LabelStyle.Font = chartParams.YLabelFont;

            chartArea.AxisY.TitleFont = chartParams.YTitleFont;
        }

        /// <summary>
        /// Requires RasterChannelList to be non-empty and ascending. Out-of-range values also
        /// rewrite chartParams.YMin. With channels {11, 18, 25, 32, 39}: 15 maps to 18 at index 1,
        /// giving 1.5; 10.7 reaches the loop at index 0, giving 0.5.
        /// </summary>
        private double ConvertMinChannelNumToRasterNum(double channelNum, ChartDisplayParams chartParams)
        {
            var rasterChannelList = DataManager.Instance.InputData.DataParameters.RasterChannelList;
            double rasterNum = 0;   // zero-base: because SetCustomLabel will be a [0-99] in onChange_
            if (channelNum > rasterChannelList[rasterChannelList.Length - 1])     // over than upper limit
            {
                rasterNum = rasterChannelList.Length + 1;                       // extra range: topmost grid line
                chartParams.YMin = rasterChannelList[rasterChannelList.Length - 1] + 1;   // give a destitute data --> display until topmost grid line (because minus value is error)
            }
            else if (channelNum < rasterChannelList[0] - 0.5)                    // less than lower limit
            {
                rasterNum = 0;                                                  // extra range: lowest offset
                chartParams.YMin = rasterChannelList[0] - 1;                        // give a destitute data --> display from lowest grid line
            }
            else
            {
                for (var index = 0; index < rasterChannelList.Length; index++)
                {
                    // search a [rasterNum] by array that is same to [YMin]
                    if (rasterChannelList[index] >= channelNum)
                    {
                        // channelNum is any numeral --> and its channelNum[bottom]-->translates to rasterNum is "int"
                        rasterNum = index + 1 - 0.5;     // "app->ground raster marker" is ~labelNum+0, graph plot must be 0.5 higher
                        break;
                    }
                }
            }

            return rasterNum;
        }

        /// <summary>
        /// Mirror of the minimum: 35 maps to 32 at index 3, giving 4.5. Out-of-range values rewrite
        /// chartParams.YMax. Any value from the first channel up matches in the loop, so the
        /// NumChannels + 1 start value is then replaced.
        /// </summary>
        private double ConvertMaxChannelNumToRasterNum(double channelNum, ChartDisplayParams chartParams)
        {
            var rasterChannelList = DataManager.Instance.InputData.DataParameters.RasterChannelList;
            double rasterNum = DataManager.Instance.InputData.DataParameters.NumChannels + 1;  // extra range: topmost grid line
            if (channelNum > rasterChannelList[rasterChannelList.Length - 1] + 0.5)    // over than upper limit
            {
                rasterNum = rasterChannelList.Length + 1;                       // extra range: topmost grid line
                chartParams.YMax = rasterChannelList[rasterChannelList.Length - 1] + 1;   // give a destitute data --> display until topmost grid line
            }
            else if (channelNum < rasterChannelList[0])                         // less than lower limit
            {
                rasterNum = 0;                                                  // extra range: lowest offset
                chartParams.YMax = rasterChannelList[0] - 1;                        // give a destitute data --> display from lowest grid line
            }
            else
            {
                for (var index = rasterChannelList.Length - 1; index >= 0; index--)
                {
                    // search a [rasterNum] by array that is same to [YMin]
                    if (rasterChannelList[index] <= channelNum)
                    {
                        // channelNum is any numeral --> and its channelNum[top]-->translates to rasterNum is "int"
                        rasterNum = index + 1 + 0.5;   // "app->ground raster marker" is ~labelNum+0, graph plot must be 0.5 higher
                        break;
                    }
                }
            }

            return rasterNum;
        }

        /// <summary>
        /// Every row is labelled when any channel is unanalysed or the span is under 10. Otherwise
        /// a "0" label is added plus every 10th row from row 10.
        /// </summary>
        private void SetRasterPlotYAxisLabels(ChartArea chartArea, double yMin, double yMax)
        {   // (If chartParams.YAutoScale == true && numChannels > 10)
            var analyzedChannels = DataManager.Instance.InputData.DataParameters.AnalyzedChannels;

            // check AllTrue or FiniteSomeTrues
            var areSomeChannelsFalse = false;
            for (var index = 0; index < analyzedChannels.Length; index++)
            {
                if (!analyzedChannels[index])
                {
                    areSomeChannelsFalse = true;
                }
            }

            // clear, beacause custom labels don't initialize when "DataChannelOnly" mode used before
            chartArea.AxisY.CustomLabels.Clear();                           // To initialize (required when "DataChannelOnly" mode)

            if (areSomeChannelsFalse)
            {   // In a case of "the number of analyzed channels is */10 != 0,  so display all ch#" [# analyzedChannels >= 10] because of "A lot of number of analyzed channel" 
                // The offset puts ticks on whole rows: yMin 1.5 gives 0.5, so the first tick is at
                // 2.
                chartArea.AxisY.MajorTickMark.IntervalOffset = System.Math.Ceiling(yMin) - yMin; // Translated to "left column = 0
                chartArea.AxisY.MajorTickMark.Interval = 1;                     // Translated to "every 1 line"

                SetYAxisCustomLabels(chartArea, 0, 1);                          // Set Ystart, Yincrement and chNum <"1" is "column #">
            }
            else     // AllChannelsAreAnalyzed
            {
                if (yMax - yMin < 10)
                {   // It doesn't matter to display all channels because it's only less than 10. so use previous method
                    chartArea.AxisY.MajorTickMark.IntervalOffset = System.Math.Ceiling(yMin) - yMin;
                    chartArea.AxisY.MajorTickMark.Interval = 1;

                    SetYAxisCustomLabels(chartArea, 0, 1);
                }
                else
                {   // All channel & ( many channels ) --> display description every 10 channel (you can roughly guess which channel shows while looking at another channel grid)
                    // yMin 1.5 gives ceil(0.15) * 10 - 1.5 = 8.5, so the first tick is at 10.
                    chartArea.AxisY.MajorTickMark.IntervalOffset = System.Math.Ceiling(yMin * 0.1) * 10 - yMin;  // Translated to "left column = every 10"
                    chartArea.AxisY.MajorTickMark.Interval = 10;                // Translated to "every 10 lines"

                    SetYAxisCustomLabels(chartArea, 0);                         // Set Ystart, Yincrement and chNum <"0" is "left column #">
                    SetYAxisCustomLabels(chartArea, 9, 10);                     // Set Ystart, Yincrement and chNum <"9" is "column#(ydata#) 10 #(ydata#) 20 ---- ">
                }
            }
        }

        private void SetYAxisCustomLabels(ChartArea chartArea, int rasterNum)
        {   // draw only "(rasterNum - 1) - 0.5" - "(rasterNum - 1) + 0.5"
            // The label text is the position itself, not a channel number.
            chartArea.AxisY.CustomLabels.Add(rasterNum - 0.5, rasterNum + 0.5, rasterNum.ToString());
        }

        private void SetYAxisCustomLabels(ChartArea chartArea, int offsetIndex, int indexIncrement)
        {
            var rasterChannelList = DataManager.Instance.InputData.DataParameters.RasterChannelList;
            for (var index = offsetIndex; index < rasterChannelList.Length; index += indexIncrement)
            {   // draw all "index - 0.5" - "index + 0.5"
                // Row index + 1 is labelled with its channel number, centred on that row.
                chartArea.AxisY.CustomLabels.Add(index + 0.5, index + 1.5, rasterChannelList[index].ToString());
            }
        }

        #endregion
        #endregion
        #region Firing Rate Chart
        /// <summary>
        /// Thresholds must be drawn before SetFiringRateChartArea, whose axis step uses the
        /// threshold series without a null check.
        /// </summary>
        private void DrawFiringRateChart(Chart chart, int traceNum, int binWidth, DetectionMethod detectionMethod, double highThreshold, double lowThreshold)
        {
            // set "firingRateChart"
            var series = new Series(ConstProvider.FIRING_RATE_CHART_NAME);
            var chartArea = chart.ChartAreas[ConstProvider.FIRING_RATE_CHART_NAME];    // set chartArea.Draw(totalChFiringRate)
            series.ChartArea = chartArea.Name;
            chart.Series.Add(series);

            // firingRate
            var elapsedTime = DateTimeConverter.msecToOADate(DataManager.Instance.FiringRateData.ElapsedTimeList[traceNum - 1]);
            chartArea.AxisX.LabelStyle.Format = CHART_TIME_FORMAT;
            series.XValueType = ChartValueType.Time;

            var totalChFiringRate = DataManager.Instance.FiringRateData.TotalChFiringRateList[traceNum - 1];
            for (var index = 0; index < totalChFiringRate.Length; index++)
            {
                series.Points.AddXY(elapsedTime[index], totalChFiringRate[index]);
            }

            // smoothed firingRate
            var numBinsForSmoothing = DataManager.Instance.FiringRateData.NumBinsForSmoothing;
            // SetFiringRateChartArea looks this series up under the same NumBinsForSmoothing
            // condition, so the two checks must agree.
            if (numBinsForSmoothing != 0)
            {
                var smoothedSeries = new Series(ConstProvider.SMOOTHED_FIRING_RATE_CHART_NAME);     // set "smoothedFiringRateChart"
                smoothedSeries.ChartArea = chartArea.Name;
                chart.Series.Add(smoothedSeries);

                smoothedSeries.ChartType = SeriesChartType.StepLine;
                smoothedSeries.Color = Color.Red;

                var smoothedTotalChFiringRate = DataManager.Instance.FiringRateData.SmoothedTotalChFiringRateList[traceNum - 1];

                var offsetxTime = DateTimeConverter.msecToOADate(DataManager.Instance.FiringRateData.BinWidth * 0.5) - DateTimeConverter.msecToOADate(0.0);  // half a bin width as OA date offset
                for (var index = 0; index < smoothedTotalChFiringRate.Length; index++)
                {
                    smoothedSeries.Points.AddXY(elapsedTime[index] - offsetxTime, smoothedTotalChFiringRate[index]);     // shift "time" left by half a bin width
                }
            }

            SetFiringRateChartType(chart, traceNum);
            DrawThresholdLines(chart, traceNum, detectionMethod, highThreshold, lowThreshold);
            SetFiringRateChartArea(chart, traceNum);
        }

        private void ModifyFiringRateChart(Chart chart, int traceNum)
        {
            var chartArea = chart.ChartAreas[ConstProvider.FIRING_RATE_CHART_NAME];
            if (chartArea == null)
            {
                return;
            }

            var chartParams = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.FiringRate];

            // ModifyRasterPlot -> SetFiringRateChartAxes
            SetFiringRateChartType(chart, traceNum);
            chartArea.BackColor = chartParams.BgColor;
            SetFiringRateChartAxes(chart, traceNum);
        }

        private void SetFiringRateChartArea(Chart chart, int traceNum)
        {
            var chartArea = chart.ChartAreas[ConstProvider.FIRING_RATE_CHART_NAME];
            if (chartArea == null)
            {
                return;
            }

            var chartParams = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.FiringRate];
            chartArea.BackColor = chartParams.BgColor;
            chartArea.AxisX.LabelStyle.Enabled = false;
            chartArea.AxisY.Title = "ASDR (spikes/s)";

            SetFiringRateChartAxes(chart, traceNum);

            SetXSelectionWithoutScroll(chartArea);  // firing rate chart: no scroll

            // Legend
            var legend = new Legend();
            legend.Docking = Docking.Right;
            chart.Legends.Add(legend);

            // Hides every series added so far. Series added later, such as the burst bars, keep
            // their default legend visibility.
            for (var index = 0; index < chart.Series.Count; index++)
            {
                chart.Series[index].IsVisibleInLegend = false;      // hide all in legend, then show the firing rate series below
            }

            chart.Series[ConstProvider.FIRING_RATE_CHART_NAME].LegendText = "ASDR";
            chart.Series[ConstProvider.FIRING_RATE_CHART_NAME].IsVisibleInLegend = true;
            if (DataManager.Instance.FiringRateData.NumBinsForSmoothing != 0)
            {
                chart.Series[ConstProvider.SMOOTHED_FIRING_RATE_CHART_NAME].LegendText = "Smoothed\nASDR";
                chart.Series[ConstProvider.SMOOTHED_FIRING_RATE_CHART_NAME].IsVisibleInLegend = true;
            }
        }

        private void SetFiringRateChartType(Chart chart, int traceNum)
        {
            var chartParams = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.FiringRate];
            var series = chart.Series[ConstProvider.FIRING_RATE_CHART_NAME];
            if (series == null)
            {
                return;
            }

            // The Line type uses line width and colour; any other type takes the column width as
            // the PointWidth property.
            series.ChartType = chartParams.ChartType;
            if (chartParams.ChartType == SeriesChartType.Line)
            {
                series.BorderWidth = chartParams.LineWidth;
                series.Color = chartParams.LineColor;
            }
            else
            {
                series.SetCustomProperty("PointWidth", chartParams.ColomnWidth.ToString());
                series.Color = chartParams.ColomnColor;
            }
        }

        private void SetFiringRateChartAxes(Chart chart, int traceNum)
        {
            var rasterPlotChartArea = chart.ChartAreas[ConstProvider.RASTER_PLOT_NAME];
            var firingRateChartArea = chart.ChartAreas[ConstProvider.FIRING_RATE_CHART_NAME];
            if (rasterPlotChartArea == null || firingRateChartArea == null)
            {
                return;
            }

            var chartParams = DataManager.Instance.ChartDisplayParamsList[(int) ChartDisplayType.FiringRate];

            // set plot range
            var xMin = rasterPlotChartArea.AxisX.ScaleView.ViewMinimum;
            var xMax = rasterPlotChartArea.AxisX.ScaleView.ViewMaximum;
            // The X range follows the raster's current view so both panes stay aligned, which
            // means the raster axis must be set first.
            firingRateChartArea.AxisX.Minimum = xMin;
            firingRateChartArea.AxisX.Maximum = xMax;

            if (DataManager.Instance.InputData.DataParameters.AnalyzedTraces[traceNum - 1])
            {
                firingRateChartArea.AxisX.MajorTickMark.Enabled = true;
                
                // use the same interval as the raster plot
                firingRateChartArea.AxisX.Interval = rasterPlotChartArea.AxisX.Interval;
            }
            else
            {
                firingRateChartArea.AxisX.MajorTickMark.Enabled = false;
            }

            double yMin, yMax;
            if (chartParams.YAutoScale)
            {
                yMin = 0.0;

                // NaN: maximum is determined automatically
                yMax = double.NaN;
            }
            else
            {
                yMin = chartParams.YMin;
                yMax = chartParams.YMax;
            }

            firingRateChartArea.AxisY.Minimum = yMin;
            firingRateChartArea.AxisY.Maximum = yMax;
            firingRateChartArea.AxisY.IntervalAutoMode = IntervalAutoMode.VariableCount;

            firingRateChartArea.AxisY.LabelStyle.Enabled = true;
            firingRateChartArea.AxisY.LabelStyle.Font = chartParams.YLabelFont;

            firingRateChartArea.AxisY.TitleFont = chartParams.YTitleFont;

            // thresholdLine
            var thresholdLine = chart.Series.FindByName(ConstProvider.THRESHOLD_LINE_NAME);
            var lowThresholdLine = chart.Series.FindByName(ConstProvider.LOW_THRESHOLD_LINE_NAME);

            // Both threshold series must already exist. Lines stay transparent for unanalysed
            // traces, because they are restored only below.
            thresholdLine.Color = Color.Transparent;
            if (lowThresholdLine != null)
            {
                lowThresholdLine.Color = Color.Transparent;
            }

            // Update lets the chart compute the primary Y range before it is copied to the
            // secondary axis that carries the threshold lines.
            chart.Update();
            
            if (DataManager.Instance.InputData.DataParameters.AnalyzedTraces[traceNum - 1])
            {
                firingRateChartArea.AxisY2.Minimum = firingRateChartArea.AxisY.Minimum;
                firingRateChartArea.AxisY2.Maximum = firingRateChartArea.AxisY.Maximum;
                thresholdLine.Color = Color.Blue;
                if (lowThresholdLine != null)
                {
                    lowThresholdLine.Color = Color.Blue;
                }
            }
        }

        #endregion
        
        /// <summary>
        /// The raster area is both selectable and scrollable.
        /// </summary>
        private void SetXSelectionWithScroll(ChartArea chartArea)
        {
            SetXSelection(chartArea);

            // <Raster plot>--------
            chartArea.AxisX.ScaleView.SmallScrollMinSize = DELTA_X_SELECTION;
            chartArea.AxisX.ScrollBar.Enabled = true;
            chartArea.AxisX.ScrollBar.BackColor = SystemColors.ScrollBar;
            chartArea.AxisX.ScrollBar.ButtonColor = SystemColors.ButtonFace;
        }

        private void SetXSelectionWithoutScroll(ChartArea chartArea)
        {
            SetXSelection(chartArea);

            // <Firing rate plot>-------
            chartArea.AxisX.ScrollBar.Enabled = false;
        }

        private void SetXSelection(ChartArea chartArea)
        {
            chartArea.CursorX.IsUserSelectionEnabled = true;
            chartArea.CursorX.Interval = DELTA_X_SELECTION;
            chartArea.CursorX.SelectionColor = Color.Gray;
            // Dragging marks a selection only; the view does not zoom.
            chartArea.AxisX.ScaleView.Zoomable = false;
        }

        #endregion
    }
}
