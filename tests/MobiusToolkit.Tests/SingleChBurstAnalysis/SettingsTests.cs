namespace MobiusToolkit.Tests {

    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using Burst_Analysis;
    using Xunit;

    // 004's settings files BurstIni.xml / BurstTraceIni.xml (ParamFromFile, in the user's app data folder):
    // what closing the window writes comes back when the program starts again.
    [Collection("SingleChBurstAnalysis")]
    public class SettingsTests {

        [Fact]
        public void DetectionChartAndBatchExportSettingsComeBackAfterARestart() {
            string ini = Path.Combine(Application.UserAppDataPath, "BurstIni.xml");
            string traceIni = Path.Combine(Application.UserAppDataPath, "BurstTraceIni.xml");
            File.Delete(ini);
            File.Delete(traceIni);
            try {
                var form = new MainForm();
                Assert.Equal(300, form.DetectionParam[0].MaxIntervalToStartBurst);   // first run: default rules
                form.DetectionParam[5].MaxIntervalToStartBurst = 123;
                ChartDisplayParam p = form.ChartDisplayParams[5, 1, 1];
                p.ChartType = SeriesChartType.Column;
                p.LineColor = Color.Red;
                p.YMax = 50;
                p.TitleFont = new Font("Arial", 12, FontStyle.Italic);
                BatchExportManager m = form.BatchExportManager;
                m.ExportTraceMode = ExportTraceMode.AllInOne;
                m.IsIBISaved = true;
                m.IbiPostfix = "ibi";
                m.SaveFolderPath = "/data/exports";

                // what closing the window does after reading a file of two traces
                var file = new ParamFromFile(form);
                file.WriteTraceCountToXmlFile(2);
                file.WriteParamToXmlFile(2);
                form.Dispose();

                using (var again = new MainForm()) {
                    Assert.Equal(123, again.DetectionParam[5].MaxIntervalToStartBurst);
                    Assert.Equal(350, again.DetectionParam[5].MaxIntervalToEndBurst);
                    ChartDisplayParam q = again.ChartDisplayParams[5, 1, 1];
                    Assert.Equal(SeriesChartType.Column, q.ChartType);
                    Assert.Equal(Color.Red.ToArgb(), q.LineColor.ToArgb());
                    Assert.Equal(50, q.YMax);
                    Assert.True(double.IsNaN(q.YMin));
                    Assert.Equal(12, q.TitleFont.Size);
                    Assert.Equal(FontStyle.Italic, q.TitleFont.Style);
                    // neighbours in the flat (ch * 5 + chart) * traceCount + trace arrays keep their own values
                    Assert.Equal(SeriesChartType.Line, again.ChartDisplayParams[5, 1, 0].ChartType);
                    Assert.Equal(Color.Green.ToArgb(), again.ChartDisplayParams[5, 2, 1].LineColor.ToArgb());
                    BatchExportManager n = again.BatchExportManager;
                    Assert.Equal(ExportTraceMode.AllInOne, n.ExportTraceMode);
                    Assert.True(n.IsIBISaved);
                    Assert.False(n.IsDurationSaved);
                    Assert.Equal("ibi", n.IbiPostfix);
                    Assert.Equal("Duration of a burst", n.DurationPostfix);
                    Assert.Equal("/data/exports", n.SaveFolderPath);
                    Assert.Equal("/data/exports", again.ParaForm._batchExportFolderPath.Text);
                }
            }
            finally {
                File.Delete(ini);
                File.Delete(traceIni);
            }
        }
    }
}
