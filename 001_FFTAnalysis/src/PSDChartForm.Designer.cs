namespace FFTAnalysis {
  partial class PSDChartForm {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ContextMenuStrip _psdContextMenu;
    private System.Windows.Forms.ToolStripMenuItem modifyPSDChartMenu;
    private System.Windows.Forms.ToolStripMenuItem saveAsCSVMenu;
    private System.Windows.Forms.DataVisualization.Charting.Chart _averagedPSDChart;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
      System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
      this._psdContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.modifyPSDChartMenu = new System.Windows.Forms.ToolStripMenuItem();
      this.saveAsCSVMenu = new System.Windows.Forms.ToolStripMenuItem();
      this._averagedPSDChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
      this._psdContextMenu.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._averagedPSDChart)).BeginInit();
      this.SuspendLayout();
      // 
      // _psdContextMenu
      // 
      this._psdContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modifyPSDChartMenu,
            this.saveAsCSVMenu});
      this._psdContextMenu.Name = "_psdContextMenu";
      this._psdContextMenu.Size = new System.Drawing.Size(177, 48);
      // 
      // modifyPSDChartMenu
      // 
      this.modifyPSDChartMenu.Name = "modifyPSDChartMenu";
      this.modifyPSDChartMenu.Size = new System.Drawing.Size(176, 22);
      this.modifyPSDChartMenu.Text = "Modify PSD Chart";
      this.modifyPSDChartMenu.Click += new System.EventHandler(this.modifyPSDChartMenu_Click);
      // 
      // saveAsCSVMenu
      // 
      this.saveAsCSVMenu.Name = "saveAsCSVMenu";
      this.saveAsCSVMenu.Size = new System.Drawing.Size(176, 22);
      this.saveAsCSVMenu.Text = "Save As CSV";
      this.saveAsCSVMenu.Click += new System.EventHandler(this.saveAsCSVMenu_Click);
      // 
      // _averagedPSDChart
      // 
      chartArea1.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
      chartArea1.AxisX.MajorGrid.Enabled = false;
      chartArea1.AxisX.Title = "Frequency (Hz)";
      chartArea1.AxisX.TitleFont = new System.Drawing.Font("Arial Unicode MS", 10F);
      chartArea1.AxisY.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
      chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(224, 224, 224);
      chartArea1.AxisY.Title = "Power Spectrum Density (μV^2/Hz)";
      chartArea1.AxisY.TitleFont = new System.Drawing.Font("Arial Unicode MS", 10F);
      chartArea1.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
      chartArea1.AxisY2.LabelStyle.Enabled = false;
      chartArea1.AxisY2.LineColor = System.Drawing.Color.White;
      chartArea1.AxisY2.MajorGrid.Enabled = false;
      chartArea1.AxisY2.MajorTickMark.Enabled = false;
      chartArea1.Name = "AveragedPSDArea";
      this._averagedPSDChart.ChartAreas.Add(chartArea1);
      this._averagedPSDChart.ContextMenuStrip = this._psdContextMenu;
      this._averagedPSDChart.Dock = System.Windows.Forms.DockStyle.Fill;
      this._averagedPSDChart.Location = new System.Drawing.Point(0, 0);
      this._averagedPSDChart.Name = "_averagedPSDChart";
      series1.ChartArea = "AveragedPSDArea";
      series1.Name = "Series1";
      this._averagedPSDChart.Series.Add(series1);
      this._averagedPSDChart.Size = new System.Drawing.Size(592, 373);
      this._averagedPSDChart.TabIndex = 4;
      this._averagedPSDChart.Text = "Power Spectrum Density";
      // 
      // PSDChartForm
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.ClientSize = new System.Drawing.Size(592, 373);
      this.Controls.Add(this._averagedPSDChart);
      this.Name = "PSDChartForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Power Spectrum Density";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PSDChartForm_FormClosed);
      this._psdContextMenu.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._averagedPSDChart)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
