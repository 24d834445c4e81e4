namespace MobiusToolkit.Tests
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using FFTAnalysis;
    using FFTAnalysis.File;
    using Xunit;

    // FFT Analysis (001) charts as its ChartMaker draws them after Execute (trace 1, Ch.01 with its sine on bin 20),
    // on the chart control the programs are built against: the PSD chart, the spectrogram image and the drag to zoom.
    [Collection("FFTAnalysis")]
    public class ChartTests : IDisposable
    {
        readonly FftSession _session = new FftSession();
        readonly string _settingsFile = Path.Combine(Application.UserAppDataPath, "FFTAnalysis.xml");
        readonly MainForm _form;

        public ChartTests()
        {
            System.IO.File.Delete(_settingsFile);
            FftSession.ResetDataManager();
            _form = new MainForm();
            Call(_form, "MainForm_Load", _form, EventArgs.Empty);
            var reader = new Reader(_session.FilePath);
            Call(_form, "InitializeAnalysis", reader.Header.TraceCount);
            Call(_form, "InitializeDataManager");
            DataManager.Instance.HeaderInfo = reader.Header;
            DataManager.Instance.InputFilePath = _session.FilePath;
            DataManager.Instance.FirstTraceSize = reader.FirstTraceSize;
            reader.Dispose();
            Call(_form, "SetParams", _session.FilePath);
            FftSession.Execute(FftSession.Params());
            new ChartMaker().DrawPSDCharts(1, 1, _form);
        }

        public void Dispose()
        {
            _form.Dispose();
            System.IO.File.Delete(_settingsFile);
            _session.Dispose();
            FftSession.ResetDataManager();
        }

        static object Call(object owner, string name, params object[] args)
        {
            try
            {
                return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        static void Mouse(Chart chart, string handler, int x, int y)
        {
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(chart, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        // Job 3: the PSD chart holds one column per bin with the peak on the sine's bin; its Y axis is left
        // automatic and the range read back after Update() scales the threshold lines on the secondary axis.
        [Fact]
        public void PsdChartReadsBackTheAutomaticRangeForTheThresholdLines()
        {
            Chart chart = _form.PSDChartForm.AveragedPSDChart;
            ChartArea area = chart.ChartAreas[0];
            Series psd = chart.Series.FindByName("averagedPSD");
            Assert.Same(psd, chart.Series[0]);
            Assert.Equal(513, psd.Points.Count);
            double peak = double.MinValue;
            int peakIndex = 0;
            for (int i = 0; i < psd.Points.Count; i++)
            {
                if (_form.PSDChartForm.MeanPSDData[i] > peak)
                {
                    peak = _form.PSDChartForm.MeanPSDData[i];
                    peakIndex = i;
                }
            }
            Assert.Equal(20.5 * FftSession.BinHz, psd.Points[peakIndex].XValue, 3);

            Assert.False(double.IsNaN(area.AxisY.Maximum));
            Assert.True(area.AxisY.Maximum >= peak);
            Assert.Equal(0.0, area.AxisY.Minimum);
            Assert.Equal(area.AxisY.Maximum, area.AxisY2.Maximum);
            Assert.Equal(area.AxisY.Minimum, area.AxisY2.Minimum);
            Series upper = chart.Series.FindByName("upperThresholdLine");
            Assert.Equal(AxisType.Secondary, upper.YAxisType);
            Assert.Equal(2, upper.Points.Count);
        }

        // Job 5: Save Image renders the (never shown) spectrogram chart at its size, the spectrogram filling the plot.
        [Fact]
        public void SpectrogramImageIsSavedAtTheChartSizeWithThePlotDrawn()
        {
            Chart chart = _form.SpectrogramForm.SpectrogramChart;
            ChartArea area = chart.ChartAreas[0];
            string path = Path.Combine(_session.Dir, "spectrogram.png");
            new ChartMaker().SaveSpectrogramAsImage(_form.SpectrogramForm, path);

            using (var image = new Bitmap(path))
            {
                Assert.Equal(chart.Size, image.Size);
                int left = (int)area.AxisX.ValueToPixelPosition(area.AxisX.ScaleView.ViewMinimum);
                int right = (int)area.AxisX.ValueToPixelPosition(area.AxisX.ScaleView.ViewMaximum);
                int top = (int)area.AxisY.ValueToPixelPosition(area.AxisY.ScaleView.ViewMaximum);
                int bottom = (int)area.AxisY.ValueToPixelPosition(area.AxisY.ScaleView.ViewMinimum);
                Assert.True(right - left > 100 && bottom - top > 100);
                Assert.Equal(Color.White.ToArgb(), image.GetPixel(2, 2).ToArgb());
                // colour scale: the plot is blue where there is little power, and the sine's row is not
                Color quiet = image.GetPixel((left + right) / 2, top + 3);
                int sineRow = (int)area.AxisY.ValueToPixelPosition(20.5 * FftSession.BinHz);
                Color sine = image.GetPixel((left + right) / 2, sineRow);
                Assert.NotEqual(Color.White.ToArgb(), quiet.ToArgb());
                Assert.NotEqual(quiet.ToArgb(), sine.ToArgb());
            }
        }

        // Job 5: a drag on the spectrogram selects a time and frequency range snapped to the windows and bins;
        // on mouse-up the form zooms the chart to it.
        [Fact]
        public void DragOnTheSpectrogramZoomsToTheSnappedSelection()
        {
            Chart chart = _form.SpectrogramForm.SpectrogramChart;
            ChartArea area = chart.ChartAreas[0];
            double start = area.CursorX.IntervalOffset + area.CursorX.Interval, end = start + 2 * area.CursorX.Interval;
            double low = 100 * FftSession.BinHz, high = 300 * FftSession.BinHz;
            int x1 = (int)Math.Round(area.AxisX.ValueToPixelPosition(start)), x2 = (int)Math.Round(area.AxisX.ValueToPixelPosition(end));
            int y1 = (int)Math.Round(area.AxisY.ValueToPixelPosition(high)), y2 = (int)Math.Round(area.AxisY.ValueToPixelPosition(low));

            Mouse(chart, "OnMouseDown", x1, y1);
            Mouse(chart, "OnMouseMove", x2, y2);
            Assert.False(area.AxisX.ScaleView.IsZoomed);
            Mouse(chart, "OnMouseUp", x2, y2);

            SpectrogramDisplayParams view = DataManager.Instance.SpectrogramDisplayParams;
            Assert.False(view.XAutoScale);
            Assert.Equal(start, view.XMin, 9);
            Assert.Equal(end, view.XMax, 9);
            Assert.True(area.AxisX.ScaleView.IsZoomed);
            Assert.False(view.YAutoScale);
            Assert.InRange(view.YMin, low - FftSession.BinHz, low + FftSession.BinHz);
            Assert.InRange(view.YMax, high - FftSession.BinHz, high + FftSession.BinHz);
            Assert.Equal(view.YMin, area.AxisY.ScaleView.ViewMinimum);
            Assert.Equal(view.YMax, area.AxisY.ScaleView.ViewMaximum);
            Assert.True(double.IsNaN(area.CursorX.SelectionStart));
        }
    }
}
