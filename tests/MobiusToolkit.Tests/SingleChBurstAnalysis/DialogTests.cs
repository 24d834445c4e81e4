/*
 * Tests the chart settings dialogs without showing them. Each test builds a ChartDisplayParam
 * array for 64 channels, 5 charts and 2 trace slots, then opens GraphPropertiesDialog for one
 * entry or AllGraphPropertiesDialog for every channel. It sets the private controls of their
 * ChartSettingsPanel by reflection and calls the private OK handler. The assertions check which
 * array entries OK replaces or changes, what CheckParam reports for bad input, and that a redrawn
 * ChartForm shows the new settings. The preferences tests also check the batch export settings
 * stored in a MainForm's BatchExportManager.
 */
namespace MobiusToolkit.Tests
{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using Burst_Analysis;
    using Burst_Analysis.data;
    using Xunit;

    // 004's chart settings dialogs, driven through their controls and OK handler (never shown):
    // a burst chart's "Setting..." (GraphPropertiesDialog) and Edit > Preferences (AllGraphPropertiesDialog).
    [Collection("SingleChBurstAnalysis")]
    public class DialogTests
    {
        /// <summary>
        /// Indices run [channel, chart, trace]; each entry gets the defaults ChartDisplayParam
        /// builds for its chart and trace.
        /// </summary>
        static ChartDisplayParam[,,] NewParams()
        {
            var param = new ChartDisplayParam[64, 5, 2];
            for (int ch = 0; ch < 64; ch++)
                for (int chart = 0; chart < 5; chart++)
                    for (int trace = 0; trace < 2; trace++)
                        param[ch, chart, trace] = new ChartDisplayParam(chart, trace);
            return param;
        }

        static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name; a wrong name makes GetField return null, and
            // the GetValue call then throws a NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static object Call(object o, string name, params object[] args)
        {
            // DeclaredOnly limits the lookup to methods declared by the object's own class, so
            // inherited methods are not found.
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Invoke(o, args);
        }

        static void ClickOk(Form dialog)
        {
            // Calls the OK button's Click handler with the dialog as sender, in place of a click
            // on a dialog that is not shown.
            Call(dialog, "_okButton_Click", dialog, EventArgs.Empty);
        }

        [Fact]
        public void SettingOkWritesTheChartSettingsAndTheChartIsRedrawnWithThem()
        {
            var param = NewParams();
            var trace = new TraceData { TraceStartTime = 0, TraceEndTime = 10000 };
            double[] x = { 1000, 3000, 8000 }, y = { 300, 100, 600 };
            using (var form = new ChartForm(false, null, 1, 1))
            {
                // The chart is drawn once first, so the dialog is given a chart that already holds
                // a series.
                form.Drawchart(0, 1, x, y, param, trace, 0);
                // The last three arguments choose the entry edited: channel 0, chart 1, trace slot
                // 0.
                var dialog = new GraphPropertiesDialog(form._chart, param, 0, 1, 0);
                var panel = Field<ChartSettingsPanel>(dialog, "_settingsPanel");
                Field<RadioButton>(panel, "_columnRadioButton").Checked = true;
                Field<ComboBox>(panel, "_columnColorBox").Text = "Red";
                Field<CheckBox>(panel, "_yAutoCheckBox").Checked = false;
                Field<TextBox>(panel, "_yMinBox").Text = "0";
                Field<TextBox>(panel, "_yMaxBox").Text = "1000";
                Call(panel, "SetFont", 4, new Font("Arial", 12, FontStyle.Bold));   // the Y label "Font..." button with the font dialog's choice
                ClickOk(dialog);

                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                ChartDisplayParam p = param[0, 1, 0];
                Assert.Equal(SeriesChartType.Column, p.ChartType);
                Assert.Equal(Color.Red.ToArgb(), p.ColomnColor.ToArgb());
                Assert.Equal(0, p.YMin);
                Assert.Equal(1000, p.YMax);
                // NaN in XMin and XMax marks an automatic axis; the X Auto box was left as it was.
                Assert.True(double.IsNaN(p.XMin) && double.IsNaN(p.XMax));   // X stays automatic
                Assert.Equal(12, p.YLabelFont.Size);
                // Trace slot 1 of the same channel and chart keeps its Line default.
                Assert.Equal(SeriesChartType.Line, param[0, 1, 1].ChartType);   // only that channel and trace

                // The new settings reach the chart only when it is drawn again from param.
                form.Drawchart(0, 1, x, y, param, trace, 0);   // what UpdateCharts does after OK
                Series series = form._chart.Series[0];
                Assert.Equal(SeriesChartType.Column, series.ChartType);
                Assert.Equal(Color.Red.ToArgb(), series.Color.ToArgb());
                Assert.Equal(1000, form._chart.ChartAreas[0].AxisY.Maximum);
                Assert.Equal(12, form._chart.ChartAreas[0].AxisY.LabelStyle.Font.Size);
            }
        }

        [Fact]
        public void SettingCancelLeavesTheSettingsAsTheyWere()
        {
            var param = NewParams();
            // The reference is kept to show that Cancel neither replaces this entry nor changes
            // it.
            ChartDisplayParam before = param[3, 0, 1];
            using (var form = new ChartForm(false, null, 0, 2))
            {
                var dialog = new GraphPropertiesDialog(form._chart, param, 3, 0, 1);
                var panel = Field<ChartSettingsPanel>(dialog, "_settingsPanel");
                Field<RadioButton>(panel, "_columnRadioButton").Checked = true;
                Field<ComboBox>(panel, "_lineColorBox").Text = "Blue";
                Field<TextBox>(panel, "_yTitleBox").Text = "changed";
                Call(panel, "SetFont", 0, new Font("Arial", 14));
                // Cancel only closes the dialog with DialogResult.Cancel
            }
            // Control edits do not reach param without OK: the defaults Line, Green, the Y title
            // and the 9-point X title font are all still there.
            Assert.Same(before, param[3, 0, 1]);
            Assert.Equal(SeriesChartType.Line, before.ChartType);
            Assert.Equal(Color.Green.ToArgb(), before.LineColor.ToArgb());
            Assert.Equal("Num. of spikes", before.YTitle);
            Assert.Equal(9, before.XTitleFont.Size);
        }

        [Fact]
        public void SettingChecksAxisRangesWidthsAndColors()
        {
            // A null chart is enough for checking input; the chart 4 entry starts valid, so
            // CheckParam returns null.
            var dialog = new GraphPropertiesDialog(null, NewParams(), 0, 4, 0);
            var panel = Field<ChartSettingsPanel>(dialog, "_settingsPanel");
            Assert.Null(panel.CheckParam());

            Field<CheckBox>(panel, "_yAutoCheckBox").Checked = false;
            Field<TextBox>(panel, "_yMinBox").Text = "10";
            Field<TextBox>(panel, "_yMaxBox").Text = "5";
            // A min of 10 above a max of 5 is a range error; a blank max is reported as blank or
            // invalid instead.
            Assert.Equal("[Max] of the axis range should be bigger than [Min].", panel.CheckParam());
            Field<TextBox>(panel, "_yMaxBox").Text = "";
            Assert.Equal("Some of axis range settings are blank or invalid.", panel.CheckParam());
            Field<CheckBox>(panel, "_yAutoCheckBox").Checked = true;   // Auto ignores the boxes
            Assert.Null(panel.CheckParam());

            // Line width must be positive, so 0 is refused.
            Field<ComboBox>(panel, "_lineWidthBox").Text = "0";
            Assert.Equal("[Line Width] should be positive value.", panel.CheckParam());
            Field<ComboBox>(panel, "_lineWidthBox").Text = "2";
            Field<ComboBox>(panel, "_bgColorBox").Text = "nonsense";
            Assert.Equal("[Background Color] is not a color.", panel.CheckParam());
            // A hex colour string is accepted where an unknown name is not.
            Field<ComboBox>(panel, "_bgColorBox").Text = "#FFEEDD";
            Assert.Null(panel.CheckParam());
        }

        [Fact]
        public void TimeAxisRangeIsEnteredAsTheChartLabelsShowIt()
        {
            // charts 0-2 plot burst times as TimeDateLabelMaker OADates; the range is typed as "0d:HH:mm:ss:fff"
            var param = NewParams();
            var maker = new TimeDateLabelMaker();
            // 2000 and 62000 ms are shown as 0d:00:00:02:000 and 0d:00:01:02:000: days, then
            // hours, minutes, seconds and milliseconds.
            param[0, 2, 0].XMin = maker.ChangeMsToOADate(2000);
            param[0, 2, 0].XMax = maker.ChangeMsToOADate(62000);
            var dialog = new GraphPropertiesDialog(null, param, 0, 2, 0);
            var panel = Field<ChartSettingsPanel>(dialog, "_settingsPanel");
            // A range already stored in param turns Auto off when the dialog opens.
            Assert.False(Field<CheckBox>(panel, "_xAutoCheckBox").Checked);
            Assert.Equal("0d:00:00:02:000", Field<TextBox>(panel, "_xMinBox").Text);
            Assert.Equal("0d:00:01:02:000", Field<TextBox>(panel, "_xMaxBox").Text);
            Field<TextBox>(panel, "_xMaxBox").Text = "0d:00:00:05:500";
            // OK parses the edited max back to an OADate; the unchanged min comes back as 2000 ms.
            ClickOk(dialog);
            Assert.Equal(maker.ChangeMsToOADate(5500), param[0, 2, 0].XMax, 9);
            Assert.Equal(maker.ChangeMsToOADate(2000), param[0, 2, 0].XMin, 9);

            // A plain number is not accepted in a time box.
            Field<TextBox>(panel, "_xMaxBox").Text = "5500";   // not a time
            Assert.Equal("Some of axis range settings are blank or invalid.", panel.CheckParam());
        }

        [Fact]
        public void PreferencesOkAppliesAChartSettingToEveryChannelAndTraceAndTheBatchExportSettings()
        {
            var param = NewParams();
            ChartDisplayParam untouched = param[7, 0, 1];
            using (var form = new MainForm())
            {
                // A third argument of 0 opens the chart settings tab; 1 opens the batch export
                // tab, as the last test shows.
                var dialog = new AllGraphPropertiesDialog(param, form, 0);
                Field<ComboBox>(dialog, "_chartComboBox").SelectedIndex = 2;   // Inter-burst interval
                var panel = Field<ChartSettingsPanel>(dialog, "_settingsPanel");
                Field<ComboBox>(panel, "_lineColorBox").Text = "Blue";
                Field<ComboBox>(panel, "_lineWidthBox").Text = "3";
                Field<RadioButton>(dialog, "_allInOneButton").Checked = true;
                Field<RadioButton>(dialog, "_pngButton").Checked = true;
                // The checkbox and postfix arrays are indexed alike, so each item's postfix sits
                // at its checkbox's index.
                var items = Field<CheckBox[]>(dialog, "_exportCheckBoxes");
                var postfix = Field<TextBox[]>(dialog, "_postfixBoxes");
                items[3].Checked = true;   // Inter-burst interval image
                postfix[3].Text = "IBI image";
                items[9].Checked = true;   // Information CSV
                postfix[9].Text = "Info";
                ClickOk(dialog);

                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // OK copies the edited chart's settings into every channel and both trace slots of
                // chart 2.
                for (int ch = 0; ch < 64; ch++)
                {
                    for (int trace = 0; trace < 2; trace++)
                    {
                        Assert.Equal(Color.Blue.ToArgb(), param[ch, 2, trace].LineColor.ToArgb());
                        Assert.Equal(3, param[ch, 2, trace].LineWidth);
                    }
                }
                Assert.Same(untouched, param[7, 0, 1]);   // a chart not edited keeps each channel's own settings
                BatchExportManager manager = form.BatchExportManager;
                Assert.Equal(ExportTraceMode.AllInOne, manager.ExportTraceMode);
                Assert.Equal("png", manager.ImageFormat);
                Assert.True(manager.IsIBIImageSaved);
                Assert.Equal("IBI image", manager.IbiImagePostfix);
                Assert.True(manager.IsInformationSaved);
                Assert.Equal("Info", manager.InformationPostfix);
            }
        }

        [Fact]
        public void PreferencesKeepsEachChartsEditsWhenSwitchingCharts()
        {
            var param = NewParams();
            ChartDisplayParam untouched = param[0, 1, 0];
            using (var form = new MainForm())
            {
                var dialog = new AllGraphPropertiesDialog(param, form, 0);
                var charts = Field<ComboBox>(dialog, "_chartComboBox");
                var panel = Field<ChartSettingsPanel>(dialog, "_settingsPanel");
                Field<ComboBox>(panel, "_lineColorBox").Text = "Red";   // Number of spikes in a burst
                // Switching charts keeps the pending Red edit and loads the new chart's own
                // settings. Combo index 3 is chart 4 in param, as the Blue column colour at
                // param[63, 4, 1] shows, so the combo order is not the param order.
                charts.SelectedIndex = 3;   // Number of bursts in a trace
                Assert.Equal("Green", Field<ComboBox>(panel, "_lineColorBox").Text);
                Field<ComboBox>(panel, "_columnColorBox").Text = "Blue";
                charts.SelectedIndex = 0;
                Assert.Equal("Red", Field<ComboBox>(panel, "_lineColorBox").Text);
                ClickOk(dialog);

                // OK writes every chart edited while the dialog was open, not only the one shown
                // last.
                Assert.Equal(Color.Red.ToArgb(), param[63, 0, 1].LineColor.ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), param[63, 4, 1].ColomnColor.ToArgb());
                // Chart 1 was never selected, so its entries are not replaced.
                Assert.Same(untouched, param[0, 1, 0]);
            }
        }

        [Fact]
        public void PreferencesForBatchExportOpensOnItsTabWithTheCurrentSettingsAndChecksPostfixes()
        {
            using (var form = new MainForm())
            {
                form.BatchExportManager.ExportTraceMode = ExportTraceMode.AllInEach;
                form.BatchExportManager.IsDurationSaved = true;
                form.BatchExportManager.DurationPostfix = "dur";
                var dialog = new AllGraphPropertiesDialog(NewParams(), form, 1);   // ParameterForm's SetPreferences(1)
                // The dialog opens on the batch export tab and shows the manager's mode, the
                // duration CSV item at index 8 and its postfix.
                Assert.Equal(1, dialog.SelectedTabIndex);
                Assert.True(Field<RadioButton>(dialog, "_allInEachButton").Checked);
                var items = Field<CheckBox[]>(dialog, "_exportCheckBoxes");
                var postfix = Field<TextBox[]>(dialog, "_postfixBoxes");
                Assert.True(items[8].Checked);
                Assert.Equal("dur", postfix[8].Text);

                // CheckBatchExportParams returns null while every checked item has a postfix, and
                // an error message once the checked duration item's postfix is blank.
                Assert.Null(Call(dialog, "CheckBatchExportParams"));
                postfix[8].Text = "";
                Assert.Equal("The selected batch export items must have a postfix text for the file name.", Call(dialog, "CheckBatchExportParams"));
            }
        }
    }
}
