using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Burst_Analysis.data;

namespace Burst_Analysis
{
    /// <summary>
    /// Spike events form
    /// </summary>
    public class SpikeEventForm : Form
    {
        /// <summary>
        /// Milliseconds in a day (the unit of an OADate)
        /// </summary>
        private const double MS_PER_DAY = 86400000.0;

        /// <summary>
        /// Main form
        /// </summary>
        private MainForm _mainForm;

        private ChartMaker _chartMaker;

        private IContainer components;
        public Chart _spikeEventChart;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="frameForm">Main form</param>
        public SpikeEventForm(MainForm frameForm)
        {
            InitializeComponent();
            // This is set after InitializeComponent, so it replaces the designer font; with
            // AutoScaleMode.None the form size does not follow it.
            this.Font = new Font("Arial", 8);
            _mainForm = frameForm;
            _chartMaker = new ChartMaker(SeriesChartType.Line);
        }

        /// <summary>
        /// Clears the chart
        /// </summary>
        public void ClearChart()
        {
            _chartMaker.ClearChart(_spikeEventChart);
        }

        /// <summary>
        /// Draws the spikes of a channel in a trace, the spikes within bursts in red and the burst starts
        /// </summary>
        /// <param name="ch">Channel (0 origin)</param>
        /// <param name="param">Chart parameters</param>
        /// <param name="traceNo">Trace number (1 origin)</param>
        public void UpdateChart(int ch, ChartDisplayParam param, int traceNo)
        {
            //DrawSpikeEventChart returns early on a channel without spikes
            ClearChart();

            // traceNo is 1-origin and TraceDataList is 0-origin, so a traceNo of 0 or past the
            // list count throws.
            ChannelData channelData = _mainForm.TraceDataList[traceNo - 1].ChannelData[ch];
            // All spikes are drawn in black; the in-burst spikes and the burst starts come from
            // the channel's last GetBurst result.
            _chartMaker.DrawSpikeEventChart(_spikeEventChart, Color.Black, channelData.SpikeData.Spikes,
                channelData.BurstData.ChartData.ChartOfSpikeEvent_X, param, channelData.BurstData.BurstStartTime.ToArray());
        }

        /// <summary>
        /// Scrolls a zoomed chart to the given time, keeping the width of the view
        /// </summary>
        /// <param name="scrollStep">Scroll step (ms)</param>
        /// <param name="time">Time as made by TimeDateLabelMaker.ChangeMsToOADate (a fraction of a day)</param>
        public void UpdateTrace(int scrollStep, double time)
        {
            //Not zoomed: the whole trace is in view
            if (double.IsNaN(_chartMaker.GetScrollPosition(_spikeEventChart)))
            {
                return;
            }

            //The spikes are plotted as absolute OADates (the day of 0 ms plus the time)
            double position = new TimeDateLabelMaker().GetDateTime(0).ToOADate() + time;
            // ScaleView.Size is in days, like the OADate axis values; for example, a view of
            // 0.0001 days is 8640 ms.
            double scrollWidth = _spikeEventChart.ChartAreas[0].AxisX.ScaleView.Size * MS_PER_DAY;
            _chartMaker.SetScroll(_spikeEventChart, scrollStep, scrollWidth, position);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ChartArea chartArea1 = new ChartArea();
            this._spikeEventChart = new Chart();
            ((ISupportInitialize)(this._spikeEventChart)).BeginInit();
            this.SuspendLayout();
            // 
            // _spikeEventChart
            // 
            this._spikeEventChart.BackColor = Color.WhiteSmoke;
            chartArea1.AxisX.IsMarginVisible = false;
            chartArea1.AxisX.MajorGrid.LineColor = Color.Gray;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.LabelStyle.Enabled = false;
            chartArea1.AxisY.Minimum = -1.5;
            chartArea1.AxisY.Maximum = 1.5;
            chartArea1.BackColor = Color.White;
            chartArea1.Name = "ChartArea1";
            this._spikeEventChart.ChartAreas.Add(chartArea1);
            this._spikeEventChart.Dock = DockStyle.Fill;
            this._spikeEventChart.Location = new Point(0, 0);
            this._spikeEventChart.Name = "_spikeEventChart";
            this._spikeEventChart.Size = new Size(484, 162);
            this._spikeEventChart.TabIndex = 0;
            this._spikeEventChart.Text = "chart1";
            // 
            // SpikeEventForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(484, 162);
            this.ControlBox = false;
            this.Controls.Add(this._spikeEventChart);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpikeEventForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Spike events";
            ((ISupportInitialize)(this._spikeEventChart)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
