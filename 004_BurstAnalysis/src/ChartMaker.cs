/*
 * Configures Windows Forms chart controls for burst analysis: it draws spike trains as vertical
 * ticks on a time axis, overlays highlighted spikes and burst-onset markers, and plots general
 * line or column series. Every method works on the chart's first ChartArea. Drawing methods clear
 * the chart's existing series, add new ones and then call SetAreaSelection, so mouse selection and
 * scrollbar colours are set after each redraw. X values are converted through TimeDateLabelMaker
 * into OADate values whenever the axis is treated as time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

//**************************************************
//Chartオブジェクトへパラメータを設定するためのクラス
//以下のChart設定が行える
//・グラフの表示方式
//・縦横軸のグリッドの有無
//・タイトルやラベルのフォントやバックグラウンド色などの設定
//・x軸の最小値や最大値の設定
//・x軸を時間として扱うための処理
//・チャートへの値のセットなど

//***Detail***
//http://msdn.microsoft.com/ja-jp/library/dd489266.aspx
//*************

namespace Burst_Analysis
{
    public class ChartMaker
    {

        /// <summary>
        /// Cursor and zoom step sizes used when selection is enabled. They are small so that a
        /// selection can start and end almost anywhere on the axis rather than snapping to coarse
        /// steps.
        /// </summary>
        private const double DELTA_X_SELECTION = 0.000000000001;//Step size of cursor in the chart
        private const double DELTA_Y_SELECTION = 0.00001;

        private TimeDateLabelMaker _labelMaker;
        private Chart _chart;

        /// <summary>
        /// The chartType argument is not read. Each method receives its target Chart as a parameter
        /// instead of using state set up here.
        /// </summary>
        public ChartMaker(SeriesChartType chartType)
        {
            _labelMaker = new TimeDateLabelMaker();
        }

        /// <summary>
        /// Returns the left edge of the current X zoom view, in axis units. This value can be
        /// passed back as the position argument of SetScroll to restore a scroll position.
        /// </summary>
        public double GetScrollPosition(Chart chart)
        {
            Axis ax = chart.ChartAreas[0].AxisX;
            return ax.ScaleView.Position;
        }

        //チャートにスクロールバーを付ける
        public void SetScroll(Chart chart, double scrollStep, double scrollWidth, double position)
        {
            AxisScaleView svAx;
            svAx = chart.ChartAreas[0].AxisX.ScaleView;

            TimeDateLabelMaker labelMaker = new TimeDateLabelMaker();

            // scrollStep and scrollWidth go through ChangeMsToOADate before use, but position goes
            // to Scroll unconverted, so callers must already supply position in axis units.
            svAx.SmallScrollMinSize = labelMaker.ChangeMsToOADate(scrollStep);
            chart.ChartAreas[0].CursorX.Interval = labelMaker.ChangeMsToOADate(scrollStep);
            // The view is scrolled to position first and then sized to scrollWidth, which turns
            // the X axis into a window of that width starting at that position.
            svAx.Scroll(position);
            svAx.Size = labelMaker.ChangeMsToOADate(scrollWidth);
            chart.ChartAreas[0].AxisX.ScrollBar.Size = 19;
            chart.ChartAreas[0].AxisX.ScrollBar.ButtonStyle = ScrollBarButtonStyles.All;
            chart.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;
            chart.ChartAreas[0].AxisX.ScrollBar.BackColor = Color.LightGray;
            chart.ChartAreas[0].AxisX.ScrollBar.ButtonColor = Color.LightGray;
            chart.ChartAreas[0].AxisX.ScrollBar.LineColor = Color.Black;
        }

        /// <summary>
        /// Enables rubber-band selection on X, Y or both. The scrollbar colours are applied to both
        /// axes regardless of the flags.
        /// </summary>
        public void SetAreaSelection(Chart chart, bool isXselect, bool isYselect)
        {
            if (isXselect == true)
            {
                chart.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
                // The cursor interval and the minimum scroll size are both set to the same tiny
                // step. This lets a selection and the zoom it produces use nearly continuous
                // positions.
                chart.ChartAreas[0].CursorX.Interval = DELTA_X_SELECTION;
                AxisScaleView svAx;
                svAx = chart.ChartAreas[0].AxisX.ScaleView;
                svAx.SmallScrollMinSize = DELTA_X_SELECTION;
            }
            if (isYselect == true)
            {
                chart.ChartAreas[0].CursorY.IsUserSelectionEnabled = true;
                chart.ChartAreas[0].CursorY.Interval = DELTA_Y_SELECTION;
                AxisScaleView svAy;
                svAy = chart.ChartAreas[0].AxisY.ScaleView;
                svAy.SmallScrollMinSize = DELTA_Y_SELECTION;
            }
            chart.ChartAreas[0].AxisX.ScrollBar.BackColor = Color.LightGray;
            chart.ChartAreas[0].AxisX.ScrollBar.ButtonColor = Color.LightGray;
            chart.ChartAreas[0].AxisX.ScrollBar.LineColor = Color.Black;
            chart.ChartAreas[0].AxisY.ScrollBar.BackColor = Color.LightGray;
            chart.ChartAreas[0].AxisY.ScrollBar.ButtonColor = Color.LightGray;
            chart.ChartAreas[0].AxisY.ScrollBar.LineColor = Color.Black;
        }


        public void ClearChart(Chart chart)
        {
            chart.Series.Clear();
        }



        /// <summary>
        /// Draws one spike train. Each timestamp becomes a vertical tick from -1 to 1 on a single
        /// line series. An empty list returns before the chart is touched, so any previous drawing
        /// stays visible.
        /// </summary>
        public void DrawSpikeEventChart(Chart chart, Color color, List<double> inpData, ChartDisplayParam param)
        {
            if (inpData.Count == 0)
            {
                return;
            }

            chart.ChartAreas[0].AxisX.LabelStyle.Font = param.XLabelFont;

            //連続描写のときは前のグラフをクリアする
            if (chart.Series != null && 0 < chart.Series.Count)
            {
                chart.Series.Clear();
            }


            //単一トレースを表す系列を追加
            Series series = new Series("Spike");


            //データをOADateにして系列に追加する
            TimeDateLabelMaker labelMaker = new TimeDateLabelMaker();
            // Both the timestamps and the tick heights use the converted OADate list, so the axis
            // shows them as clock times.
            List<double> inputX_OADate = labelMaker.GetOADateFrom(inpData);


            series.XValueType = ChartValueType.Time;
            // The quoted '0d:' is printed literally, followed by hours, minutes, seconds and
            // milliseconds.
            chart.ChartAreas[0].AxisX.LabelStyle.Format = "'0d:'HH:mm:ss:fff";

            series.ChartType = SeriesChartType.Line;
            series.BorderWidth = 1;
            series.Color = color;

            // A Minimum or Maximum of NaN returns the axis to automatic scaling, so the range
            // follows the plotted spikes.
            chart.ChartAreas[0].AxisX.Minimum = Double.NaN;
            chart.ChartAreas[0].AxisX.Maximum = Double.NaN;

            for (int i = 0; i < inputX_OADate.Count; i++)
            {
                // Four points at the same X trace 0 → 1 → -1 → 0. The line therefore draws a
                // full-height tick and comes back to the baseline. Between ticks, the line runs
                // flat along 0 to the next timestamp.
                series.Points.AddXY(inputX_OADate[i], 0d);
                series.Points.AddXY(inputX_OADate[i], 1d);
                series.Points.AddXY(inputX_OADate[i], -1d);
                series.Points.AddXY(inputX_OADate[i], 0d);
            }
            //最後のスパイクのフッターを整えるため
            series.Points.AddXY(inputX_OADate[inputX_OADate.Count - 1], Double.NaN);

            chart.Series.Add(series);

            SetAreaSelection(chart, true, false);
        }

        /// <summary>
        /// Extended version that also fixes the X range to the spike train, overlays highlighted
        /// spikes in red and marks burst onsets with triangles. When inpRedData is null it behaves
        /// like the simpler overload, apart from the fixed X range.
        /// </summary>
        public void DrawSpikeEventChart(Chart chart, Color color, List<double> inpData, double[] inpRedData, ChartDisplayParam param, double[] inputBurstStartTime)
        {
            if (inpData.Count == 0)
            {
                return;
            }


            chart.ChartAreas[0].AxisX.LabelStyle.Font = param.XLabelFont;

            //連続描写のときは前のグラフをクリアする
            if (chart.Series != null && 0 < chart.Series.Count)
            {
                chart.Series.Clear();
            }


            //単一トレースを表す系列を追加
            Series series = new Series("Spike1");


            //データをOADateにして系列に追加する
            TimeDateLabelMaker labelMaker = new TimeDateLabelMaker();
            List<double> inputX_OADate = labelMaker.GetOADateFrom(inpData);


            series.XValueType = ChartValueType.Time;
            chart.ChartAreas[0].AxisX.LabelStyle.Format = "'0d:'HH:mm:ss:fff";

            series.ChartType = SeriesChartType.Line;
            series.BorderWidth = 1;
            series.Color = color;

            chart.ChartAreas[0].AxisX.Minimum = Double.NaN;
            chart.ChartAreas[0].AxisX.Maximum = Double.NaN;

            for (int i = 0; i < inputX_OADate.Count; i++)
            {
                series.Points.AddXY(inputX_OADate[i], 0d);
                series.Points.AddXY(inputX_OADate[i], 1d);
                series.Points.AddXY(inputX_OADate[i], -1d);
                series.Points.AddXY(inputX_OADate[i], 0d);
            }
            //最後のスパイクのフッターを整えるため
            series.Points.AddXY(inputX_OADate[inputX_OADate.Count - 1], Double.NaN);

            chart.Series.Add(series);

            // The first and last converted values are taken as the range ends, so the range is
            // correct only when inpData is in ascending order.
            double xMin = inputX_OADate[0];
            double xMax = inputX_OADate[inputX_OADate.Count - 1];

            // Moving Minimum slightly below the first spike keeps that spike's tick off the left
            // axis line.
            chart.ChartAreas[0].AxisX.Minimum = xMin - 0.0000001;
            chart.ChartAreas[0].AxisX.Maximum = xMax;

            //BURST検出した際に表示される閾値線を表す系列を追加
            Series series2 = new Series("Spike2");
            Series series3 = new Series("BurstOnset");


            // Without red data, the burst overlay series are never added. inputBurstStartTime is
            // then not read.
            if (inpRedData == null)
            {
                SetAreaSelection(chart, true, false);
                return;
            }

            //データをOADateにして系列に追加する
            double[] redInputX_OADate = labelMaker.GetOADateForSpikeEvent(inpRedData);

            series2.XValueType = ChartValueType.Time;
            series3.XValueType = ChartValueType.Time;

            series2.ChartType = SeriesChartType.Line;
            series2.BorderWidth = 1;
            series2.Color = Color.Red;

            series3.ChartType = SeriesChartType.Point;
            series3.MarkerStyle = MarkerStyle.Triangle;
            series3.MarkerSize = 7;
            series3.MarkerColor = Color.Red;
            series3.BorderWidth = 1;
            series3.Color = color;

            // The leading NaN point keeps the red line from joining an origin point to the first
            // highlighted spike.
            series2.Points.AddXY(0d, Double.NaN);
            for (int i = 0; i < redInputX_OADate.Length; i++)
            {
                // Red spikes outside [xMin, xMax] are skipped so they cannot stretch the fixed X
                // range. Burst-onset markers below are not filtered this way.
                if ((xMin <= redInputX_OADate[i] && redInputX_OADate[i] <= xMax) == false)
                {
                    continue;
                }
                series2.Points.AddXY(redInputX_OADate[i], 0d);
                series2.Points.AddXY(redInputX_OADate[i], 1d);
                series2.Points.AddXY(redInputX_OADate[i], -1d);
                series2.Points.AddXY(redInputX_OADate[i], 0d);
                // Each red tick ends with a NaN point. This stops the red line from joining
                // neighbouring ticks, so only the highlighted spikes are drawn and no baseline
                // runs between them.
                series2.Points.AddXY(redInputX_OADate[i], Double.NaN);
            }

            double[] burstStartTime = labelMaker.GetOADateForSpikeEvent(inputBurstStartTime);

            for (int i = 0; i < burstStartTime.Length; i++)
            {
                // Onset triangles sit at -1.25, just below the -1 bottom of the ticks, so they
                // mark the burst start without covering the ticks.
                series3.Points.AddXY(burstStartTime[i], -1.25);
            }

            chart.Series.Add(series2);
            chart.Series.Add(series3);

            SetAreaSelection(chart, true, false);
        }



        /// <summary>
        /// Draws a general X/Y series in a fresh chart area. Line or column style, colours, fonts,
        /// titles and axis limits come from param. When chartIndex is below 3, X is converted to
        /// time values. Otherwise X is plotted as raw numbers. y must have at least as many entries
        /// as inputX. Otherwise indexing throws, and the catch leaves the area white.
        /// </summary>
        public void DrawGraph(Chart chart, double[] inputX, double[] y, ChartDisplayParam param, int chartIndex, double intervalThreshold)
        {
            if (inputX == null)
            {
                return;
            }
            try
            {
                _chart = chart;

                // Replacing the chart area drops axis limits, scroll views and selections left
                // over from the previous drawing. Later code assumes that ChartAreas[0] exists.
                if (chart.ChartAreas != null && 0 < chart.ChartAreas.Count)
                {
                    chart.ChartAreas.Clear();
                    ChartArea chartArea = new ChartArea();
                    chart.ChartAreas.Add(chartArea);
                }

                //Marginを消し、LabelStyle.Enableで0.0.を除外
                chart.ChartAreas[0].AxisX.IsMarginVisible = false;
                if (inputX.Length == 1 && chartIndex < 3)
                {
                    chart.ChartAreas[0].AxisX.LabelStyle.Enabled = true;
                    chart.ChartAreas[0].AxisY.LabelStyle.Enabled = true;
                }
                else
                {
                    chart.ChartAreas[0].AxisX.LabelStyle.Enabled = true;
                    chart.ChartAreas[0].AxisY.LabelStyle.Enabled = true;
                }

                chart.ChartAreas[0].AxisX.LabelStyle.Font = param.XLabelFont;
                chart.ChartAreas[0].AxisY.LabelStyle.Font = param.YLabelFont;


                //連続描写のときは前のグラフをクリアする
                if (chart.Series != null && 0 < chart.Series.Count)
                {
                    chart.Series.Clear();
                }

                // This colour is only an interim value. On success, BgColor replaces it further
                // down.
                if (inputX.Length == 0 && y.Length == 0)
                {
                    chart.ChartAreas[0].BackColor = Color.White;
                }
                else
                {
                    chart.ChartAreas[0].BackColor = Color.Black;
                }

                //単一トレースを表す系列を追加
                Series series = new Series("Series1");

                //x軸が時間情報を持っている場合は、OADateに変換する
                double[] inputX_OADate = (double[])inputX.Clone();

                TimeDateLabelMaker labelMaker = new TimeDateLabelMaker();

                if (chartIndex < 3)
                {
                    inputX_OADate = labelMaker.GetOADateFrom(inputX);
                    series.XValueType = ChartValueType.Time;
                    chart.ChartAreas[0].AxisX.LabelStyle.Format = "'0d:'HH:mm:ss:fff";

                    var xMax = param.XMax;
                    // Double.Equals treats NaN as equal to NaN, so this test is true when the
                    // caller left both limits unset. The == operator would always be false here.
                    if (xMax.Equals(Double.NaN) && param.XMin.Equals(Double.NaN))
                    {
                        if (inputX_OADate.Length == 1)
                        {
                            // A single time point would give an auto-scaled axis zero width, so it
                            // is padded by GetMin/GetMax on both sides.
                            chart.ChartAreas[0].AxisX.Maximum = GetMax(inputX_OADate[0]);
                            chart.ChartAreas[0].AxisX.Minimum = GetMin(inputX_OADate[0]);
                        }
                        else
                        {
                            chart.ChartAreas[0].AxisX.Maximum = Double.NaN;
                            chart.ChartAreas[0].AxisX.Minimum = Double.NaN;
                        }
                    }
                    else
                    {
                        chart.ChartAreas[0].AxisX.Maximum = param.XMax;
                        chart.ChartAreas[0].AxisX.Minimum = param.XMin;
                    }

                }
                else
                {
                    if (inputX.Length != 0)
                    {

                        // For chartIndex 3, an X spread of zero is widened by 1 on each side. For
                        // example, all X values of 5 give an axis from 4 to 6.
                        if (inputX_OADate.Max() == inputX_OADate.Min() && chartIndex == 3)
                        {
                            chart.ChartAreas[0].AxisX.Maximum = inputX_OADate.Max() + 1d;
                            chart.ChartAreas[0].AxisX.Minimum = inputX_OADate.Min() - 1d;
                        }
                        else
                        {
                            chart.ChartAreas[0].AxisX.Maximum = inputX_OADate.Max();
                            chart.ChartAreas[0].AxisX.Minimum = inputX_OADate.Min();
                        }

                        // Column charts ignore the data range and always use the caller's
                        // XMin/XMax.
                        if (param.ChartType == SeriesChartType.Column)
                        {
                            chart.ChartAreas[0].AxisX.Maximum = param.XMax;
                            chart.ChartAreas[0].AxisX.Minimum = param.XMin;
                        }
                    }

                }


                bool isNaNCheck = false;
                // Y is auto-fitted only when neither Y limit is given and there is a positive
                // maximum. The length check comes first, so Max() is never called on an empty
                // array.
                if (double.IsNaN(param.YMin) && double.IsNaN(param.YMax) && 0 < y.Length && 0 < y.Max()) isNaNCheck = true;
                //系列に値をセットする
                for (int i = 0; i < inputX_OADate.Length; i++)
                {
                    series.Points.AddXY(inputX_OADate[i], y[i]);
                }

                series.ChartType = param.ChartType;



                //棒グラフにおいて
                if (param.ChartType == SeriesChartType.Column)
                {
                    //棒グラフの色を指定する
                    series.Color = param.ColomnColor;

                    //棒グラフの幅を指定
                    series["MinPixelPointWidth"] = ((int)param.ColomnWidth).ToString();
                    // Setting the minimum and maximum pixel width to the same value fixes every
                    // column at exactly ColomnWidth pixels, whatever the point count.
                    series["MaxPixelPointWidth"] = ((int)param.ColomnWidth).ToString();

                    // The margin is turned back on for columns, so the first and last bars are not
                    // cut in half at the axis ends.
                    chart.ChartAreas[0].AxisX.IsMarginVisible = true;

                    if (isNaNCheck && 0 < y.Length)
                    {

                        chart.ChartAreas[0].AxisY.Minimum = 0;
                        // Y starts at zero and gets 10% headroom above the highest value. For
                        // example, a maximum of 50 gives a Y axis from 0 to 55.
                        chart.ChartAreas[0].AxisY.Maximum = y.Max() + y.Max() * 0.1;
                    }
                    else
                    {
                        chart.ChartAreas[0].AxisY.Minimum = param.YMin;
                        chart.ChartAreas[0].AxisY.Maximum = param.YMax;
                    }

                }
                //折れ線の場合は
                else
                {


                    //折れ線の色
                    series.Color = param.LineColor;
                    //折れ線の太さ
                    series.BorderWidth = (int)param.LineWidth;

                    //**マーカーの設定
                    series.MarkerStyle = MarkerStyle.Square;
                    //マーカーの大きさを指定
                    series.MarkerSize = (int)param.MakerWidth; ;
                    //マーカーの色
                    series.MarkerColor = param.MarkerColor;


                    // The line branch uses the same auto-fit rule as the column branch. When that
                    // rule does not apply, the caller's YMin/YMax are used, and NaN values there
                    // mean automatic scaling.
                    if (isNaNCheck && 0 < y.Length)
                    {

                        chart.ChartAreas[0].AxisY.Minimum = 0;
                        chart.ChartAreas[0].AxisY.Maximum = y.Max() + y.Max() * 0.1;
                    }
                    else
                    {
                        chart.ChartAreas[0].AxisY.Minimum = param.YMin;
                        chart.ChartAreas[0].AxisY.Maximum = param.YMax;
                    }
                }

                //系列をチャートに追加する
                chart.Series.Add(series);

                //軸の項目を設定
                chart.ChartAreas[0].AxisX.Title = param.XTitle;
                chart.ChartAreas[0].AxisY.Title = param.YTitle;
                chart.ChartAreas[0].AxisX.TitleFont = param.XTitleFont;
                chart.ChartAreas[0].AxisY.TitleFont = param.YTitleFont;


                //タイトルをクリアしてから追加する
                if (chart.Titles != null)
                {
                    // Titles are cleared first so that repeated draws do not stack titles. The
                    // single title is then added and filled in by index.
                    chart.Titles.Clear();
                }

                chart.Titles.Add("Title");
                chart.Titles[0].Text = param.Title;
                chart.Titles[0].Font = param.TitleFont;

                chart.ChartAreas[0].BackColor = param.BgColor;

                // Both axes become selectable, unlike the spike charts, which allow X selection
                // only.
                SetAreaSelection(chart, true, true);
            }
            catch
            {
                // Any exception during drawing is swallowed, and a white area is the only sign of
                // failure. Series or titles added before the error remain.
                chart.ChartAreas[0].BackColor = Color.White;
            }
        }

        /// <summary>
        /// Pads a single OADate by a fixed 0.00006944 on each side. For example, a point at 1.5
        /// gives an axis from 1.49993056 to 1.50006944.
        /// </summary>
        private double GetMin(double OADate)
        {
            return OADate - 0.00006944;
        }

        private double GetMax(double OADate)
        {
            return OADate + 0.00006944;
        }
    }
}
