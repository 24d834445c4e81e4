/*
 * Shows one analysis chart in a borderless child window, with a context menu that saves the chart
 * as an image, exports its points as CSV or edits its display settings. Drawchart filters the
 * incoming series to the current trace, draws it through ChartMaker and keeps a copy of the drawn
 * points and the channel, which GetHeader and WriteCsv later use for export. The settings item
 * edits MainForm's shared parameter array through GraphPropertiesDialog, applies the chosen entry
 * with SetChart and then asks MainForm to redraw its charts. Each menu handler returns without
 * action when the selected trace and channel have no bursts.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Burst_Analysis.data;
using System;

namespace Burst_Analysis
{
    /// <summary>
    /// グラフフォーム
    /// </summary>
    public class ChartForm : Form
    {
        /// <summary>
        /// メインフォーム
        /// </summary>
        private MainForm _mainForm;
        /// <summary>
        /// グラフ表示位置
        /// </summary>
        private int _chartIndex;
        /// <summary>
        /// グラフX軸表示
        /// </summary>
        private double[] _inputX;
        /// <summary>
        /// グラフY軸表示
        /// </summary>
        private double[] _inputY;
        /// <summary>
        /// チャンネル指定用
        /// </summary>
        private int _ch;
        /// <summary>
        /// トレース指定用
        /// </summary>
        private int _selectedTrace;

        private IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem saveGraphicToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem settingToolStripMenuItem;
        /// <summary>
        /// Created in InitializeComponent, docked to fill the form and bound to the context menu.
        /// </summary>
        public Chart _chart;
        private ToolStripMenuItem saveAsCSVToolStripMenuItem;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="isSmallForm">最小化フラグ</param>
        /// <param name="frameForm">メインフォーム</param>
        /// <param name="chartIndex">グラフの位置</param>
        /// <param name="selectedTrace">選択しているトレース</param>
         public ChartForm(bool isSmallForm, MainForm frameForm, int chartIndex, int selectedTrace)
        {
            // Must run first because it creates _chart, which every other method uses.
            InitializeComponent();
            this.Font = new Font("Arial", 8);
            _mainForm = frameForm;
            _chartIndex = chartIndex;
            // Callers pass a 1-based trace number; subtracting one gives a 0-based index, so trace
            // 1 becomes 0.
            _selectedTrace = selectedTrace - 1;//selectedTraceは選択しているトレースの番号
        }
         /// <summary>
         /// Builds the two header lines written at the top of a CSV file: a title naming the
         /// channel and chart, then the column names. _ch is 0-based, so channel 0 prints as Ch1.
         /// Chart 3's time column is in minutes and chart 4's counts traces; any index outside 0 to
         /// 4 gives a single space with no line break.
         /// </summary>
         private string GetHeader()
        {
            
            string returnStr = null;
            switch (_chartIndex)
            {
                case 0:
                    returnStr = "Ch" + (_ch + 1).ToString() + " Chart of number of spikes in a burst\r\n";
                    returnStr += "Time(ms),Number of spikes in a burst\r\n";                    
                    break;
                case 1:
                    returnStr = "Ch" + (_ch + 1).ToString() + " Chart of duration of a burst\r\n";
                    returnStr += "Time(ms),Duration of a burst\r\n";                    
                    break;
                case 2:
                    returnStr = "Ch" + (_ch + 1).ToString() + " Chart of inter-burst interval\r\n";
                    returnStr += "Time(ms),Inter-burst interval\r\n";                    
                    break;
                case 3:
                    returnStr = "Ch" + (_ch + 1).ToString() + " Chart of burst per minute\r\n";
                    returnStr += "Time(min),Burst per minute\r\n";                    
                    break;
                case 4:
                    returnStr = "Ch" + (_ch + 1).ToString() + " Chart of number of burst in a trace\r\n";
                    returnStr += "trace,Number of burst in a trace\r\n";                    
                    break;
                default:
                    returnStr = " ";
                    break;
            }
            return returnStr;
        }
        /// <summary>
        /// グラフのクリア
        /// </summary>
        public void ChartClear()
        {
            // ChartMaker needs a series type to be built, but clearing does not depend on it, so
            // Line is passed.
            var chartMaker = new ChartMaker(SeriesChartType.Line);
            chartMaker.ClearChart(_chart);
        }

        /// <summary>
        ///  CSVファイルへ出力するメソッド
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        private void WriteCsv(string fileName)
        {
            // Creates or overwrites the file. Relies on Drawchart having run, because _inputX and
            // _inputY are only filled there and must have equal length.
            using(StreamWriter writer = new StreamWriter(fileName ))
            {
                writer.Write(GetHeader());
                string ItemLine = null;
                for (var i = 0; i < _inputX.Length; i++)
                {           
                    // Double.Equals treats NaN as equal to NaN, so points with no Y value are left
                    // out of the file instead of being written as NaN.
                    if (_inputY[i].Equals(double.NaN))
                    {
                        continue;
                    }
                    else
                    {
                        // Invariant culture keeps the decimal point a dot, so the comma separator
                        // stays unambiguous: 1.5 is written as "1.5" on any system locale.
                        ItemLine = _inputX[i].ToString(CultureInfo.InvariantCulture) + "," + _inputY[i].ToString(CultureInfo.InvariantCulture);
                        writer.WriteLine(ItemLine);
                    }
                }           
            }
        }
        /// <summary>
        /// グラフ作成
        /// </summary>
        /// <param name="ch">チャンネル</param>
        /// <param name="chartIndex">グラフ位置</param>
        /// <param name="inputX">グラフのX軸データ</param>
        /// <param name="inputY">グラフのY軸データ</param>
        /// <param name="param">グラフのパラメータデータ</param>
        /// <param name="data">1トレースのデータ</param>
        /// <param name="chosenTrace">表示対象トレース番号0始まり</param>
        public void Drawchart(int ch, int chartIndex, double[] inputX,double[] inputY, ChartDisplayParam[,,] param,
              TraceData data,int  chosenTrace)
        {
            // Parameters are indexed by channel, chart index and 0-based trace; the series type
            // comes from the selected entry.
            var chartMaker = new ChartMaker(param[ch,chartIndex,chosenTrace].ChartType);
            double[] traceX = null;
            double[] traceY = null;
            // Charts 0 to 2 are cut to the trace's start and end times directly, chart 3 compares
            // against whole minutes, and chart 4 draws the full arrays because its X axis counts
            // traces.
            if (chartIndex < 3)
            {
                GetTraceData(inputX, inputY, data.TraceStartTime, data.TraceEndTime, out traceX, out traceY);
            }
            else if (chartIndex == 3)
            {
                // Milliseconds are converted to minutes and rounded to even at midpoints: 90000 ms
                // is 1.5 and becomes 2, and 150000 ms is 2.5 and also becomes 2.
                double startMinite = Math.Round(data.TraceStartTime / 1000 / 60);
                double endMinite = Math.Round(data.TraceEndTime / 1000 / 60);
                GetTraceData(inputX, inputY, startMinite, endMinite, out traceX, out traceY);
            }
            else
            {
                traceX = inputX;
                traceY = inputY;
            }
            chartMaker.DrawGraph(_chart, traceX, traceY, param[ch, chartIndex,chosenTrace], chartIndex, 120000.0);
            // The drawn points are cloned so that CSV export writes exactly what is shown, even if
            // the caller's arrays change later.
            _inputX = (double[])traceX.Clone();
            _inputY = (double[])traceY.Clone();
            _ch = ch;
        }

        /// <summary>
        /// 1トレース分のデータ整理
        /// </summary>
        /// <param name="InpX">グラフ全体X軸</param>
        /// <param name="inpY">グラフ全体Y軸</param>
        /// <param name="startTime">トレースの開始時間</param>
        /// <param name="endTime">トレースの終了時間</param>
        /// <param name="x">整理後</param>
        /// <param name="y">整理後</param>
        private void GetTraceData(double[] InpX, double[] inpY,
            double startTime, double endTime, out double[] x, out double[] y)
        {
            // Keeps points whose X lies within startTime and endTime inclusive, and drops those
            // whose Y is exactly 0. For X = {5, 10, 20} and Y = {3, 0, 4} with a range of 5 to 15,
            // only (5, 3) remains. NaN Y values are kept, because NaN never equals 0.
            var listX = new List<double>();
            var listY = new List<double>();
            for (var i = 0; i < InpX.Length; i++)
            {

                if (startTime <= InpX[i] && InpX[i] <= endTime)
                {
                    if (inpY[i] == 0)
                    {
                        continue;
                    }
                    listX.Add(InpX[i]);
                    listY.Add(inpY[i]);
                }
            }
            x = listX.ToArray();
            y = listY.ToArray();
        }

        /// <summary>
        /// 選択したグラフタイプへ表示変更
        /// </summary>
        /// <param name="type">変更先タイプSeriesChartType(enum)型</param>
        public void UpdateChartType(SeriesChartType type)
        {

        }

        /// <summary>
        /// デザイン設定のメソッド
        /// </summary>
        private void settingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The burst check indexes TraceDataList with the 1-based SelectedTraceNo minus one.
            int selectedChannel = _mainForm.SelectedChannel;//判定用に、選択したチャンネル数の数を格納しとく
            int selectedTraceNo = _mainForm.SelectedTraceNo;
            if( _mainForm.TraceDataList[selectedTraceNo-1].ChannelData[selectedChannel].BurstData.BurstCount == 0)
            {
                //burstがないなら終了
                return;
            }
            // Refreshes the stored trace from MainForm, since the selection may have changed after
            // this form was created.
            _selectedTrace = _mainForm.SelectedTraceNo - 1;//コンストラクタで指定しているトレース番号を当てる
            // The dialog receives MainForm's ChartDisplayParams array itself, so edits made in the
            // dialog land in MainForm's settings.
            var dialog = new GraphPropertiesDialog(_chart, _mainForm.ChartDisplayParams, selectedChannel, _chartIndex,_selectedTrace);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Reads back the entry the dialog edited and applies it to this chart.
                SetChart(_mainForm.ChartDisplayParams[selectedChannel, _chartIndex,_selectedTrace], _chartIndex);
            }

            // Runs whether the dialog was accepted or cancelled, so the charts are redrawn from
            // the stored settings either way.
            _mainForm.UpdateCharts();
        }
        /// <summary>
        /// グラフをクリアするメソッド
        /// </summary>
        public void ClearChart()
        {
            // Removes the series only; axes, titles and chart areas keep their current settings.
            _chart.Series.Clear();
        }
        /// <summary>
        /// フォーム上で設定された情報をChartに反映して再描写するメソッド
        /// </summary>
        /// <param name="param"></param>
        /// <param name="chartIndex"></param>
        private void SetChart(ChartDisplayParam param,int chartIndex)
        { 
            // With no series there is nothing to style, and Series[0] below would fail, so the
            // method returns early.
            if (_chart.Series.Count == 0)
            {
                _chart.Series.Clear();
                return;
            }
            var chartMaker = new TimeDateLabelMaker();  
            // With auto-scale on, only charts 3 and 4 receive the stored X limits, and charts 0 to
            // 2 keep the range from drawing. With auto-scale off, every chart uses the stored
            // limits.
            if (param.XAutoScale)
            {
                if (chartIndex >= 3)
                {
                    _chart.ChartAreas[0].AxisX.Minimum = param.XMin;
                    _chart.ChartAreas[0].AxisX.Maximum = param.XMax;
                }
             }
            else
            {
                _chart.ChartAreas[0].AxisX.Minimum = param.XMin;
                _chart.ChartAreas[0].AxisX.Maximum = param.XMax;            
            }
            // Y limits are applied in every case; NaN limits leave the axis automatic.
            _chart.ChartAreas[0].AxisY.Minimum = param.YMin;
            _chart.ChartAreas[0].AxisY.Maximum = param.YMax;
            _chart.ChartAreas[0].AxisX.Title = param.XTitle;
            _chart.ChartAreas[0].AxisY.Title = param.YTitle;
            // Requires the chart to already hold at least one title.
            _chart.Titles[0].Text = param.Title;
            // Line settings pass through integer casts that truncate, so a width of 2.7 becomes 2.
            // Column charts only take the column colour here.
            if (param.ChartType == SeriesChartType.Line)
            {
                _chart.Series[0].Color = param.LineColor;
                _chart.Series[0].BorderWidth = (int)param.LineWidth;
                _chart.Series[0].MarkerColor = param.MarkerColor;
                _chart.Series[0].MarkerSize = (int)param.MakerWidth;
            }
            else
            {
                _chart.Series[0].Color = param.ColomnColor;
            }
            _chart.Series[0].ChartType = param.ChartType;     
        }
        /// <summary>
        /// 画像ファイル出力メソッド
        /// </summary>
        private void saveGraphicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int selectedChannel = _mainForm.SelectedChannel;
            // 0-based index built from MainForm's 1-based trace number.
            int selectedTraceNo = _mainForm.SelectedTraceNo - 1;//選択しているトレース番号
            if (_mainForm.TraceDataList[selectedTraceNo].ChannelData[selectedChannel].BurstData.BurstCount == 0)
            {
                //burstがないなら終了
                return;
            }
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            // FilterIndex 1 makes EMF the default type.
            saveFileDialog1.Filter = "Enhanced Meta File (*.emf)|*.emf|Bitmap File (*.bmp)|*.bmp|PNG File (*.png)|*.png";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.Title = "Save Graphics";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The format follows the chosen file's extension, compared case-insensitively; a
                // name with any other extension saves nothing.
                switch (Path.GetExtension(saveFileDialog1.FileName).ToLowerInvariant())
                {
                    case ".emf":
                        _chart.SaveImage(saveFileDialog1.FileName, ChartImageFormat.Emf);
                        break;
                    case ".bmp":
                        _chart.SaveImage(saveFileDialog1.FileName, ChartImageFormat.Bmp);
                        break;
                    case ".png":
                        _chart.SaveImage(saveFileDialog1.FileName, ChartImageFormat.Png);
                        break;
                }
            }
        }
        
        /// <summary>
        /// Exports the points last drawn by Drawchart to a CSV file the user picks, after the same
        /// no-bursts check as the other menu items.
        /// </summary>
        private void saveAsCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int selectedChannel = _mainForm.SelectedChannel;
            int selectedTraceNo = _mainForm.SelectedTraceNo - 1;//選択しているトレース番号
            if (_mainForm.TraceDataList[selectedTraceNo].ChannelData[selectedChannel].BurstData.BurstCount == 0)
            {
                //burstがないなら終了
                return;
            }
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "CSV (*.csv)|*.csv";
            if(saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                WriteCsv(saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the context menu, together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup: a single chart area filling the form, and a context menu with
        /// image save, CSV export, a separator and the settings item, each wired to its click
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ChartArea chartArea1 = new ChartArea();
            this._chart = new Chart();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.saveGraphicToolStripMenuItem = new ToolStripMenuItem();
            this.saveAsCSVToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripSeparator();
            this.settingToolStripMenuItem = new ToolStripMenuItem();
            ((ISupportInitialize)(this._chart)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _chart
            // 
            this._chart.BackColor = Color.WhiteSmoke;
            chartArea1.AxisX.IsMarginVisible = false;
            chartArea1.AxisX.MajorGrid.LineColor = Color.Gray;
            chartArea1.AxisY.MajorGrid.LineColor = Color.Gray;
            chartArea1.BackColor = Color.White;
            chartArea1.Name = "ChartArea1";
            this._chart.ChartAreas.Add(chartArea1);
            this._chart.ContextMenuStrip = this.contextMenuStrip1;
            this._chart.Dock = DockStyle.Fill;
            this._chart.Location = new Point(0, 0);
            this._chart.Name = "_chart";
            this._chart.Size = new Size(284, 262);
            this._chart.TabIndex = 6;
            this._chart.Text = "chart1";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.saveGraphicToolStripMenuItem,
            this.saveAsCSVToolStripMenuItem,
            this.toolStripMenuItem1,
            this.settingToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(168, 76);
            // 
            // saveGraphicToolStripMenuItem
            // 
            this.saveGraphicToolStripMenuItem.Name = "saveGraphicToolStripMenuItem";
            this.saveGraphicToolStripMenuItem.Size = new Size(167, 22);
            this.saveGraphicToolStripMenuItem.Text = "&Save Chart Image...";
            this.saveGraphicToolStripMenuItem.Click += new EventHandler(this.saveGraphicToolStripMenuItem_Click);
            // 
            // saveAsCSVToolStripMenuItem
            // 
            this.saveAsCSVToolStripMenuItem.Name = "saveAsCSVToolStripMenuItem";
            this.saveAsCSVToolStripMenuItem.Size = new Size(167, 22);
            this.saveAsCSVToolStripMenuItem.Text = "Save As &CSV...";
            this.saveAsCSVToolStripMenuItem.Click += new EventHandler(this.saveAsCSVToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(164, 6);
            // 
            // settingToolStripMenuItem
            // 
            this.settingToolStripMenuItem.Name = "settingToolStripMenuItem";
            this.settingToolStripMenuItem.Size = new Size(167, 22);
            this.settingToolStripMenuItem.Text = "Setting...";
            this.settingToolStripMenuItem.Click += new EventHandler(this.settingToolStripMenuItem_Click);
            // 
            // ChartForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(284, 262);
            this.ControlBox = false;
            this.Controls.Add(this._chart);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Chart Form";
            ((ISupportInitialize)(this._chart)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
