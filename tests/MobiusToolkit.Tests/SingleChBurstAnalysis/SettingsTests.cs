/*
 * Tests drive the burst analysis main window headlessly: they set private text boxes of its
 * parameter form by reflection, raise button clicks through the protected OnClick, and then check
 * the 64 per-channel detection rule sets. The last test writes the two settings files the way
 * closing the window does, disposes the window, builds a new one, and checks that detection rules,
 * chart display options and batch export options are read back. The settings files live in the
 * shared user app data folder, so the collection attribute keeps these tests from running
 * alongside the others in it.
 */
namespace MobiusToolkit.Tests
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using Burst_Analysis;
    using Xunit;

    // 004's settings: the parameter form's "Apply to All" and "All Reset" of the detection rules, and the
    // settings files BurstIni.xml / BurstTraceIni.xml (ParamFromFile, in the user's app data folder):
    // what closing the window writes comes back when the program starts again.
    [Collection("SingleChBurstAnalysis")]
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each Fact gets its own GUID-named temp
        /// folder, which the restart test stores as the batch export folder.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "scba_settings_" + Guid.NewGuid().ToString("N"));

        public SettingsTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            // Recursive delete removes the folder even if something was written into it.
            Directory.Delete(_dir, true);
        }

        static T Field<T>(object o, string name)
        {
            // If no private instance field has this name, GetField returns null and the call
            // throws, so renaming a control field in the forms breaks these tests here.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Click(object form, string button)
        {
            // Calling the protected OnClick raises the button's Click handlers without showing the
            // form or simulating a mouse.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<Button>(form, button), new object[] { EventArgs.Empty });
        }

        static double[] Rules(BurstDetectionParameters p)
        {
            // The order here fixes the order of the expected arrays in the tests: start interval,
            // end interval, minimum spikes, minimum duration, interval between bursts.
            return new[] { p.MaxIntervalToStartBurst, p.MaxIntervalToEndBurst, p.MinNumberOfSpikesInABurst, p.MinDurationOfABurst, p.MinIntervalBetweenBurst };
        }

        [Fact]
        public void ApplyToAllGivesEveryChannelTheRulesTypedInTheBoxes()
        {
            using (var form = new MainForm())
            {
                ParameterForm para = form.ParaForm;
                Field<TextBox>(para, "_maxIntervalToStartBurstTextBox").Text = "0400";
                Field<TextBox>(para, "_maxIntervalToEndBurstTextBox").Text = "0450";
                Field<TextBox>(para, "_minNumberOfSpikesInABurstTextBox").Text = "0004";
                Field<TextBox>(para, "_minDurationOfABurstTextBox").Text = "0060";
                Field<TextBox>(para, "_minIntervalBetweenBurstsTextBox").Text = "0200";
                Click(para, "_applyToAllButton");
                // Apply to All must reach all 64 channel rule sets, not only the shown one.
                Assert.Equal(64, form.DetectionParam.Length);
                Assert.All(form.DetectionParam, p => Assert.Equal(new[] { 400.0, 450, 4, 60, 200 }, Rules(p)));
            }
        }

        [Fact]
        public void ApplyToAllWithTextThatIsNoNumberLeavesEveryChannelsRules()
        {
            using (var form = new MainForm())
            {
                ParameterForm para = form.ParaForm;
                Field<TextBox>(para, "_maxIntervalToStartBurstTextBox").Text = "0400";
                Field<TextBox>(para, "_minNumberOfSpikesInABurstTextBox").Text = "abc";
                Click(para, "_applyToAllButton");
                // The valid 400 in the start box is also not applied: one unparsable box leaves
                // every rule at its default of 300, 350, 3, 50 and 100.
                Assert.All(form.DetectionParam, p => Assert.Equal(new[] { 300.0, 350, 3, 50, 100 }, Rules(p)));
            }
        }

        [Fact]
        public void AllResetPutsEveryChannelBackToTheDefaultRulesAndShowsThem()
        {
            using (var form = new MainForm())
            {
                // The first and last channels are changed, and channel 0's value 7 is shown in the
                // boxes. The reset must therefore both rewrite the data and refresh the text,
                // which reads back as the zero-padded "0003".
                form.DetectionParam[0].MinNumberOfSpikesInABurst = 7;
                form.DetectionParam[63].MaxIntervalToStartBurst = 123;
                form.ParaForm.SetParam(form.DetectionParam[0]);
                Click(form.ParaForm, "_allParamResetButton");
                Assert.All(form.DetectionParam, p => Assert.Equal(new[] { 300.0, 350, 3, 50, 100 }, Rules(p)));
                Assert.Equal("0003", Field<TextBox>(form.ParaForm, "_minNumberOfSpikesInABurstTextBox").Text);
            }
        }

        [Fact]
        public void DetectionChartAndBatchExportSettingsComeBackAfterARestart()
        {
            string ini = Path.Combine(Application.UserAppDataPath, "BurstIni.xml");
            string traceIni = Path.Combine(Application.UserAppDataPath, "BurstTraceIni.xml");
            // Deleting both files first makes the new window start from defaults, which the first
            // assertion checks.
            File.Delete(ini);
            File.Delete(traceIni);
            try
            {
                var form = new MainForm();
                Assert.Equal(300, form.DetectionParam[0].MaxIntervalToStartBurst);   // first run: default rules
                form.DetectionParam[5].MaxIntervalToStartBurst = 123;
                // Indexed as channel, chart, trace; this is channel 5, chart 1, trace 1.
                ChartDisplayParam p = form.ChartDisplayParams[5, 1, 1];
                p.ChartType = SeriesChartType.Column;
                p.LineColor = Color.Red;
                p.YMax = 50;
                p.TitleFont = new Font("Arial", 12, FontStyle.Italic);
                BatchExportManager m = form.BatchExportManager;
                m.ExportTraceMode = ExportTraceMode.AllInOne;
                m.IsIBISaved = true;
                m.IbiPostfix = "ibi";
                m.SaveFolderPath = _dir;

                // what closing the window does after reading a file of two traces
                var file = new ParamFromFile(form);
                // Both writes use a trace count of 2, so the reloaded arrays have room for trace
                // index 1.
                file.WriteTraceCountToXmlFile(2);
                file.WriteParamToXmlFile(2);
                // The first window is disposed before the second is built, as on a restart.
                form.Dispose();

                using (var again = new MainForm())
                {
                    Assert.Equal(123, again.DetectionParam[5].MaxIntervalToStartBurst);
                    // An untouched rule of the same channel keeps its default, so only the changed
                    // value was altered.
                    Assert.Equal(350, again.DetectionParam[5].MaxIntervalToEndBurst);
                    ChartDisplayParam q = again.ChartDisplayParams[5, 1, 1];
                    Assert.Equal(SeriesChartType.Column, q.ChartType);
                    // Colors are compared by ARGB because a color read back from a file need not
                    // equal the named Color.Red under Color equality.
                    Assert.Equal(Color.Red.ToArgb(), q.LineColor.ToArgb());
                    Assert.Equal(50, q.YMax);
                    // YMin was never set, and its NaN must survive the round trip.
                    Assert.True(double.IsNaN(q.YMin));
                    Assert.Equal(12, q.TitleFont.Size);
                    Assert.Equal(FontStyle.Italic, q.TitleFont.Style);
                    // neighbours in the flat (ch * 5 + chart) * traceCount + trace arrays keep their own values
                    Assert.Equal(SeriesChartType.Line, again.ChartDisplayParams[5, 1, 0].ChartType);
                    Assert.Equal(Color.Green.ToArgb(), again.ChartDisplayParams[5, 2, 1].LineColor.ToArgb());
                    BatchExportManager n = again.BatchExportManager;
                    Assert.Equal(ExportTraceMode.AllInOne, n.ExportTraceMode);
                    Assert.True(n.IsIBISaved);
                    // Export options left unchanged come back with their defaults.
                    Assert.False(n.IsDurationSaved);
                    Assert.Equal("ibi", n.IbiPostfix);
                    Assert.Equal("Duration of a burst", n.DurationPostfix);
                    Assert.Equal(_dir, n.SaveFolderPath);
                    // The saved folder is also shown in the parameter form's text box after
                    // loading.
                    Assert.Equal(_dir, again.ParaForm._batchExportFolderPath.Text);
                }
            }
            finally
            {
                // Removing the files again lets later tests start from default settings.
                File.Delete(ini);
                File.Delete(traceIni);
            }
        }
    }
}
