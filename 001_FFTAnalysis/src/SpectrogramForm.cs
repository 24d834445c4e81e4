using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace FFTAnalysis
{
    /// <summary>
    /// MDI child window that shows the spectrogram chart beside a LUT bar, its min/max level labels
    /// and a label image. The chart, bar, labels and save dialog are exposed through properties so
    /// ChartMaker can draw into them and export them.
    /// </summary>
    public class SpectrogramForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip _spectrogramContextMenu;
        private System.Windows.Forms.ToolStripMenuItem modifySpectrogramMenu;
        private System.Windows.Forms.ToolStripMenuItem saveImageMenu;
        private System.Windows.Forms.DataVisualization.Charting.Chart _spectrogramChart;
        private System.Windows.Forms.Label _maxLevelLabel;
        private System.Windows.Forms.Label _minLevelLabel;
        private System.Windows.Forms.SaveFileDialog _saveFileDialog;
        private System.Windows.Forms.PictureBox _lutLabelPictureBox;
        private System.Windows.Forms.PictureBox _lutPictureBox;

        /// <summary>
        /// These getters hand out the designer-created controls themselves. Callers change the live
        /// controls on this form.
        /// </summary>
        public System.Windows.Forms.DataVisualization.Charting.Chart SpectrogramChart { get { return _spectrogramChart; } }

        public System.Windows.Forms.PictureBox LUTBarPictureBox { get { return _lutPictureBox; } }

        public System.Windows.Forms.Label MinLevelLabel { get { return _minLevelLabel; } }

        public System.Windows.Forms.Label MaxLevelLabel { get { return _maxLevelLabel; } }

        public System.Windows.Forms.PictureBox LUTLabelPictureBox { get { return _lutLabelPictureBox; } set { _lutLabelPictureBox = value; } }

        public System.Windows.Forms.SaveFileDialog SaveFileDialog { get { return _saveFileDialog; } }

        public SpectrogramForm()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// クリーンアップ処理
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint1 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(10D, 1000D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint2 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(0D, 0D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint3 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(5D, 10000D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint4 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(10D, 5000D);
            System.Windows.Forms.DataVisualization.Charting.DataPoint dataPoint5 = new System.Windows.Forms.DataVisualization.Charting.DataPoint(3D, 2000D);
            this._spectrogramContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.modifySpectrogramMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.saveImageMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._spectrogramChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this._lutPictureBox = new System.Windows.Forms.PictureBox();
            this._maxLevelLabel = new System.Windows.Forms.Label();
            this._minLevelLabel = new System.Windows.Forms.Label();
            this._saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this._lutLabelPictureBox = new System.Windows.Forms.PictureBox();
            this._spectrogramContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._spectrogramChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._lutPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._lutLabelPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _spectrogramContextMenu
            // 
            this._spectrogramContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modifySpectrogramMenu,
            this.saveImageMenu});
            this._spectrogramContextMenu.Name = "_spectrogramContextMenu";
            this._spectrogramContextMenu.Size = new System.Drawing.Size(173, 48);
            // 
            // modifySpectrogramMenu
            // 
            this.modifySpectrogramMenu.Name = "modifySpectrogramMenu";
            this.modifySpectrogramMenu.Size = new System.Drawing.Size(172, 22);
            this.modifySpectrogramMenu.Text = "Modify Spectrogram";
            this.modifySpectrogramMenu.Click += new System.EventHandler(this.modifySpectrogramMenu_Click);
            // 
            // saveImageMenu
            // 
            this.saveImageMenu.Name = "saveImageMenu";
            this.saveImageMenu.Size = new System.Drawing.Size(172, 22);
            this.saveImageMenu.Text = "Save Image";
            this.saveImageMenu.Click += new System.EventHandler(this.saveImageMenu_Click);
            // 
            // _spectrogramChart
            // 
            this._spectrogramChart.BackColor = System.Drawing.Color.Empty;
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisX.ScaleView.Zoomable = false;
            chartArea1.AxisX.ScrollBar.BackColor = System.Drawing.SystemColors.ScrollBar;
            chartArea1.AxisX.ScrollBar.ButtonColor = System.Drawing.SystemColors.ButtonFace;
            chartArea1.AxisX.ScrollBar.IsPositionedInside = false;
            chartArea1.AxisX.Title = "Time";
            chartArea1.AxisY.IsStartedFromZero = false;
            chartArea1.AxisY.LabelStyle.Format = "0.##";
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.AxisY.MinorTickMark.Enabled = true;
            chartArea1.AxisY.MinorTickMark.IntervalOffset = double.NaN;
            chartArea1.AxisY.ScaleView.Zoomable = false;
            chartArea1.AxisY.ScrollBar.BackColor = System.Drawing.SystemColors.ScrollBar;
            chartArea1.AxisY.ScrollBar.ButtonColor = System.Drawing.SystemColors.ButtonFace;
            chartArea1.AxisY.ScrollBar.IsPositionedInside = false;
            chartArea1.AxisY.Title = "Frequency (Hz)";
            chartArea1.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
            chartArea1.AxisY2.MajorGrid.Enabled = false;
            chartArea1.AxisY2.ScaleView.Zoomable = false;
            chartArea1.AxisY2.ScrollBar.IsPositionedInside = false;
            chartArea1.BackImageWrapMode = System.Windows.Forms.DataVisualization.Charting.ChartImageWrapMode.Scaled;
            chartArea1.CursorX.IsUserEnabled = true;
            chartArea1.CursorX.IsUserSelectionEnabled = true;
            chartArea1.CursorX.LineColor = System.Drawing.Color.Gray;
            chartArea1.CursorX.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.NotSet;
            chartArea1.CursorX.SelectionColor = System.Drawing.Color.Gray;
            chartArea1.CursorY.IsUserEnabled = true;
            chartArea1.CursorY.IsUserSelectionEnabled = true;
            chartArea1.CursorY.LineColor = System.Drawing.Color.Gray;
            chartArea1.CursorY.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.NotSet;
            chartArea1.CursorY.SelectionColor = System.Drawing.Color.Gray;
            chartArea1.InnerPlotPosition.Auto = false;
            chartArea1.InnerPlotPosition.Height = 80F;
            chartArea1.InnerPlotPosition.Width = 80F;
            chartArea1.InnerPlotPosition.X = 10F;
            chartArea1.InnerPlotPosition.Y = 5F;
            chartArea1.Name = "SpectrogramChart";
            this._spectrogramChart.ChartAreas.Add(chartArea1);
            this._spectrogramChart.ContextMenuStrip = this._spectrogramContextMenu;
            this._spectrogramChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this._spectrogramChart.Location = new System.Drawing.Point(0, 0);
            this._spectrogramChart.Name = "_spectrogramChart";
            series1.ChartArea = "SpectrogramChart";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
            series1.Name = "Series1";
            series1.Points.Add(dataPoint1);
            series1.Points.Add(dataPoint2);
            series1.Points.Add(dataPoint3);
            series1.Points.Add(dataPoint4);
            series1.Points.Add(dataPoint5);
            this._spectrogramChart.Series.Add(series1);
            this._spectrogramChart.Size = new System.Drawing.Size(592, 373);
            this._spectrogramChart.TabIndex = 1;
            this._spectrogramChart.Text = "Spectrogram";
            this._spectrogramChart.SelectionRangeChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this._spectrogramChart_SelectionRangeChanged);
            this._spectrogramChart.AxisViewChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ViewEventArgs>(this._spectrogramChart_AxisViewChanged);
            // 
            // _lutPictureBox
            // 
            this._lutPictureBox.BackColor = System.Drawing.SystemColors.Control;
            this._lutPictureBox.Location = new System.Drawing.Point(536, 40);
            this._lutPictureBox.Name = "_lutPictureBox";
            this._lutPictureBox.Size = new System.Drawing.Size(20, 200);
            this._lutPictureBox.TabIndex = 2;
            this._lutPictureBox.TabStop = false;
            // 
            // _maxLevelLabel
            // 
            this._maxLevelLabel.AutoSize = true;
            this._maxLevelLabel.BackColor = System.Drawing.Color.White;
            this._maxLevelLabel.Location = new System.Drawing.Point(563, 36);
            this._maxLevelLabel.Name = "_maxLevelLabel";
            this._maxLevelLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._maxLevelLabel.Size = new System.Drawing.Size(23, 12);
            this._maxLevelLabel.TabIndex = 3;
            this._maxLevelLabel.Text = "255";
            // 
            // _minLevelLabel
            // 
            this._minLevelLabel.AutoSize = true;
            this._minLevelLabel.BackColor = System.Drawing.Color.White;
            this._minLevelLabel.Location = new System.Drawing.Point(563, 233);
            this._minLevelLabel.Name = "_minLevelLabel";
            this._minLevelLabel.Size = new System.Drawing.Size(11, 12);
            this._minLevelLabel.TabIndex = 4;
            this._minLevelLabel.Text = "0";
            // 
            // _saveFileDialog
            // 
            this._saveFileDialog.Filter = "Enhanced Meta File (*.emf)|*.emf|Bitmap File (*.bmp)|*.bmp|PNG File (*.png)|*.png";
            this._saveFileDialog.Title = "Save Image";
            // 
            // _lutLabelPictureBox
            // 
            this._lutLabelPictureBox.BackColor = System.Drawing.Color.White;
            this._lutLabelPictureBox.Location = new System.Drawing.Point(564, 61);
            this._lutLabelPictureBox.Name = "_lutLabelPictureBox";
            this._lutLabelPictureBox.Size = new System.Drawing.Size(50, 150);
            this._lutLabelPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this._lutLabelPictureBox.TabIndex = 7;
            this._lutLabelPictureBox.TabStop = false;
            // 
            // SpectrogramForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(592, 373);
            this.Controls.Add(this._lutLabelPictureBox);
            this.Controls.Add(this._lutPictureBox);
            this.Controls.Add(this._minLevelLabel);
            this.Controls.Add(this._maxLevelLabel);
            this.Controls.Add(this._spectrogramChart);
            this.Name = "SpectrogramForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Spectrogram";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SpectrogramForm_FormClosed);
            this.SizeChanged += new System.EventHandler(this.SpectrogramForm_SizeChanged);
            this._spectrogramContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._spectrogramChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._lutPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._lutLabelPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// A drag on either axis becomes a fixed display range for that axis only, and the
        /// spectrogram is then redrawn. The other axis keeps its stored range.
        /// </summary>
        private void _spectrogramChart_SelectionRangeChanged(object sender, CursorEventArgs e)
        {
            // Equal start and end means a click, not a drag, so nothing is changed.
            if (e.NewSelectionStart != e.NewSelectionEnd) // 新規選択?
            {
                ChartArea chartArea = _spectrogramChart.ChartAreas[0];
                if (e.Axis == chartArea.AxisX)
                {
                    double xMin, xMax;
                    // A selection can be dragged in either direction, so start and end are ordered
                    // to keep XMin <= XMax.
                    if (e.NewSelectionEnd >= e.NewSelectionStart)
                    {
                        xMin = e.NewSelectionStart;
                        xMax = e.NewSelectionEnd;
                    }
                    else
                    {
                        xMin = e.NewSelectionEnd;
                        xMax = e.NewSelectionStart;
                    }

                    SpectrogramDisplayParams sp = DataManager.Instance.SpectrogramDisplayParams;
                    // Autoscale is turned off first; otherwise the redraw could replace the chosen
                    // range.
                    sp.XAutoScale = false;
                    sp.XMin = xMin;
                    sp.XMax = xMax;

                    ChartMaker chartMaker = new ChartMaker();
                    chartMaker.ModifySpectrogram(_spectrogramChart, false);

                    // Setting the selection to NaN removes the grey selection band after the new
                    // range has been applied.
                    chartArea.CursorX.SelectionStart = double.NaN;
                    chartArea.CursorX.SelectionEnd = double.NaN;
                }
                else if (e.Axis == chartArea.AxisY)
                {
                    double yMin, yMax;
                    // Same ordering as for X, so that YMin <= YMax.
                    if (e.NewSelectionEnd >= e.NewSelectionStart)
                    {
                        yMin = e.NewSelectionStart;
                        yMax = e.NewSelectionEnd;
                    }
                    else
                    {
                        yMin = e.NewSelectionEnd;
                        yMax = e.NewSelectionStart;
                    }

                    SpectrogramDisplayParams sp = DataManager.Instance.SpectrogramDisplayParams;
                    sp.YAutoScale = false;
                    sp.YMin = yMin;
                    sp.YMax = yMax;

                    ChartMaker chartMaker = new ChartMaker();
                    chartMaker.ModifySpectrogram(_spectrogramChart, false);

                    chartArea.CursorY.SelectionStart = double.NaN;
                    chartArea.CursorY.SelectionEnd = double.NaN;
                }
            }
        }
        
        /// <summary>
        /// Copies the current view limits of both axes back into the shared display params, so the
        /// stored ranges follow the chart. Unlike the selection handler, it leaves the autoscale
        /// flags unchanged.
        /// </summary>
        private void _spectrogramChart_AxisViewChanged(object sender, ViewEventArgs e)
        {
            ChartArea chartArea = _spectrogramChart.ChartAreas[0];
            
            SpectrogramDisplayParams dispParams = DataManager.Instance.SpectrogramDisplayParams;
            dispParams.XMin = chartArea.AxisX.ScaleView.ViewMinimum;
            dispParams.XMax = chartArea.AxisX.ScaleView.ViewMaximum;
            dispParams.YMin = chartArea.AxisY.ScaleView.ViewMinimum;
            dispParams.YMax = chartArea.AxisY.ScaleView.ViewMaximum;

            ChartMaker chartMaker = new ChartMaker();
            chartMaker.ModifySpectrogram(_spectrogramChart, true);
        }

        private void SpectrogramForm_SizeChanged(object sender, System.EventArgs e)
        {
            SetLUTBarPositions();
        }

        private void SpectrogramForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The cast requires this form to be an MDI child of MainForm. Clearing the reference
            // stops MainForm from using the closed form.
            MainForm mainFrame = (MainForm)MdiParent;

            mainFrame.SpectrogramForm = null;
        }

        /// <summary>
        /// LUTバー全体のフォーム上での位置を設定
        /// </summary>
        public void SetLUTBarPositions()
        {
            // Places the LUT bar, the level labels and the label image relative to the chart's
            // current size. All four axis limits must be numbers; otherwise the controls stay
            // where they are.
            ChartArea chartArea = _spectrogramChart.ChartAreas[0];

            if (double.IsNaN(chartArea.AxisX.Minimum) || double.IsNaN(chartArea.AxisY.Maximum) ||
                double.IsNaN(chartArea.AxisX.Maximum) || double.IsNaN(chartArea.AxisY.Minimum)) // 不正な数値の時、処理しない
            {
                return;
            }

            int lutBarX;
            int lutBarY;
            int lutBarWidth;
            int lutBarHeight;

            // For the designer size 592x373 at (0,0): x = 541, y = 55, width = 11 (before
            // clamping), height = 186. Height is not clamped.
            lutBarX = (int)(_spectrogramChart.Location.X + _spectrogramChart.Size.Width * 0.915);
            lutBarY = (int)(_spectrogramChart.Location.Y + _spectrogramChart.Size.Height * 0.15);
            lutBarWidth = (int)(_spectrogramChart.Size.Width * 0.02);
            lutBarHeight = (int)(_spectrogramChart.Size.Height * 0.5);

            // LUTバー幅は10～50ドットに制限する
            if (lutBarWidth < ConstProvider.MIN_LUT_BAR_WIDTH)
            {
                lutBarWidth = ConstProvider.MIN_LUT_BAR_WIDTH;
            }
            if (lutBarWidth > ConstProvider.MAX_LUT_BAR_WIDTH)
            {
                lutBarWidth = ConstProvider.MAX_LUT_BAR_WIDTH;
            }

            // LUTバーの位置設定
            _lutPictureBox.Location = new Point(lutBarX, lutBarY);
            _lutPictureBox.Size = new Size(lutBarWidth, lutBarHeight);

            // LUTバーの数値ラベルの位置設定
            _minLevelLabel.Location = new Point(lutBarX + lutBarWidth + 3, lutBarY + lutBarHeight - (int)(_minLevelLabel.Size.Height * 0.5));
            // Each level label sits 3 px right of the bar and is centred vertically on the bar's
            // bottom or top edge. The label image sits 15 px right of the bar, centred on its
            // middle. These use the current control heights, so a label or image that changes size
            // needs this method run again.
            _maxLevelLabel.Location = new Point(lutBarX + lutBarWidth + 3, lutBarY - (int)(_maxLevelLabel.Size.Height * 0.5));

            // ラベル画像のLUTバーとラベルの間の位置設定
            _lutLabelPictureBox.Location = new Point(lutBarX + lutBarWidth + 15, lutBarY + (int)(lutBarHeight*0.5 - _lutLabelPictureBox.Size.Height * 0.5));
        }

        /// <summary>
        /// The redraw after OK happens only when the current trace is analysed and the active
        /// channel is active. SettingsForm numbers are 1-based and are turned into 0-based indices
        /// here.
        /// </summary>
        private void modifySpectrogramMenu_Click(object sender, EventArgs e)
        {
            try
            {
                MainForm mainFrame = (MainForm)MdiParent;

                // チャートの設定用ダイアログを表示
                ChartPropertiesDialog dialog = new ChartPropertiesDialog(mainFrame, 1);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    int currentTraceNum = mainFrame.SettingsForm.TraceNumber;
                    int activeChannelNum = mainFrame.SettingsForm.ActiveChannelNum;
                    if (DataManager.Instance.AnalyzedTraceList[currentTraceNum - 1] &&
                        DataManager.Instance.HeaderInfo.IsActiveChannel(activeChannelNum - 1) == 1) // 解析済み?
                    {
                        // PSDグラフの更新
                        ChartMaker chartMaker = new ChartMaker();
                        chartMaker.ModifyAveragedPSDChart(mainFrame.PSDChartForm.AveragedPSDChart);

                        // スペクトログラムの更新
                        if (dialog.IsSpectrogramCoreChanged) // スペクトログラム表示設定が変更されている場合
                        {
                            // A core setting change needs a full redraw from the STFT data; other
                            // changes only restyle the existing chart.
                            chartMaker.DrawSpectrogram(DataManager.Instance.STFTAnalysisData, currentTraceNum - 1, activeChannelNum - 1,
                                mainFrame.SpectrogramForm, mainFrame.PSDChartForm, mainFrame);
                        }
                        else
                        {
                            chartMaker.ModifySpectrogram(mainFrame.SpectrogramForm.SpectrogramChart, false);
                        }
                    }
                    // 現在の選択タブを覚えておく
                    mainFrame.ChartPropertiesDialogSelectedTab = dialog.SelectedTabIndex;
                }
                dialog.Dispose();
            }
            catch (Exception) // 指定されたフォントなどがインストールされていない場合に発生
            {
                Utilities.ShowErrorMessage("The chart setting(s) might be improper.");
            }
        }

        /// <summary>
        /// The last chosen image format is kept on MainForm, so every save starts on it.
        /// FilterIndex is 1-based, and it is stored back only after OK.
        /// </summary>
        private void saveImageMenu_Click(object sender, EventArgs e)
        {
            MainForm mainFrame = (MainForm)MdiParent;

            _saveFileDialog.FilterIndex = mainFrame.SaveChartImageFilterIndex;
            if (_saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                ChartMaker chartMaker = new ChartMaker();
                chartMaker.SaveSpectrogramAsImage(this, _saveFileDialog.FileName);

                mainFrame.SaveChartImageFilterIndex = _saveFileDialog.FilterIndex;
            }
        }
    }
}
