namespace MultiChBurstAnalysis
{
    partial class RasterAndFiringRateForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.panel1 = new System.Windows.Forms.Panel();
            this._levelMaxLabel = new System.Windows.Forms.Label();
            this._levelMinLabel = new System.Windows.Forms.Label();
            this._lutPictureBox = new System.Windows.Forms.PictureBox();
            this._rasterAndFiringRateChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._chartContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.modifyChartMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.saveChartImageMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.saveChartAsCSVMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.saveBurstAsCSVMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._lutPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rasterAndFiringRateChart)).BeginInit();
            this._chartContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._levelMaxLabel);
            this.panel1.Controls.Add(this._levelMinLabel);
            this.panel1.Controls.Add(this._lutPictureBox);
            this.panel1.Controls.Add(this._rasterAndFiringRateChart);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(852, 673);
            this.panel1.TabIndex = 6;
            // 
            // _levelMaxLabel
            // 
            this._levelMaxLabel.AutoSize = true;
            this._levelMaxLabel.Location = new System.Drawing.Point(804, 234);
            this._levelMaxLabel.Name = "_levelMaxLabel";
            this._levelMaxLabel.Size = new System.Drawing.Size(50, 12);
            this._levelMaxLabel.TabIndex = 3;
            this._levelMaxLabel.Text = "levelMax";
            this._levelMaxLabel.Visible = false;
            // 
            // _levelMinLabel
            // 
            this._levelMinLabel.AutoSize = true;
            this._levelMinLabel.Location = new System.Drawing.Point(804, 406);
            this._levelMinLabel.Name = "_levelMinLabel";
            this._levelMinLabel.Size = new System.Drawing.Size(47, 12);
            this._levelMinLabel.TabIndex = 4;
            this._levelMinLabel.Text = "levelMin";
            this._levelMinLabel.Visible = false;
            // 
            // _lutPictureBox
            // 
            this._lutPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this._lutPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._lutPictureBox.Location = new System.Drawing.Point(782, 238);
            this._lutPictureBox.Name = "_lutPictureBox";
            this._lutPictureBox.Size = new System.Drawing.Size(17, 175);
            this._lutPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._lutPictureBox.TabIndex = 2;
            this._lutPictureBox.TabStop = false;
            this._lutPictureBox.Visible = false;
            // 
            // _rasterAndFiringRateChart
            // 
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.MajorTickMark.Size = 0.8F;
            chartArea1.AxisX.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            chartArea1.AxisY.IntervalOffset = 1D;
            chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.MajorGrid.Interval = 8D;
            chartArea1.AxisY.MajorGrid.IntervalOffset = 0D;
            chartArea1.AxisY.MajorTickMark.Interval = 8D;
            chartArea1.AxisY.MajorTickMark.IntervalOffset = 0D;
            chartArea1.AxisY.MajorTickMark.Size = 0.4F;
            chartArea1.AxisY.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            chartArea1.BackColor = System.Drawing.Color.White;
            chartArea1.InnerPlotPosition.Auto = false;
            chartArea1.InnerPlotPosition.Height = 85F;
            chartArea1.InnerPlotPosition.Width = 78F;
            chartArea1.InnerPlotPosition.X = 12F;
            chartArea1.Name = "rasterPlot";
            chartArea1.Position.Auto = false;
            chartArea1.Position.Height = 67F;
            chartArea1.Position.Width = 100F;
            chartArea1.Position.Y = 33F;
            chartArea2.AxisX.MajorGrid.Enabled = false;
            chartArea2.AxisX.MajorTickMark.Size = 0.8F;
            chartArea2.AxisX.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            chartArea2.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(224, 224, 224);
            chartArea2.AxisY.MajorTickMark.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
            chartArea2.AxisY.MajorTickMark.Size = 0.4F;
            chartArea2.AxisY.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            chartArea2.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea2.BackColor = System.Drawing.Color.White;
            chartArea2.InnerPlotPosition.Auto = false;
            chartArea2.InnerPlotPosition.Height = 85F;
            chartArea2.InnerPlotPosition.Width = 78F;
            chartArea2.InnerPlotPosition.X = 12F;
            chartArea2.InnerPlotPosition.Y = 10F;
            chartArea2.Name = "firingRateChart";
            chartArea2.Position.Auto = false;
            chartArea2.Position.Height = 30F;
            chartArea2.Position.Width = 100F;
            chartArea3.AxisX.LabelStyle.Enabled = false;
            chartArea3.AxisX.LineColor = System.Drawing.Color.Transparent;
            chartArea3.AxisX.MajorGrid.Interval = 2D;
            chartArea3.AxisX.MajorGrid.IntervalOffset = -1D;
            chartArea3.AxisX.MajorTickMark.Enabled = false;
            chartArea3.AxisX.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Horizontal;
            chartArea3.AxisX.Title = "Burst";
            chartArea3.AxisY.LabelStyle.Enabled = false;
            chartArea3.AxisY.LineColor = System.Drawing.Color.Transparent;
            chartArea3.AxisY.MajorGrid.Enabled = false;
            chartArea3.AxisY.MajorTickMark.Enabled = false;
            chartArea3.BackColor = System.Drawing.Color.White;
            chartArea3.InnerPlotPosition.Auto = false;
            chartArea3.InnerPlotPosition.Height = 100F;
            chartArea3.InnerPlotPosition.Width = 78F;
            chartArea3.InnerPlotPosition.X = 12F;
            chartArea3.Name = "eventChart";
            chartArea3.Position.Auto = false;
            chartArea3.Position.Height = 3F;
            chartArea3.Position.Width = 100F;
            chartArea3.Position.Y = 30F;
            this._rasterAndFiringRateChart.ChartAreas.Add(chartArea1);
            this._rasterAndFiringRateChart.ChartAreas.Add(chartArea2);
            this._rasterAndFiringRateChart.ChartAreas.Add(chartArea3);
            this._rasterAndFiringRateChart.ContextMenuStrip = this._chartContextMenu;
            this._rasterAndFiringRateChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rasterAndFiringRateChart.Location = new System.Drawing.Point(0, 0);
            this._rasterAndFiringRateChart.Name = "_rasterAndFiringRateChart";
            this._rasterAndFiringRateChart.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            this._rasterAndFiringRateChart.Size = new System.Drawing.Size(852, 673);
            this._rasterAndFiringRateChart.TabIndex = 1;
            this._rasterAndFiringRateChart.Text = "Raster Plot And Firing Rate";
            this._rasterAndFiringRateChart.SelectionRangeChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this._rasterAndFiringRate_SelectionRangeChanged);
            this._rasterAndFiringRateChart.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this._rasterAndFiringRate_AxisViewChanged);
            // 
            // _chartContextMenu
            // 
            this._chartContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modifyChartMenu,
            this.saveChartImageMenu,
            this.saveChartAsCSVMenu,
            this.saveBurstAsCSVMenu});
            this._chartContextMenu.Name = "_chartContextMenu";
            this._chartContextMenu.Size = new System.Drawing.Size(196, 92);
            // 
            // modifyChartMenu
            // 
            this.modifyChartMenu.Name = "modifyChartMenu";
            this.modifyChartMenu.Size = new System.Drawing.Size(195, 22);
            this.modifyChartMenu.Text = "&Modify Chart...";
            this.modifyChartMenu.Click += new System.EventHandler(this.modifyChartMenu_Click);
            // 
            // saveChartImageMenu
            // 
            this.saveChartImageMenu.Name = "saveChartImageMenu";
            this.saveChartImageMenu.Size = new System.Drawing.Size(195, 22);
            this.saveChartImageMenu.Text = "&Save Chart Image...";
            this.saveChartImageMenu.Click += new System.EventHandler(this.saveChartImageToolStripMenuItem_Click);
            // 
            // saveChartAsCSVMenu
            // 
            this.saveChartAsCSVMenu.Name = "saveChartAsCSVMenu";
            this.saveChartAsCSVMenu.Size = new System.Drawing.Size(195, 22);
            this.saveChartAsCSVMenu.Text = "Save &Chart As CSV...";
            this.saveChartAsCSVMenu.Click += new System.EventHandler(this.saveChartAsCSVMenu_Click);
            // 
            // saveBurstAsCSVMenu
            // 
            this.saveBurstAsCSVMenu.Enabled = false;
            this.saveBurstAsCSVMenu.Name = "saveBurstAsCSVMenu";
            this.saveBurstAsCSVMenu.Size = new System.Drawing.Size(195, 22);
            this.saveBurstAsCSVMenu.Text = "Save &Burst As CSV...";
            this.saveBurstAsCSVMenu.Click += new System.EventHandler(this.saveBurstAsCSVMenu_Click);
            // 
            // _saveFileDialog
            // 
            this._saveFileDialog.Filter = "Enhanced Meta File (*.emf)|*.emf|Bitmap File (*.bmp)|*.bmp|PNG File (*.png)|*.png";
            this._saveFileDialog.Title = "Save Graphics";
            // 
            // RasterAndFiringRateForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(852, 673);
            this.Controls.Add(this.panel1);
            this.Name = "RasterAndFiringRateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Raster Plot and Spike Detection Rate";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RasterAndFiringRateForm_FormClosed);
            this.SizeChanged += new System.EventHandler(this.RasterAndFiringRateForm_SizeChanged);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._lutPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rasterAndFiringRateChart)).EndInit();
            this._chartContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Raster plot and firing rate chart
        /// </summary>
        public System.Windows.Forms.DataVisualization.Charting.Chart _rasterAndFiringRateChart;
        private System.Windows.Forms.ToolStripMenuItem saveChartImageMenu;

        /// <summary>
        /// LUT min level label
        /// </summary>
        public System.Windows.Forms.Label _levelMinLabel;

        /// <summary>
        /// LUT max level label
        /// </summary>
        public System.Windows.Forms.Label _levelMaxLabel;

        /// <summary>
        /// LUT Picture Box
        /// </summary>
        public System.Windows.Forms.PictureBox _lutPictureBox;

        // To save graphics dialog
        private System.Windows.Forms.SaveFileDialog _saveFileDialog;
        private System.Windows.Forms.ToolStripMenuItem modifyChartMenu;
        private System.Windows.Forms.ToolStripMenuItem saveChartAsCSVMenu;

        /// <summary>
        /// Save burst as CSV menu item
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem saveBurstAsCSVMenu;

        /// <summary>
        /// The chart context menu strip
        /// </summary>
        public System.Windows.Forms.ContextMenuStrip _chartContextMenu;
    }
}
