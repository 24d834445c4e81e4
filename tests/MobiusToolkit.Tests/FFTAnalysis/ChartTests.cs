namespace MobiusToolkit.Tests
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using FFTAnalysis;
    using FFTAnalysis.File;
    using Xunit;

    // FFT Analysis (001) charts after Execute (trace 1, Ch.01 with its sine on bin 20): what its ChartMaker and
    // SpectrogramForm set on the PSD chart and the spectrogram, Save Image and the drag to zoom.
    [Collection("FFTAnalysis")]
    public class ChartTests : IDisposable
    {
        readonly FftSession _session = new FftSession();
        readonly string _settingsFile = Path.Combine(Application.UserAppDataPath, "FFTAnalysis.xml");
        readonly MainForm _form;

        public ChartTests()
        {
            // Deleting the settings file makes MainForm_Load start from defaults. The file is
            // deleted again in Dispose so later tests never load what this one saved.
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
            // The reader is closed here; SetParams is given only the path.
            reader.Dispose();
            Call(_form, "SetParams", _session.FilePath);
            FftSession.Execute(FftSession.Params());
            // Trace and channel are 1-based here, matching GetPSDData(0, 0) in the tests.
            new ChartMaker().DrawPSDCharts(1, 1, _form);
        }

        public void Dispose()
        {
            _form.Dispose();
            System.IO.File.Delete(_settingsFile);
            _session.Dispose();
            FftSession.ResetDataManager();
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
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

        // What the chart raises when a drag on an axis ends: the new selection, as SpectrogramForm's handler gets it.
        void Select(Axis axis, double start, double end)
        {
            // CursorEventArgs has no public constructor, so it is built through reflection.
            var args = (CursorEventArgs)Activator.CreateInstance(typeof(CursorEventArgs),
                BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { axis, start, end }, null);
            Call(_form.SpectrogramForm, "_spectrogramChart_SelectionRangeChanged", _form.SpectrogramForm.SpectrogramChart, args);
        }

        // The X or Y values of a series (the chart stand-in keeps DataPoint.YValues internal).
        static double[] Values(Series series, bool x)
        {
            FieldInfo y = typeof(DataPoint).GetField("YValues", BindingFlags.NonPublic | BindingFlags.Instance);
            return Enumerable.Range(0, series.Points.Count)
                .Select(i => x ? series.Points[i].XValue : ((double[])y.GetValue(series.Points[i]))[0]).ToArray();
        }

        // The PSD chart of the shown trace and channel has one point per bin at the bin's centre, the mean
        // (or, set so, the peak) across windows, the X axis over the band, the spectrogram's thresholds as lines on
        // the secondary axis, and a fixed Y range given to both Y axes.
        [Fact]
        public void PsdChartShowsTheMeanOrPeakWithTheThresholdLinesOnTheSecondaryAxis()
        {
            Chart chart = _form.PSDChartForm.AveragedPSDChart;
            ChartArea area = chart.ChartAreas[0];
            SpectrogramDisplayParams thresholds = DataManager.Instance.SpectrogramDisplayParams;
            var windows = DataManager.Instance.STFTAnalysisData.GetPSDData(0, 0);
            Series psd = chart.Series.FindByName("averagedPSD");
            Assert.Equal(STFTExecutor.GetAveragedPSD(windows), Values(psd, false));
            Assert.Equal(20, FftSession.ArgMax(Values(psd, false)));
            // Bin 20 spans 20 to 21 bin widths, so its centre is at 20.5 * BinHz.
            Assert.Equal(20.5 * FftSession.BinHz, psd.Points[20].XValue, 1e-6);
            Assert.Equal(0.0, area.AxisX.Minimum, 1e-6);
            // 513 bins (0 to 512) end at the right edge of bin 512.
            Assert.Equal(513 * FftSession.BinHz, area.AxisX.Maximum, 1e-6);
            foreach (string name in new[] { "lowerThresholdLine", "upperThresholdLine" })
            {
                Series line = chart.Series.FindByName(name);
                double level = name == "lowerThresholdLine" ? thresholds.MinPowerThreshold : thresholds.MaxPowerThreshold;
                Assert.Equal(AxisType.Secondary, line.YAxisType);
                Assert.Equal(new[] { level, level }, Values(line, false));
                Assert.Equal(0.0, line.Points[0].XValue, 1e-6);
                Assert.Equal(513 * FftSession.BinHz, line.Points[1].XValue, 1e-6);
            }
            Assert.True(thresholds.MaxPowerThreshold > thresholds.MinPowerThreshold);

            ChartDisplayParams display = DataManager.Instance.ChartDisplayParams;
            // The fixed YMin and YMax take effect only with autoscale off.
            display.YAutoScale = false;
            display.YMin = 0;
            display.YMax = 2 * thresholds.MaxPowerThreshold;
            DataManager.Instance.SettingsFormParams.IsMeanPSD = false;
            // Changed display parameters show only after a redraw.
            new ChartMaker().DrawPSDCharts(1, 1, _form);

            Assert.Equal(STFTExecutor.GetMaxPSDAcrossWindows(windows), Values(chart.Series.FindByName("averagedPSD"), false));
            Assert.Equal(20.5 * FftSession.BinHz, chart.Series.FindByName("averagedPSD").Points[20].XValue, 1e-6);
            Assert.Equal(0.0, area.AxisY.Minimum);
            Assert.Equal(display.YMax, area.AxisY.Maximum);
            Assert.Equal(0.0, area.AxisY2.Minimum);
            // The secondary axis gets the same range, so the threshold lines stay level with the
            // PSD values.
            Assert.Equal(display.YMax, area.AxisY2.Maximum);
        }

        // In a comma-decimal locale, the column width picked in Preferences is stored as picked, shown
        // again when the dialog reopens, and given to the PSD chart's columns in the form the chart reads.
        [Fact]
        public void ColumnWidthPickedInACommaLocaleIsStoredShownAndDrawnAsPicked()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses ',' as the decimal separator and '.' as the group separator.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (var dialog = new ChartPropertiesDialog(_form, 0))
                {
                    Field<RadioButton>(dialog, "_columnCheckBox").Checked = true;
                    Field<ComboBox>(dialog, "_colomnWidthBox").SelectedItem = "0.5";
                    Call(dialog, "_okButton_Click", dialog, EventArgs.Empty);
                }
                Assert.Equal(0.5, DataManager.Instance.ChartDisplayParams.ColomnWidth);
                using (var dialog = new ChartPropertiesDialog(_form, 0))
                {
                    Assert.Equal("0.5", Field<ComboBox>(dialog, "_colomnWidthBox").Text);
                }
                new ChartMaker().DrawPSDCharts(1, 1, _form);
                // Chart custom properties are strings; "0.5" has to be written with a dot whatever
                // the culture.
                Assert.Equal("0.5", _form.PSDChartForm.AveragedPSDChart.Series.FindByName("averagedPSD")["PointWidth"]);
            }
            finally
            {
                // The culture is restored even on failure, so later tests on this thread keep
                // their own culture.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // Save Image, once its dialog has returned the path, writes the spectrogram chart in the format of
        // the file's extension (.bmp here; Batch Export writes .png), at the chart's size, and gives the chart its
        // scroll bars back.
        [Fact]
        public void SaveImageWritesTheSpectrogramAtTheChartSize()
        {
            Chart chart = _form.SpectrogramForm.SpectrogramChart;
            string path = Path.Combine(_session.Dir, "spectrogram.bmp");
            // Called with the path directly, so the file dialog is skipped.
            new ChartMaker().SaveSpectrogramAsImage(_form.SpectrogramForm, path);

            using (Image image = Image.FromFile(path))
            {
                Assert.Equal(ImageFormat.Bmp, image.RawFormat);
                Assert.Equal(chart.Size, image.Size);
            }
            Assert.True(chart.ChartAreas[0].AxisX.ScrollBar.Enabled);
            Assert.True(chart.ChartAreas[0].AxisY.ScrollBar.Enabled);
        }

        // A drag on the spectrogram ends in SpectrogramForm's selection handler, one axis at a time: a click
        // changes nothing; a drag (either way) becomes the spectrogram's fixed range for that axis, the axis keeps
        // the whole trace / band as its range and is zoomed to the drag, and the selection is cleared.
        [Fact]
        public void DragOnTheSpectrogramFixesTheRangeAndZoomsTheAxis()
        {
            ChartArea area = _form.SpectrogramForm.SpectrogramChart.ChartAreas[0];
            SpectrogramDisplayParams view = DataManager.Instance.SpectrogramDisplayParams;
            double low = 100 * FftSession.BinHz, high = 300 * FftSession.BinHz;
            double offset = DataManager.Instance.SpectrogramData.XScaleViewOffset;

            // Start equal to end counts as a click.
            Select(area.AxisX, 200, 200);
            Assert.True(view.XAutoScale);
            Assert.False(area.AxisX.ScaleView.IsZoomed);

            // The cursor selection is set as a drag would leave it, so that clearing it can be
            // checked.
            area.CursorX.SelectionStart = 300;
            area.CursorX.SelectionEnd = 100;
            Select(area.AxisX, 300, 100); // dragged right to left
            Assert.False(view.XAutoScale);
            // A reversed drag is stored low to high.
            Assert.Equal(100, view.XMin);
            Assert.Equal(300, view.XMax);
            Assert.Equal(-0.05, area.AxisX.Minimum, 1e-6); // four 102.4 ms windows centred from 51.15 ms
            Assert.Equal(409.55, area.AxisX.Maximum, 1e-6);
            // The view is inset by XScaleViewOffset on each side of the dragged range.
            Assert.Equal(100 + offset, area.AxisX.ScaleView.ViewMinimum, 1e-6);
            Assert.Equal(300 - offset, area.AxisX.ScaleView.ViewMaximum, 1e-6);
            Assert.True(double.IsNaN(area.CursorX.SelectionStart));
            Assert.True(view.YAutoScale);
            // The X drag leaves the Y axis on its automatic full band.
            Assert.Equal(513 * FftSession.BinHz, area.AxisY.ScaleView.ViewMaximum, 1e-6);

            area.CursorY.SelectionStart = low;
            area.CursorY.SelectionEnd = high;
            Select(area.AxisY, low, high);
            Assert.False(view.YAutoScale);
            Assert.Equal(low, view.YMin);
            Assert.Equal(high, view.YMax);
            Assert.Equal(0.0, area.AxisY.Minimum);
            Assert.Equal(513 * FftSession.BinHz, area.AxisY.Maximum, 1e-6);
            Assert.Equal(low, area.AxisY.ScaleView.ViewMinimum);
            Assert.Equal(high, area.AxisY.ScaleView.ViewMaximum);
            Assert.True(double.IsNaN(area.CursorY.SelectionStart));
            // A drag on one axis leaves the other axis's zoom as it was.
            Assert.Equal(100 + offset, area.AxisX.ScaleView.ViewMinimum, 1e-6); // the time zoom stays
        }
    }
}
