/*
 * Draws one trace and channel of STFT results into two Windows Forms charts: a power spectral
 * density chart over the selected band, showing either the mean or the peak across windows, and a
 * spectrogram. The spectrogram bitmap is painted as the chart area's background image, behind
 * transparent dummy points that give the axes their extent. DrawPSDCharts is the entry point. It
 * converts 1-based trace and channel numbers and hands off to DrawAveragedPSDChart and
 * DrawSpectrogram, which read settings and data from the DataManager singleton. DrawSpectrogram
 * must run before ModifySpectrogram, because it stores the SpectrogramData and the chart's named
 * image that later redraws reuse.
 */
using System;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace FFTAnalysis
{
    /// <summary>
    /// Stateless helper: every setting, data array and cached spectrogram it uses lives in
    /// DataManager.Instance or on the forms passed in.
    /// </summary>
    class ChartMaker
    {
        public ChartMaker() {}

        /// <summary>
        /// traceNum and channelNum are 1-based here and are passed 0-based to every drawing method
        /// below. The charts are drawn only when the trace is marked analyzed and IsActiveChannel
        /// returns 1; otherwise both charts are emptied. Any exception from the whole sequence,
        /// including opening the forms, is rethrown as an FAException with a generic message, and
        /// the original exception is not attached.
        /// </summary>
        public void DrawPSDCharts(int traceNum, int channelNum, MainForm mainForm)
        {
            try
            {
                // The forms are opened first so that the drawing and erasing code can dereference
                // PSDChartForm and SpectrogramForm.
                if (mainForm.PSDChartForm == null)
                {
                    mainForm.ShowPSDChartForm();
                }
                if (mainForm.SpectrogramForm == null)
                {
                    mainForm.ShowSpectrogramForm();
                }

                if (DataManager.Instance.AnalyzedTraceList[traceNum - 1] && DataManager.Instance.HeaderInfo.IsActiveChannel(channelNum - 1) == 1)
                {
                    STFTData stftData = DataManager.Instance.STFTAnalysisData;

                    // The LUT bar and its labels may have been hidden by an earlier erase, so they
                    // are shown again before drawing.
                    mainForm.SpectrogramForm.LUTBarPictureBox.Visible = true;
                    mainForm.SpectrogramForm.MaxLevelLabel.Visible = true;
                    mainForm.SpectrogramForm.MinLevelLabel.Visible = true;
                    mainForm.SpectrogramForm.LUTLabelPictureBox.Visible = true;

                    DrawAveragedPSDChart(mainForm.PSDChartForm, stftData, traceNum - 1, channelNum - 1);
                    DrawSpectrogram(stftData, traceNum - 1, channelNum - 1, mainForm.SpectrogramForm, mainForm.PSDChartForm, mainForm);
                }
                else
                {
                    EracePSDCharts(mainForm);
                }
            }
            catch
            {
                throw new FAException("The chart setting(s) might be improper.");
            }
        }

        /// <summary>
        /// Clears both charts and removes the spectrogram background image so that no stale data
        /// from a previous trace or channel stays visible. It also hides the colour-scale controls,
        /// which DrawPSDCharts shows again on the next successful draw.
        /// </summary>
        private void EracePSDCharts(MainForm mainForm)
        {
            mainForm.PSDChartForm.AveragedPSDChart.Series.Clear();

            mainForm.SpectrogramForm.SpectrogramChart.Series.Clear();
            mainForm.SpectrogramForm.SpectrogramChart.ChartAreas[0].BackImage = "";

            mainForm.SpectrogramForm.LUTBarPictureBox.Visible = false;
            mainForm.SpectrogramForm.MaxLevelLabel.Visible = false;
            mainForm.SpectrogramForm.MinLevelLabel.Visible = false;
            mainForm.SpectrogramForm.LUTLabelPictureBox.Visible = false;
        }

        /// <summary>
        /// Bin indexes come from truncating band limits by the bin width. For example, at 2 Hz per
        /// bin a 1–40 Hz band gives startBin 0 and endBin 20, so GetSubArray is asked for endBin -
        /// (startBin - 1) = 21 bins, both ends inclusive. Both the mean and the peak PSD are stored
        /// on the form, and IsMeanPSD picks which one is plotted.
        /// </summary>
        public void DrawAveragedPSDChart(PSDChartForm form, STFTData stftData, int traceNum, int channelNum)
        {
            SettingsFormParams settingsFormParams = DataManager.Instance.SettingsFormParams;

            double frequencyResolution = GetFrequencyResolution();
            int startBin = (int)(settingsFormParams.MinBandFrequency / frequencyResolution);
            int endBin = (int)(settingsFormParams.MaxBandFrequency / frequencyResolution);
            form.MeanPSDData = STFTExecutor.GetAveragedPSD(stftData.GetPSDData(traceNum, channelNum));
            form.PeakPSDData = STFTExecutor.GetMaxPSDAcrossWindows(stftData.GetPSDData(traceNum, channelNum));
            double[] averagedPSDData = settingsFormParams.IsMeanPSD ? form.MeanPSDData : form.PeakPSDData;
            double[] frequencyDomain = Utilities.GetSubArray(stftData.Frequency, startBin, endBin - (startBin - 1));
            // The form keeps a reference to this same array, so it also sees the half-bin shift
            // applied by the loop below.
            form.FrequencyDomain = frequencyDomain;

            // Moves each x value from the bin's start to its centre, so a bin starting at 4 Hz
            // with 2 Hz resolution is plotted at 5 Hz. SetPSDChartXAxis subtracts the same half
            // bin to recover the starts.
            for (int binID = 0; binID < frequencyDomain.Length; binID++)
            {
                frequencyDomain[binID] += frequencyResolution * 0.5;
            }

            Chart chart = form.AveragedPSDChart;
            chart.Series.Clear();
            Series series = new Series(ConstProvider.AVERAGED_PSD_SERIES_NAME);
            chart.Series.Add(series);
            ChartArea chartArea = chart.ChartAreas[0];
            series.ChartArea = chartArea.Name;

            ChartDisplayParams chartParams = DataManager.Instance.ChartDisplayParams;
            SetPSDChartType(series, chartParams);

            // The series is bound before the axes are set, so that SetPSDChartYAxis can read back
            // auto-scaled limits computed from these points.
            series.Points.DataBindXY(frequencyDomain, averagedPSDData);
            SetPSDChartArea(chart, chartParams, frequencyDomain, frequencyResolution);
        }

        /// <summary>
        /// Restyles an already drawn PSD chart without recomputing any data. The x values are read
        /// back from the points of Series[0], which are already bin centres, so that series must
        /// exist.
        /// </summary>
        public void ModifyAveragedPSDChart(Chart chart)
        {
            double[] frequencyDomain = GetFrequencyDomain(chart);
            double frequencyResolution = GetFrequencyResolution();
            ChartDisplayParams chartParams = DataManager.Instance.ChartDisplayParams;

            SetPSDChartType(chart.Series[0], chartParams);
            SetPSDChartArea(chart, chartParams, frequencyDomain, frequencyResolution);
        }

        /// <summary>
        /// Width of one FFT bin in Hz, sampling frequency divided by window length. For example,
        /// 1000 Hz and 500 points give 2 Hz per bin.
        /// </summary>
        public static double GetFrequencyResolution()
        {
            double samplingFreq = DataManager.Instance.HeaderInfo.SamplingFrequency;
            int windowLen = DataManager.Instance.SettingsFormParams.NumPointsWindow;
            return samplingFreq / windowLen;
        }

        /// <summary>
        /// Copies the x value of every point in the first series, in point order.
        /// </summary>
        private double[] GetFrequencyDomain(Chart chart)
        {
            int dataNum = chart.Series[0].Points.Count;
            double[] frequencyDomain = new double[dataNum];
            for (int binID = 0; binID < dataNum; binID++)
            {
                frequencyDomain[binID] = chart.Series[0].Points[binID].XValue;
            }
            return frequencyDomain;
        }

        /// <summary>
        /// Line charts use the line width and colour. Every other chart type is treated as columns,
        /// with the column width set through the PointWidth custom property.
        /// </summary>
        private void SetPSDChartType(Series series, ChartDisplayParams chartParams)
        {
            series.ChartType = chartParams.ChartType;
            if (chartParams.ChartType == SeriesChartType.Line)
            {
                series.BorderWidth = chartParams.LineWidth;
                series.Color = chartParams.LineColor;
            }
            else
            {
                // Custom properties are strings parsed by the chart, so the width is formatted
                // with the invariant culture to keep '.' as the decimal separator in every locale.
                series.SetCustomProperty("PointWidth", chartParams.ColomnWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));
                series.Color = chartParams.ColomnColor;
            }
        }

        private void SetPSDChartArea(Chart chart, ChartDisplayParams chartParams, double[] frequencyDomain, double frequencyResolution)
        {
            chart.ChartAreas[0].BackColor = chartParams.BackgroundColor;
            SetPSDChartXAxis(chart.ChartAreas[0], frequencyDomain, frequencyResolution);
            SetPSDChartYAxis(chart);
        }

        /// <summary>
        /// The requested range (the band limits, or manual limits with NaN meaning "use the band
        /// limit") is snapped outward to whole bins. For example, with bin starts 0, 2, …, 40 and
        /// centres 1, 3, …, 41, a request of 3 to 40 gives indexes 1 and 20, so the axis runs from
        /// 2 to 42.
        /// </summary>
        private void SetPSDChartXAxis(ChartArea chartArea, double[] frequencyDomain, double frequencyResolution)
        {
            ChartDisplayParams chartParams = DataManager.Instance.ChartDisplayParams;
            SettingsFormParams settingsFormParams = DataManager.Instance.SettingsFormParams;
            double xMin, xMax;
            if (chartParams.XAutoScale)
            {
                xMin = settingsFormParams.MinBandFrequency;
                xMax = settingsFormParams.MaxBandFrequency;
            }
            else
            {
                xMin = double.IsNaN(chartParams.XMin) ? settingsFormParams.MinBandFrequency : chartParams.XMin;
                xMax = double.IsNaN(chartParams.XMax) ? settingsFormParams.MaxBandFrequency : chartParams.XMax;
            }

            // Converts the centres back to bin starts, which is what GetFrequencyIndex expects as
            // its input.
            double[] tmpFreqDomain = new double[frequencyDomain.Length];
            for (int binNum = 0; binNum < tmpFreqDomain.Length; binNum++)
            {
                tmpFreqDomain[binNum] = frequencyDomain[binNum] - frequencyResolution * 0.5;
            }
            int minBin = GetFrequencyIndex(tmpFreqDomain, xMin, frequencyResolution);
            int maxBin = GetFrequencyIndex(tmpFreqDomain, xMax, frequencyResolution);

            chartArea.AxisX.Minimum = frequencyDomain[minBin] - frequencyResolution * 0.5;
            chartArea.AxisX.Maximum = frequencyDomain[maxBin] + frequencyResolution * 0.5;
            xMin = chartArea.AxisX.Minimum;
            xMax = chartArea.AxisX.Maximum;

            // calculate the margin between xMin and the lowest round number above xMin
            int n = (int)Math.Log10(xMax - xMin);
            double minVal = Math.Floor(xMin * Math.Pow(10, (n - 1) * -1));
            double offset = minVal * Math.Pow(10, n - 1) - xMin;
            
            // caluculate the interval of annotation lines
            minVal = (xMax - xMin) * 0.2;
            n = (int)Math.Log10(minVal);
            minVal = Math.Round(minVal * Math.Pow(10, n * -1));
            double interval = minVal * Math.Pow(10, n);

            chartArea.AxisX.IntervalOffset = offset;
            chartArea.AxisX.Interval = interval;

            chartArea.AxisX.LabelStyle.Font = chartParams.XLabelFont;
            chartArea.AxisX.TitleFont = chartParams.XTitleFont;
        }

        // set X lables of PSD Chart whose interval is equal to that of bins
        private void SetPSDChartXAxisLabel(ChartArea chartArea, int xMinBin, int xMaxBin, double frequencyResolution, double[] frequencyDomain)
        {
            // Ticks are shifted by half a bin, the same shift used for the plotted bin centres.
            chartArea.AxisX.MajorTickMark.IntervalOffset = frequencyResolution * 0.5;

            double interval;
            if (xMaxBin - (xMinBin - 1) < 5)
            {
                interval = Math.Round(frequencyResolution, 3, MidpointRounding.AwayFromZero);
            }
            else
            {
                interval = Math.Round(Math.Floor((xMaxBin - (xMinBin - 1)) * 0.2) * frequencyResolution, 3, MidpointRounding.AwayFromZero);
            }
            chartArea.AxisX.MajorTickMark.Interval = interval;

            chartArea.AxisX.CustomLabels.Clear();
            int labelNum = (int)Math.Ceiling((frequencyDomain[xMaxBin] - frequencyDomain[xMinBin]) / interval + 1);
            for (int labelID = 0; labelID < labelNum; labelID++)
            {
                double frequency = frequencyDomain[xMinBin] + interval * labelID;
                string label = frequency.ToString("F1") + "-" + (frequency + frequencyResolution).ToString("F1");
                chartArea.AxisX.CustomLabels.Add(frequency - 100.0, frequency + 100.0, label);
            }
            chartArea.AxisX.LabelStyle.Angle = -45;
        }
        
        // get the most left of interval right end of which is equal or greater than frequency
        private int GetFrequencyIndex(double[] frequencyDomain, double frequency, double frequencyResolution)
        {
            if(frequency < frequencyDomain[0]) { return 0; }
            if(frequency >= frequencyDomain[frequencyDomain.Length - 1]) { return frequencyDomain.Length - 1; }
            return (int)Math.Floor((frequency - frequencyDomain[0]) / frequencyResolution);
        }

        /// <summary>
        /// With YAutoScale both limits are set to NaN, which lets the chart choose them from the
        /// data. The secondary axis then copies the primary limits so that the threshold lines,
        /// which are plotted on AxisY2, share the PSD scale.
        /// </summary>
        private void SetPSDChartYAxis(Chart chart)
        {
            ChartArea chartArea = chart.ChartAreas[0];
            ChartDisplayParams chartParams = DataManager.Instance.ChartDisplayParams;
            double yMin, yMax;
            if (chartParams.YAutoScale)
            {
                yMin = yMax = double.NaN;
            }
            else
            {
                yMin = chartParams.YMin;
                yMax = chartParams.YMax;
            }
            chartArea.AxisY.Minimum = yMin;
            chartArea.AxisY.Maximum = yMax;
            // The chart is updated before the limits are read back, so that in auto mode the copy
            // onto AxisY2 uses values from a layout pass rather than the NaN that was just
            // assigned.
            chart.Update();
            chartArea.AxisY2.Minimum = chartArea.AxisY.Minimum;
            chartArea.AxisY2.Maximum = chartArea.AxisY.Maximum;
            
            // The title only follows IsYAxisLog; the plotted values are used as they arrive in the
            // PSD data.
            if (DataManager.Instance.SettingsFormParams.IsYAxisLog)
            {
                chartArea.AxisY.Title = "Power Spectrum Density (dB/Hz)";
            }
            else
            {
                chartArea.AxisY.Title = "Power Spectrum Density (μV^2/Hz)";
            }

            chartArea.AxisY.LabelStyle.Font = chartParams.YLabelFont;
            chartArea.AxisY.TitleFont = chartParams.YTitleFont;
        }

        /// <summary>
        /// Both dashed lines span from the left edge of the first bin to the right edge of the last
        /// bin. They sit at the spectrogram's min and max power thresholds, so the PSD chart shows
        /// which levels map to the ends of the colour scale.
        /// </summary>
        private void DrawPSDThresholdLines(Chart chart)
        {
            double[] frequencyDomain = GetFrequencyDomain(chart);
            double frequencyResolution = GetFrequencyResolution();
            double startFrequency = frequencyDomain[0] - frequencyResolution * 0.5;
            double endFrequency = frequencyDomain[frequencyDomain.Length - 1] + frequencyResolution * 0.5;
            SpectrogramDisplayParams spectrogramdisplayParams = DataManager.Instance.SpectrogramDisplayParams;

            Series lowerThresholdLineSeries = chart.Series.FindByName(ConstProvider.LOWER_THRESHOLD_LINE_NAME);
            DrawDashedLine(chart, lowerThresholdLineSeries, ConstProvider.LOWER_THRESHOLD_LINE_NAME, startFrequency, endFrequency, spectrogramdisplayParams.MinPowerThreshold);

            Series upperThresholdLineSeries = chart.Series.FindByName(ConstProvider.UPPER_THRESHOLD_LINE_NAME);
            DrawDashedLine(chart, upperThresholdLineSeries, ConstProvider.UPPER_THRESHOLD_LINE_NAME, startFrequency, endFrequency, spectrogramdisplayParams.MaxPowerThreshold);
        }

        /// <summary>
        /// Reuses an existing series by clearing its points, or creates and attaches a new one when
        /// series is null. In both cases the line gets exactly two points and is restyled on every
        /// call.
        /// </summary>
        private void DrawDashedLine(Chart chart, Series series, string seriesName, double startFrequency, double endFrequency, double threshold)
        {
            if (series == null)
            {
                series = new Series(seriesName);
                chart.Series.Add(series);
                ChartArea chartArea = chart.ChartAreas[0];
                series.ChartArea = chartArea.Name;
            }
            else
            {
                series.Points.Clear();
            }
            series.Points.AddXY(startFrequency, threshold);
            series.Points.AddXY(endFrequency, threshold);
            series.ChartType = SeriesChartType.Line;
            series.BorderWidth = 1;
            series.BorderDashStyle = ChartDashStyle.Dash;
            series.Color = Color.Blue;
            series.YAxisType = AxisType.Secondary;
        }

        /// <summary>
        /// The order of calls matters. InitializeSpectrogram stores the SpectrogramData and the
        /// blank chart image that every later step reads. CheckAxisSettings clamps the display
        /// limits before they drive the image scaling and the axes. The power thresholds resolved
        /// during initialization are the values shown by the LUT labels. Threshold lines are drawn
        /// on the PSD chart only when the spectrogram form is an MDI child.
        /// </summary>
        public void DrawSpectrogram(STFTData stftData, int traceNum, int channelNum, SpectrogramForm form, PSDChartForm psdChartForm, MainForm mainForm)
        {
            Chart spectrogramChart = form.SpectrogramChart;

            spectrogramChart.Series.Clear();
            InitializeSpectrogram(spectrogramChart, stftData, traceNum, channelNum, mainForm);

            CheckAxisSettings(spectrogramChart);
            CreateSpectrogramImage(spectrogramChart);
            SetSpectrogramChartAxes(spectrogramChart, false);
            SetSelectionAndScrollBars(spectrogramChart.ChartAreas[0]);
            
            MakeLUTBar(form);
            if (form.IsMdiChild)
            {
                ShowPSDThresholdLines(psdChartForm);
            }
        }

        /// <summary>
        /// Redraws the spectrogram for new display limits using the bitmap and image stored by a
        /// previous DrawSpectrogram call. With isScrolling true, the axis limits and zoom reset are
        /// left alone, so the current scroll position is kept.
        /// </summary>
        public void ModifySpectrogram(Chart chart, bool isScrolling)
        {
            CheckAxisSettings(chart);
            CreateSpectrogramImage(chart);
            SetSpectrogramChartAxes(chart, isScrolling);
        }

        /// <summary>
        /// Converts the PSD of the selected band into a byte image between the two power
        /// thresholds, then caches the byte data, the bitmap, the frame times and the band's bin
        /// starts in DataManager. It then adds the dummy series, measures the resulting plot area
        /// and installs a blank image of that size as the only entry in chart.Images, which
        /// CreateSpectrogramImage later reads as Images[0].
        /// </summary>
        private void InitializeSpectrogram(Chart chart, STFTData stftData, int traceNum, int channelNum, MainForm mainForm)
        {
            SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
            double minPower = GetPowerThreshold(displayParams.MinPowerThreshold, true, stftData, traceNum);
            double maxPower = GetPowerThreshold(displayParams.MaxPowerThreshold, false, stftData, traceNum);
            SettingsFormParams settingsParams = DataManager.Instance.SettingsFormParams;
            double frequencyResolution = GetFrequencyResolution();
            int startBin = (int)(settingsParams.MinBandFrequency / frequencyResolution);
            int endBin = (int)(settingsParams.MaxBandFrequency / frequencyResolution);
            byte[,] byteSpectrogramData = ImageProcessor.ConvertPSDDataToByteArray(stftData.GetPSDData(traceNum, channelNum), minPower, maxPower, startBin, endBin);
            Bitmap spectrogramBitmap = ImageProcessor.CreateSpectrogramBitmap(byteSpectrogramData, displayParams.IsColorScale);

            SpectrogramData spectrogramData = new SpectrogramData();
            spectrogramData.ByteSpectrogramData = byteSpectrogramData;
            spectrogramData.SpectrogramBitmap = spectrogramBitmap;
            spectrogramData.TimeDomain = stftData.GetTimeData(traceNum);
            spectrogramData.FrequencyDomain = Utilities.GetSubArray(stftData.Frequency, startBin, endBin - (startBin - 1));
            DataManager.Instance.SpectrogramData = spectrogramData;

            DrawDummyPlot(chart);
            Rectangle plotAreaRect = GetPlotAreaLocAndSize(chart, mainForm);
            // Sized to the plot area so that one image pixel matches one screen pixel when it is
            // used as the chart area's background image.
            Bitmap image = new Bitmap(plotAreaRect.Width, GetPlotAreaLocAndSize(chart, mainForm).Height);
            NamedImage namedImage = new NamedImage(ConstProvider.SPECTROGRAM_IMAGE_NAME, image);
            chart.Images.Clear();
            chart.Images.Add(namedImage);
        }

        /// <summary>
        /// A NaN threshold means automatic. It becomes the lowest (or highest) value of the
        /// averaged PSD across all active channels of the trace. The rounded value is written back
        /// to the display params, so later calls, including the LUT labels, see a fixed number; the
        /// unrounded value is what this call returns. If no channel qualifies, the result stays at
        /// double.MaxValue or double.MinValue.
        /// </summary>
        private double GetPowerThreshold(double powerThreshold, bool isMinPower, STFTData stftData, int traceNum)
        {
            if (double.IsNaN(powerThreshold))
            {
                SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
                if (isMinPower)
                {
                    double minPower = double.MaxValue;
                    for (int channelNum = 0; channelNum < ConstProvider.NUM_CHANNELS; channelNum++)
                    {
                        if (DataManager.Instance.AnalyzedTraceList[traceNum] && DataManager.Instance.HeaderInfo.IsActiveChannel(channelNum) == 1)
                        {
                            double tmpMinPower = Utilities.GetMin(STFTExecutor.GetAveragedPSD(stftData.GetPSDData(traceNum, channelNum)));
                            if (minPower > tmpMinPower)
                            {
                                minPower = tmpMinPower;
                            }
                        }
                    }
                    displayParams.MinPowerThreshold = RoundVal(minPower);
                    return minPower;
                }
                else
                {
                    double maxPower = double.MinValue;
                    for(int channelNum = 0; channelNum < ConstProvider.NUM_CHANNELS; channelNum++)
                    {
                        if (DataManager.Instance.AnalyzedTraceList[traceNum] && DataManager.Instance.HeaderInfo.IsActiveChannel(channelNum) == 1)
                        {
                            double tmpMaxPower = Utilities.GetMax(STFTExecutor.GetAveragedPSD(stftData.GetPSDData(traceNum, channelNum)));
                            if (maxPower < tmpMaxPower)
                            {
                                maxPower = tmpMaxPower;
                            }
                        }
                    }
                    displayParams.MaxPowerThreshold = RoundVal(maxPower);
                    return maxPower;
                }
            }
            return powerThreshold;
        }

        /// <summary>
        /// Rounds to five significant figures through scientific notation. For example, 123456.7
        /// formats as "1.2346E+5", which splits into mantissa 1.2346 and exponent 5 and gives back
        /// 123460.
        /// </summary>
        private double RoundVal(double val)
        {
            string valAsStr = val.ToString("0.0000E+0");
            int startOfE = valAsStr.IndexOf("E");
            double sigFigs = double.Parse(valAsStr.Substring(0, startOfE));
            sigFigs = Math.Round(sigFigs, 4, MidpointRounding.AwayFromZero);
            int exponent = int.Parse(valAsStr.Substring(startOfE + 1, valAsStr.Length - (startOfE + 1)));
            return (sigFigs * Math.Pow(10, exponent));
        }

        /// <summary>
        /// Any limit outside the data extent is reset to that extent's edge. Time runs from half a
        /// frame before the first frame time to half a frame after the last one. Frequency runs
        /// from the first bin start to one bin past the last start. Because comparisons with NaN
        /// are false, a NaN limit passes through unchanged.
        /// </summary>
        private void CheckAxisSettings(Chart chart)
        {
            SpectrogramData spectrogramData = DataManager.Instance.SpectrogramData;
            SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
            SettingsFormParams settingsFormParams = DataManager.Instance.SettingsFormParams;
            double timeResolution = GetTimeResolution(true);
            double startTime = spectrogramData.TimeDomain[0] - timeResolution * 0.5;
            double endTime = spectrogramData.TimeDomain[spectrogramData.TimeDomain.Length - 1] + timeResolution * 0.5;
            if (displayParams.XMin < startTime || displayParams.XMin > endTime)
            {
                displayParams.XMin = startTime;
            }
            if (displayParams.XMax < startTime || displayParams.XMax > endTime)
            {
                displayParams.XMax = endTime;
            }

            double frequencyResolution = GetFrequencyResolution();
            double startFrequency = spectrogramData.FrequencyDomain[0];
            double endFrequency = spectrogramData.FrequencyDomain[spectrogramData.FrequencyDomain.Length - 1] + frequencyResolution;
            if (displayParams.YMin < startFrequency || displayParams.YMin > endFrequency)
            {
                displayParams.YMin = startFrequency;
            }
            if (displayParams.YMax < startFrequency || displayParams.YMax > endFrequency)
            {
                displayParams.YMax = endFrequency;
            }
        }

        /// <summary>
        /// The whole spectrogram bitmap is stretched by the scale factors and shifted by the
        /// offsets, so the area between the display limits exactly fills the chart image.
        /// Nearest-neighbour interpolation keeps each STFT cell a solid block. The half-pixel
        /// offset mode aligns cell edges with pixel edges.
        /// </summary>
        private void CreateSpectrogramImage(Chart chart)
        {
            Bitmap spectrogramBitmap = GetSpectrogramBitmap();
            float xScale = GetXScale();
            float yScale = GetYScale();
            Bitmap image = (Bitmap)chart.Images[0].Image;
            float xOffset = GetXOffset(image.Width);
            float yOffset = GetYOffset(image.Height);

            Graphics image_g = Graphics.FromImage(image);
            image_g.InterpolationMode = InterpolationMode.NearestNeighbor;
            image_g.PixelOffsetMode = PixelOffsetMode.Half;
            image_g.DrawImage(spectrogramBitmap, xOffset, yOffset, image.Width * xScale, image.Height * yScale);
            chart.ChartAreas[0].BackImage = ConstProvider.SPECTROGRAM_IMAGE_NAME;
            image_g.Dispose();
            spectrogramBitmap.Dispose();
        }

        // clip bitmap and resize to fit the open range
        private Bitmap GetSpectrogramBitmap()
        {
            double[] timeDomain = DataManager.Instance.SpectrogramData.TimeDomain;
            double[] frequencyDomain = DataManager.Instance.SpectrogramData.FrequencyDomain;
            double frequencyResolution = GetFrequencyResolution();
            SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
            int width = timeDomain.Length, height = frequencyDomain.Length;
            if (!displayParams.XAutoScale)
            {
                int xMinStep = GetNearestIndex(timeDomain, displayParams.XMin, false);
                int xMaxStep = GetNearestIndex(timeDomain, displayParams.XMax, true);
                width = xMaxStep - (xMinStep - 1);
            }
            if (!displayParams.YAutoScale)
            {
                int yMinStep = GetFrequencyIndex(frequencyDomain, displayParams.YMin, frequencyResolution);
                int yMaxStep = GetFrequencyIndex(frequencyDomain, displayParams.YMax, frequencyResolution);
                height = yMaxStep - (yMinStep - 1);
            }

            Bitmap bitmap = (Bitmap)DataManager.Instance.SpectrogramData.SpectrogramBitmap.Clone();
            Bitmap clippedBitmap;
            // When either count exceeds 32767, that dimension of the full bitmap is bilinearly
            // resampled to 2048 pixels while the other keeps its full size. The clone is then
            // disposed, because only the resampled copy is returned.
            if (width > 32767 || height > 32767)
            {
                int tmpWidth = timeDomain.Length;
                int tmpHeight = frequencyDomain.Length;
                if (width > 32767) { tmpWidth = 2048; }
                if (height > 32767) { tmpHeight = 2048; }

                clippedBitmap = new Bitmap(tmpWidth, tmpHeight);
                Graphics clippedBitmap_g = Graphics.FromImage(clippedBitmap);
                clippedBitmap_g.InterpolationMode = InterpolationMode.Bilinear;
                clippedBitmap_g.PixelOffsetMode = PixelOffsetMode.Half;
                clippedBitmap_g.DrawImage(bitmap, 0, 0, clippedBitmap.Width, clippedBitmap.Height);
                clippedBitmap_g.Dispose();
                bitmap.Dispose();
            }
            else
            {
                clippedBitmap = bitmap;
            }
            return clippedBitmap;
        }

        /// <summary>
        /// Ratio of the full time span to the visible span. For example, frames at 0 to 9000 ms
        /// spaced 1000 ms apart cover 10000 ms, so showing 2000 to 7000 ms gives a scale of 2 and
        /// the bitmap is drawn at twice the image width.
        /// </summary>
        private float GetXScale()
        {
            SpectrogramData spectrogramData = DataManager.Instance.SpectrogramData;
            SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
            SettingsFormParams settingsParams = DataManager.Instance.SettingsFormParams;
            float scale;

            if(displayParams.XAutoScale)
            {
                scale = 1.0f;
            }
            else
            {
                double[] timeDomain = spectrogramData.TimeDomain;
                double period = timeDomain[timeDomain.Length - 1] - timeDomain[0] + GetTimeResolution(true);
                double xMin = displayParams.XMin, xMax = displayParams.XMax;
                double width = xMax - xMin;
                scale = (float)(period / width);
            }
            return scale;
        }

        /// <summary>
        /// Same ratio for frequency. A band covering 0 to 42 Hz shown between 10 and 30 Hz gives 42
        /// / 20 = 2.1.
        /// </summary>
        private float GetYScale()
        {
            SpectrogramData spectrogramData = DataManager.Instance.SpectrogramData;
            SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
            float scale;
            if (displayParams.YAutoScale)
            {
                scale = 1.0f;
            }
            else
            {
                double[] frequencyDomain = spectrogramData.FrequencyDomain;
                double bandWidth = frequencyDomain[frequencyDomain.Length - 1] - frequencyDomain[0] + GetFrequencyResolution();
                double yMin = displayParams.YMin, yMax = displayParams.YMax;
                double height = yMax - yMin;
                scale = (float)(bandWidth / height);
            }
            return scale;
        }

        /// <summary>
        /// Negative shift in pixels that moves the point XMin to the image's left edge. It is the
        /// distance from the start of the data to XMin, adjusted by FFT_TIME_OFFSET and a fixed
        /// 0.05, multiplied by pixels per millisecond of the visible span.
        /// </summary>
        private float GetXOffset(int numPixels)
        {
            SpectrogramData spectrogramData = DataManager.Instance.SpectrogramData;
            SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
            float offset;
            if(displayParams.XAutoScale)
            {
                offset = 0.0f;
            }
            else
            {
                double xMin = displayParams.XMin, xMax = displayParams.XMax;
                double startTimeStamp = spectrogramData.TimeDomain[0] - GetTimeResolution(true) * 0.5 - ConstProvider.FFT_TIME_OFFSET;
                offset = (float)((xMin - startTimeStamp - 0.05) * (numPixels / (xMax - xMin)) * -1);
            }
            return offset;
        }

        /// <summary>
        /// Measured from the top edge, where the highest frequency is drawn. For a band ending at
        /// 42 Hz, limits of 10 to 30 Hz and a 400-pixel image, pixels per Hz is 20 and the offset
        /// is -(42 - 30) × 20 = -240. Together with the 2.1 scale this puts 30 Hz at the top edge.
        /// </summary>
        private float GetYOffset(int numPixels)
        {
            SpectrogramData spectrogramData = DataManager.Instance.SpectrogramData;
            SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
            float offset;
            if(displayParams.YAutoScale)
            {
                offset = 0.0f;
            }
            else
            {
                double yMin = displayParams.YMin, yMax = displayParams.YMax;
                double endFrequency = spectrogramData.FrequencyDomain[spectrogramData.FrequencyDomain.Length - 1] + GetFrequencyResolution();
                offset = (float)((endFrequency - yMax) * (numPixels / (yMax - yMin)) * -1);
            }
            return offset;
        }

        /// <summary>
        /// With overlap included, the result is the spacing between the first two frame times.
        /// Otherwise, or when there is only one frame, it is the window duration in milliseconds;
        /// for example, 500 points at 1000 Hz give 500 ms.
        /// </summary>
        public double GetTimeResolution(bool isOverlapIncluded)
        {
            double[] timeDomain = DataManager.Instance.SpectrogramData.TimeDomain;
            if (isOverlapIncluded && timeDomain.Length > 1)
            {
                return timeDomain[1] - timeDomain[0];
            }
            else
            {
                int frameLen = DataManager.Instance.SettingsFormParams.NumPointsWindow;
                double samplingInterval = 1.0 / DataManager.Instance.HeaderInfo.SamplingFrequency;
                return frameLen * samplingInterval * 1000;  // millisecond
            }
        }

        /// <summary>
        /// The X axis is set before the Y axis.
        /// </summary>
        private void SetSpectrogramChartAxes(Chart chart, bool isScrolling)
        {
            SetSpectrogramChartXAxis(chart, isScrolling);
            SetSpectrogramChartYAxis(chart, isScrolling);
        }

        /// <summary>
        /// The full axis extends half a frame beyond the first and last frame times, so that every
        /// frame gets a full cell. In manual mode, and only when the limits differ from the full
        /// extent, the view is zoomed to them, inset at each end by XScaleViewOffset. The labels
        /// are then computed for whichever range applies.
        /// </summary>
        private void SetSpectrogramChartXAxis(Chart chart, bool isScrolling)
        {
            SpectrogramData spectrogramData = DataManager.Instance.SpectrogramData;
            SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
            ChartArea chartArea = chart.ChartAreas[0];
            double timeResolution = GetTimeResolution(true);
            double xMin = spectrogramData.TimeDomain[0] - timeResolution * 0.5;
            double xMax = spectrogramData.TimeDomain[spectrogramData.TimeDomain.Length - 1] + timeResolution * 0.5;

            if (!isScrolling)
            {
                chartArea.AxisX.ScaleView.ZoomReset();
                chartArea.AxisX.Minimum = xMin;
                chartArea.AxisX.Maximum = xMax;
            }
            if (!displayParams.XAutoScale)
            {
                if (displayParams.XMin != xMin || displayParams.XMax != xMax)
                {
                    xMin = displayParams.XMin;
                    xMax = displayParams.XMax;
                    chartArea.AxisX.ScaleView.Zoom(xMin + DataManager.Instance.SpectrogramData.XScaleViewOffset, xMax - DataManager.Instance.SpectrogramData.XScaleViewOffset);
                }
            }
            SetSpectrogramChartXAxisLabel(chartArea, xMin, xMax, spectrogramData.TimeDomain);
            chartArea.AxisX.LabelStyle.Font = displayParams.XLabelFont;
            chartArea.AxisX.TitleFont = displayParams.XTitleFont;
        }

        /// <summary>
        /// Labels are placed on whole multiples of the frame spacing, starting at the frame nearest
        /// xMin. Fewer than 5 frames get one label per frame; otherwise the interval is
        /// floor(frames × 0.2) frames. For example, 23 frames at 1000 ms give 4000 ms, and a 22000
        /// ms span needs ceiling(22000 / 4000 + 1) = 7 labels. Each label's range extends 10000 on
        /// either side of its time stamp.
        /// </summary>
        private void SetSpectrogramChartXAxisLabel(ChartArea chartArea, double xMin, double xMax, double[] timeDomain)
        {
            int xMinIndex = GetNearestIndex(timeDomain, xMin, false);
            int xMaxIndex = GetNearestIndex(timeDomain, xMax, true);

            double offset = timeDomain[xMinIndex] - xMin;
            chartArea.AxisX.IntervalOffset = offset;

            double interval;
            if (xMaxIndex - (xMinIndex - 1) < 5)
            {
                interval = GetTimeResolution(true);
            }
            else
            {
                interval = Math.Floor((xMaxIndex - (xMinIndex - 1)) * 0.2) * GetTimeResolution(true);
            }
            chartArea.AxisX.Interval = interval;
            chartArea.AxisX.LabelStyle.Interval = interval;
            chartArea.AxisX.MajorTickMark.Interval = interval;

            chartArea.AxisX.CustomLabels.Clear();
            int labelNum = (int)Math.Ceiling((timeDomain[xMaxIndex] - timeDomain[xMinIndex]) / interval + 1);
            for (int labelID = 0; labelID < labelNum; labelID++)
            {
                double timeStamp = xMin + offset + interval * labelID;
                string label = DateTimeConverter.msecToOADateString(timeStamp);
                chartArea.AxisX.CustomLabels.Add(timeStamp - 10000, timeStamp + 10000, label);
            }
        }

        /// <summary>
        /// In manual mode the view is zoomed to YMin..YMax. Ticks use the same round-number offset
        /// and interval scheme as the PSD X axis: a range of 20 Hz gives n = 1, a fifth of it is 4,
        /// so n = 0 and the interval is 4 Hz.
        /// </summary>
        private void SetSpectrogramChartYAxis(Chart chart, bool isScrolling)
        {
            SpectrogramData spectrogramData = DataManager.Instance.SpectrogramData;
            SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
            ChartArea chartArea = chart.ChartAreas[0];
            double frequencyResolution = GetFrequencyResolution();
            double yMin = spectrogramData.FrequencyDomain[0];
            double yMax = spectrogramData.FrequencyDomain[spectrogramData.FrequencyDomain.Length - 1] + frequencyResolution;

            if (!isScrolling)
            {
                chartArea.AxisY.ScaleView.ZoomReset();
                chartArea.AxisY.Minimum = yMin;
                chartArea.AxisY.Maximum = yMax;
            }
            if (!displayParams.YAutoScale)
            {
                yMin = displayParams.YMin;
                yMax = displayParams.YMax;
                chartArea.AxisY.ScaleView.Zoom(yMin, yMax);
            }

            // calculate the margin between yMin and the lowest round number above yMin
            int n = (int)Math.Log10(yMax - yMin);
            double minVal = Math.Floor(yMin * Math.Pow(10, (n - 1) * -1));
            double offset = minVal * Math.Pow(10, n - 1) - yMin;

            // caluculate the interval of annotation lines
            minVal = (yMax - yMin) * 0.2;
            n = (int)Math.Log10(minVal);
            minVal = Math.Round(minVal * Math.Pow(10, n * -1));
            double interval = minVal * Math.Pow(10, n);

            chartArea.AxisY.IntervalOffset = offset;
            chartArea.AxisY.Interval = interval;
            chartArea.AxisY.MinorTickMark.IntervalOffset = offset;
            chartArea.AxisY.MinorTickMark.Size = chartArea.AxisY.MajorTickMark.Size * 0.6f;
            
            chartArea.AxisY.LabelStyle.Font = displayParams.YLabelFont;
            chartArea.AxisY.TitleFont = displayParams.YTitleFont;
        }

        // the returned index is the begining point of the interval that the val belongs to
        private int GetNearestIndex(double[] array, double val, bool chooseMin)
        {
            if (double.IsNaN(val))
            {
                if (chooseMin) { return array.Length - 1; }
                else { return 0; }
            }

            double minDiff = double.MaxValue;
            int valIndex = 0;
            for (valIndex = 0; valIndex < array.Length; valIndex++)
            {
                if((chooseMin && Math.Abs(val - array[valIndex]) < minDiff) ||
                    (!chooseMin && Math.Abs(val - array[valIndex]) <= minDiff)) 
                {
                    minDiff = Math.Abs(val - array[valIndex]);
                }
                else { break; }
            }
            return valIndex - 1;
        }

        /// <summary>
        /// Makes cursor selections snap to frame cells in time and to bins in frequency, and makes
        /// one scroll step equal to one frame or one bin. For example, with the first frame at 2500
        /// ms and a 1000 ms spacing, the cursor offset is 2500 + 500 - 2000 = 1000.
        /// </summary>
        private void SetSelectionAndScrollBars(ChartArea chartArea)
        {
            double[] timeDomain = DataManager.Instance.SpectrogramData.TimeDomain;
            double timeResolution = GetTimeResolution(true);
            chartArea.CursorX.IntervalOffset = timeDomain[0] + timeResolution * 0.5 - Math.Floor(timeDomain[0] / timeResolution) * timeResolution;
            chartArea.CursorX.Interval = timeResolution;
            chartArea.AxisX.ScaleView.SmallScrollSize = GetTimeResolution(true);

            chartArea.CursorY.Interval = GetFrequencyResolution();
            chartArea.AxisY.ScaleView.SmallScrollMinSize = GetFrequencyResolution();
        }

        /// <summary>
        /// The labels are created and positioned first, then the bar is built. It is a
        /// one-pixel-wide column of every level from highest at the top to 0 at the bottom,
        /// converted with the same grayscale or colour mapping as the spectrogram and stretched
        /// with nearest-neighbour interpolation to fill the picture box. The previous image is
        /// disposed before it is replaced.
        /// </summary>
        public void MakeLUTBar(SpectrogramForm form)
        {
            CreateLUTLabels(form);
            form.SetLUTBarPositions();

            int barHeight = ConstProvider.NUM_LEVELS_SPECTROGRAM;
            byte[,] original = new byte[1, barHeight];
            for (int height = 0; height < barHeight; height++)
            {
                original[0, height] = (byte)(barHeight - 1 - height);
            }
            Bitmap tmpBitmap;
            SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
            if (!displayParams.IsColorScale)
            {
                tmpBitmap = ImageProcessor.MakeBitmapFromColorByteArray(ImageProcessor.ByteArrayToGrayscaleArray(original));
            }
            else
            {
                tmpBitmap = ImageProcessor.MakeBitmapFromColorByteArray(ImageProcessor.ByteArrayToColorArray(original));
            }

            PictureBox lutBarPictureBox = form.LUTBarPictureBox;
            Bitmap clippedBitmap = new Bitmap(lutBarPictureBox.Width, lutBarPictureBox.Height);
            Graphics clippedBitmap_g = Graphics.FromImage(clippedBitmap);
            clippedBitmap_g.InterpolationMode = InterpolationMode.NearestNeighbor;
            clippedBitmap_g.PixelOffsetMode = PixelOffsetMode.Half;
            clippedBitmap_g.DrawImage(tmpBitmap, 0, 0, clippedBitmap.Width, clippedBitmap.Height);
            clippedBitmap_g.Dispose();
            tmpBitmap.Dispose();
            if (lutBarPictureBox.Image != null) lutBarPictureBox.Image.Dispose();
            lutBarPictureBox.Image = clippedBitmap;
        }

        /// <summary>
        /// The min and max labels show the current power thresholds. The vertical title is measured
        /// with the title font, the picture box is resized to 1.2 times the measured width, and the
        /// title is redrawn into a bitmap of the new size. All GDI objects created here are
        /// disposed except the bitmap handed to the picture box.
        /// </summary>
        private void CreateLUTLabels(SpectrogramForm form)
        {
            SpectrogramDisplayParams displayParams = DataManager.Instance.SpectrogramDisplayParams;
            form.MinLevelLabel.Font = displayParams.YLabelFont;
            form.MaxLevelLabel.Font = displayParams.YLabelFont;
            form.MinLevelLabel.Text = GetLabelStr(DataManager.Instance.SpectrogramDisplayParams.MinPowerThreshold);
            form.MaxLevelLabel.Text = GetLabelStr(DataManager.Instance.SpectrogramDisplayParams.MaxPowerThreshold);

            Bitmap tmpBitmap = new Bitmap(form.LUTLabelPictureBox.Width, form.LUTLabelPictureBox.Height);
            Graphics tmpBitmap_g = Graphics.FromImage(tmpBitmap);
            string lutLabel = "";
            if (DataManager.Instance.SettingsFormParams.IsYAxisLog)
            {
                lutLabel = "Power Spectrum Density (dB/Hz)";
            }
            else
            {
                lutLabel = "Power Spectrum Density (μV^2/Hz)";
            }
            SolidBrush brush = new SolidBrush(Color.Black);
            StringFormat stringDrawer = new StringFormat(StringFormatFlags.DirectionVertical);
            tmpBitmap_g.DrawString(lutLabel, displayParams.YLabelFont, brush, 0, 0, stringDrawer);
            SizeF stringSize = tmpBitmap_g.MeasureString(lutLabel, displayParams.YTitleFont, 1000, stringDrawer);

            if (form.LUTLabelPictureBox.Image != null) form.LUTLabelPictureBox.Image.Dispose();
            form.LUTLabelPictureBox.Image = null;
            form.LUTLabelPictureBox.Size = new Size((int)(stringSize.Width * 1.2), (int)(stringSize.Height));
            Bitmap lutLabelBitmap = new Bitmap(form.LUTLabelPictureBox.Width, form.LUTLabelPictureBox.Height);
            Graphics lutLabelBitmap_g = Graphics.FromImage(lutLabelBitmap);
            lutLabelBitmap_g.DrawString(lutLabel, displayParams.YTitleFont, brush, 0, 0, stringDrawer);
            form.LUTLabelPictureBox.Image = lutLabelBitmap;
            brush.Dispose();
            stringDrawer.Dispose();
            tmpBitmap_g.Dispose();
            tmpBitmap.Dispose();
            lutLabelBitmap_g.Dispose();
        }

        /// <summary>
        /// Zero returns "0" before the logarithm is used. Values whose magnitude is from 1 up to
        /// below 10^6 keep 6 significant digits, so 1234.5 stays 1234.5. Magnitudes between 10^-3
        /// and 1 are rounded relative to their first significant digit; for example, 0.0123 uses n
        /// = -1 and stays 0.0123. Any other value uses scientific notation, such as 2.50E+6.
        /// </summary>
        private string GetLabelStr(double val)
        {
            double order = Math.Log10(Math.Abs(val));
            if (val == 0)
            {
                return "0";
            }
            else if (order < 6 && order >= 0)
            {
                int n = (int)Math.Ceiling(order);
                val = Math.Round(val * Math.Pow(10, n * -1), 6);
                val *= Math.Pow(10, n);
                return val.ToString();
            }
            else if (order < 0 && order > -3)
            {
                int n = (int)order;
                val = Math.Round(val * Math.Pow(10, n * -1), 5 + n);
                val *= Math.Pow(10, n);
                return val.ToString();
            }
            else
            {
                return val.ToString("0.00E+0");
            }
        }

        /// <summary>
        /// When thresholds are not shown, the existing line series are emptied rather than removed,
        /// so DrawDashedLine can reuse them later.
        /// </summary>
        private void ShowPSDThresholdLines(PSDChartForm psdChartForm)
        {
            if (DataManager.Instance.SpectrogramDisplayParams.ShowPSDThresholds && psdChartForm != null)
            {
                DrawPSDThresholdLines(psdChartForm.AveragedPSDChart);
            }
            else 
            {
                Series lowerThresholdSeries = psdChartForm.AveragedPSDChart.Series.FindByName(ConstProvider.LOWER_THRESHOLD_LINE_NAME);
                if (lowerThresholdSeries != null)
                {
                    lowerThresholdSeries.Points.Clear();
                }

                Series upperThresholdSeries = psdChartForm.AveragedPSDChart.Series.FindByName(ConstProvider.UPPER_THRESHOLD_LINE_NAME);
                if (upperThresholdSeries != null)
                {
                    upperThresholdSeries.Points.Clear();
                }
            }
        }
    
        /// <summary>
        /// Update forces a layout so that pixel positions are current. The spectrogram form's own
        /// chart area is used when the chart sits in an MDI child; otherwise the main form's
        /// spectrogram area is used if it exists, and failing that a new, unattached area. The
        /// rectangle runs from the view minimum to the view maximum, both ends inclusive; for
        /// example, x pixels 50 to 449 give a width of 400.
        /// </summary>
        private Rectangle GetPlotAreaLocAndSize(Chart chart, MainForm mainForm)
        {
            chart.Update();
            ChartArea chartArea = new ChartArea();
            if (chart.FindForm().IsMdiChild)
            {
                chartArea = chart.ChartAreas[0];
            }
            else if (mainForm.SpectrogramForm != null)
            {
                chartArea = mainForm.SpectrogramForm.SpectrogramChart.ChartAreas[0];
            }
            int x1 = (int)Math.Round(chartArea.AxisX.ValueToPixelPosition(chartArea.AxisX.ScaleView.ViewMinimum));
            int y1 = (int)Math.Round(chartArea.AxisY.ValueToPixelPosition(chartArea.AxisY.ScaleView.ViewMaximum));
            int x2 = (int)Math.Round(chartArea.AxisX.ValueToPixelPosition(chartArea.AxisX.ScaleView.ViewMaximum));
            int y2 = (int)Math.Round(chartArea.AxisY.ValueToPixelPosition(chartArea.AxisY.ScaleView.ViewMinimum));
            return new Rectangle(new Point(x1, y1), new Size(x2 - (x1 - 1), y2 - (y1 - 1)));
        }

        // attach the pseudo data of the range of spectrogram chart
        private void DrawDummyPlot(Chart chart)
        {
            Series series = new Series("DammyData");
            chart.Series.Add(series);
            ChartArea chartArea = chart.ChartAreas[0];
            series.ChartArea = chartArea.Name;
            series.ChartType = SeriesChartType.Point;
            series.MarkerStyle = MarkerStyle.None;
            series.MarkerSize = 0;
            series.BorderWidth = 1;
            series.Color = Color.Transparent;

            double xMin = DataManager.Instance.SettingsFormParams.AnalysisStartTime;
            double xMax = DataManager.Instance.SettingsFormParams.AnalysisEndTime;
            double timeLength = xMax - xMin;
            double timeResolution = GetTimeResolution(false);
            int pointNum = (int)(timeLength / timeResolution) + 1;
            List<double> xPoints = new List<double>(pointNum);
            for (int pointID = 0; pointID < pointNum; pointID++)
            {
                xPoints.Add(xMin + timeResolution * pointID);
            }

            series.Points.AddXY(xMin + DataManager.Instance.SpectrogramData.XScaleViewOffset, 5000.0);
            double yMin = DataManager.Instance.SettingsFormParams.MinBandFrequency;
            double bandWidth = DataManager.Instance.SettingsFormParams.MaxBandFrequency - yMin;
            double frequencyResolution = GetFrequencyResolution();
            for (int binID = 0; binID < (int)(bandWidth / frequencyResolution) + 1; binID++)
            {
                series.Points.AddXY(xMin, yMin + frequencyResolution * binID);
            }
            foreach (double xPoint in xPoints)
            {
                series.Points.AddXY(xPoint, yMin);
            }
        }

        /// <summary>
        /// Scrollbars are disabled while the chart is captured so they do not appear in the image,
        /// then enabled again. The LUT bar and its labels are drawn over the same bitmap at their
        /// control locations. The extension is matched case-insensitively; any extension other than
        /// .emf, .bmp or .png saves nothing.
        /// </summary>
        public void SaveSpectrogramAsImage(SpectrogramForm form, string filePath)
        {
            if (form.SpectrogramChart == null)
            {
                return;
            }

            int bitmapWidth = form.SpectrogramChart.Width;
            int bitmapHeight = form.SpectrogramChart.Height;
            Bitmap tmpBitmap = new Bitmap(bitmapWidth, bitmapHeight);
            form.SpectrogramChart.ChartAreas[0].AxisX.ScrollBar.Enabled = false;
            form.SpectrogramChart.ChartAreas[0].AxisY.ScrollBar.Enabled = false;
            form.SpectrogramChart.DrawToBitmap(tmpBitmap, new Rectangle(new Point(0, 0), new Size(bitmapWidth, bitmapHeight)));
            form.SpectrogramChart.ChartAreas[0].AxisX.ScrollBar.Enabled = true;
            form.SpectrogramChart.ChartAreas[0].AxisY.ScrollBar.Enabled = true;

            form.LUTBarPictureBox.DrawToBitmap(tmpBitmap, new Rectangle(form.LUTBarPictureBox.Location, form.LUTBarPictureBox.Size));
            form.MinLevelLabel.DrawToBitmap(tmpBitmap, new Rectangle(form.MinLevelLabel.Location, form.MinLevelLabel.Size));
            form.MaxLevelLabel.DrawToBitmap(tmpBitmap, new Rectangle(form.MaxLevelLabel.Location, form.MaxLevelLabel.Size));
            form.LUTLabelPictureBox.DrawToBitmap(tmpBitmap, new Rectangle(form.LUTLabelPictureBox.Location, form.LUTLabelPictureBox.Size));

            switch (System.IO.Path.GetExtension(filePath).ToLowerInvariant())
            {
                case ".emf":
                    tmpBitmap.Save(filePath, System.Drawing.Imaging.ImageFormat.Emf);
                    break;
                case ".bmp":
                    tmpBitmap.Save(filePath, System.Drawing.Imaging.ImageFormat.Bmp);
                    break;
                case ".png":
                    tmpBitmap.Save(filePath, System.Drawing.Imaging.ImageFormat.Png);
                    break;
            }
            tmpBitmap.Dispose();
        }
    }
}
