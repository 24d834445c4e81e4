/*
 * Holds the display settings for one chart: axis ranges, auto-scale flags, titles, fonts, colours,
 * widths and series type. The constructor fills in defaults, then SetTitle picks axis titles and
 * series type from the chart index, so one class serves five different charts. The axis limits
 * live in a separate ChartMinMax object, which the XMin, XMax, YMin and YMax properties read and
 * write through. Clone builds a fresh instance from the same index and trace and then overwrites
 * every setting, so the copy shares neither fonts nor range object with the source.
 */
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace Burst_Analysis
{
    /// <summary>
    /// グラフ表示用パラメータクラス
    /// </summary>
    public class ChartDisplayParam
    {
        /// <summary>
        /// Trace number given at construction; Clone passes it on so the copy belongs to the same
        /// trace.
        /// </summary>
        private int _traceNumber;
        /// <summary>
        /// Shared with the XMin to YMax properties; replacing it through the ChartMinMax setter
        /// changes what those properties return.
        /// </summary>
        private ChartMinMax _chartMinMax;//XY軸Max・Min
        private bool _xAutoScale;//時間軸自動調整
        private bool _yAutoScale;//データ軸自動調整
        private string _xTitle;//X軸テキスト
        private string _yTitle;//Y軸テキスト
        private Font _xTitleFont;//X軸フォント
        private Font _yTitleFont;//Y軸フォント
        private Font _xLabelFont;
        private Font _yLabelFont;
        private string _title;
        private Font _titleFont;//グラフのフォント
        private Color _lineColor;
        private double _lineWidth;
        /// <summary>
        /// Set by SetTitle: Column for chart index 4 and Line for every other index.
        /// </summary>
        private SeriesChartType _chartType;//グラフの形状
        private Color _markerColor;
        /// <summary>
        /// Marker size in points, applied by ChartForm through an integer cast; the constructor
        /// default is 4.
        /// </summary>
        private double _makerWidth;
        private Color _colomnColor;
        private double _colomnWidth;
        private Color _bgColor;
        /// <summary>
        /// Chart position index; it decides the titles and series type in SetTitle and is passed
        /// again by Clone.
        /// </summary>
        private int _chartIndex;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="chartIndex">フォーム位置</param>
        /// <param name="traceNumber">選択しているトレースの番号</param>
        public ChartDisplayParam(int chartIndex, int traceNumber)
        {
            _chartIndex = chartIndex;
            _traceNumber = traceNumber;
            _chartMinMax = new ChartMinMax();
            _xAutoScale = true;
            _yAutoScale = true;
            // Must run after _chartMinMax is created, because index 3 writes _xMin into it.
            SetTitle(chartIndex);
            // Each new instance owns its own Font objects; Clone disposes these before replacing
            // them.
            _xTitleFont = new Font("Arial", 9, FontStyle.Bold);
            _yTitleFont = new Font("Arial", 9, FontStyle.Bold);
            _xLabelFont = new Font("Arial", 8, FontStyle.Regular);
            _yLabelFont = new Font("Arial", 8, FontStyle.Regular);
            _titleFont = new Font("Arial", 9, FontStyle.Regular);
            _lineColor = Color.Green;
            _lineWidth = 1;
            _markerColor = Color.Green;
            _makerWidth = 4;
            _bgColor = Color.White;
            _colomnColor = Color.Green;
            _colomnWidth = 20;
        }
         /// <summary>
         /// Returns a deep copy: range values, flags and titles are copied, fonts are cloned and
         /// colours are rebuilt from their ARGB value. Because the constructor runs first,
         /// SetTitle's defaults are applied and then overwritten by the source's values, so a
         /// changed YTitle survives the copy.
         /// </summary>
         public ChartDisplayParam Clone()
        {
            var clone = new ChartDisplayParam(this._chartIndex,this._traceNumber);

            // Copies values into the clone's own ChartMinMax rather than sharing the reference, so
            // later range edits on one object do not move the other.
            clone.ChartMinMax._xMax = this.ChartMinMax._xMax;
            clone.ChartMinMax._xMin = this.ChartMinMax._xMin;
            clone.ChartMinMax._yMax = this.ChartMinMax._yMax;
            clone.ChartMinMax._yMin = this.ChartMinMax._yMin;
            clone.XAutoScale = this.XAutoScale;
            clone.YAutoScale = this.YAutoScale;
            clone.XTitle  = (string)this.XTitle.Clone();
            clone.YTitle  = (string)this.YTitle.Clone();
            clone.Title = this.Title;
            // The constructor created fresh fonts for the clone; disposing them before the
            // assignments below releases their GDI handles instead of leaving them for the
            // finalizer.
            clone.XTitleFont.Dispose();
            clone.YTitleFont.Dispose();
            clone.XLabelFont.Dispose();
            clone.YLabelFont.Dispose();
            clone.TitleFont.Dispose();
            clone.XTitleFont = (Font)this.XTitleFont.Clone();
            clone.YTitleFont = (Font)this.YTitleFont.Clone();
            clone.XLabelFont = (Font)this.XLabelFont.Clone();
            clone.YLabelFont = (Font)this.YLabelFont.Clone();
            clone.TitleFont  = (Font)this.TitleFont.Clone();
            // FromArgb keeps the same ARGB value but yields an unnamed colour, so IsNamedColor is
            // false on the copy even when the source is Color.Green.
            clone.LineColor  = Color.FromArgb(LineColor.ToArgb());
            clone.LineWidth  = this.LineWidth;
            clone.ChartType  = this.ChartType;
            clone.MarkerColor = Color.FromArgb(MarkerColor.ToArgb());
            clone.MakerWidth  = this.MakerWidth;
            clone.ColomnColor = Color.FromArgb(ColomnColor.ToArgb());
            clone.ColomnWidth = this.ColomnWidth;
            clone.BgColor     = Color.FromArgb(BgColor.ToArgb());

            return clone;
        }
        /// <summary>
        /// グラフのタイトル設定
        /// </summary>
        /// <param name="chartIndex"></param>
        private void SetTitle(int chartIndex)
        {
            // Indexes 0 to 3 are line charts against Time, index 4 is a column chart against
            // Trace, and any other index gets single-space titles. Only the default case sets
            // _title, so indexes 0 to 4 leave Title null until a caller sets it.
            switch (chartIndex)
            {
                case 0:
                    _xTitle = "Time";
                    _yTitle = "Num. of spikes";
                    _chartType = SeriesChartType.Line;
                    break;
                case 1:
                    _xTitle = "Time";
                    _yTitle = "Duration (ms)";
                    _chartType = SeriesChartType.Line;
                    break;
                case 2:
                    _xTitle = "Time";
                    _yTitle = "Frequency (Hz)";
                    _chartType = SeriesChartType.Line;
                    break;
                case 3:
                    _xTitle = "Time";
                    _yTitle = "Num. of bursts";
                    _chartType = SeriesChartType.Line;
                    // Chart 3 starts its X range at 0, while its other three limits stay NaN.
                    _chartMinMax._xMin = 0;
                    break;
                case 4:
                    _xTitle = "Trace";
                    _yTitle = "Num. of bursts";
                    _chartType = SeriesChartType.Column;
                    break;
                default:
                    _xTitle = " ";
                    _yTitle = " ";
                    _title = " ";
                    _chartType = SeriesChartType.Line;
                    break;
            }
        }
        /// <summary>
        /// 最小値格納用
        /// </summary>
        public double XMin
        {
            // XMin to YMax pass straight through to the current ChartMinMax object, so two params
            // holding the same object see each other's changes.
            get { return _chartMinMax._xMin; }
            set { _chartMinMax._xMin = value; }
        }
        /// <summary>
        /// 最大値格納用
        /// </summary>
        public double XMax
        {
            get { return _chartMinMax._xMax; }
            set { _chartMinMax._xMax = value; }
        }
        /// <summary>
        /// 最小値格納用
        /// </summary>
        public double YMin
        {
            get { return _chartMinMax._yMin; }
            set { _chartMinMax._yMin = value; }
        }
        /// <summary>
        /// 最大値格納用
        /// </summary>
        public double YMax
        {
            get { return _chartMinMax._yMax; }
            set { _chartMinMax._yMax = value; }
        }
        /// <summary>
        /// トレース番号
        /// </summary>
        public int TraceNumber
        {
            get { return _traceNumber; }
            set { _traceNumber = value; }
        }

        /// <summary>
        /// 最大値・最小値のクラス
        /// </summary>
        public ChartMinMax ChartMinMax
        {
            // Assigning an object here shares its range with anything else that holds the same
            // ChartMinMax.
            get { return _chartMinMax; }
            set { _chartMinMax = value; }
        }
        /// <summary>
        /// X軸オートスケール
        /// </summary>
        public bool XAutoScale
        {
            get { return _xAutoScale; }
            set { _xAutoScale = value; }
        }
        /// <summary>
        /// Y軸オートスケール
        /// </summary>
        public bool YAutoScale
        {
            get { return _yAutoScale; }
            set { _yAutoScale = value; }
        }

        /// <summary>
        /// X軸のタイトル
        /// </summary>
        public string XTitle
        {
            get { return _xTitle; }
            set { _xTitle = value; }
        }
        /// <summary>
        /// Y軸のタイトル
        /// </summary>
        public string YTitle
        {
            get { return _yTitle; }
            set { _yTitle = value; }
        }
        /// <summary>
        /// X軸タイトルフォント
        /// </summary>
        public Font XTitleFont
        {
            get { return _xTitleFont; }
            set { _xTitleFont = value; }
        }
        /// <summary>
        /// Y軸タイトルフォント
        /// </summary>
        public Font YTitleFont
        {
            get { return _yTitleFont; }
            set { _yTitleFont = value; }
        }
        /// <summary>
        /// X軸の数字のフォント
        /// </summary>
        public Font XLabelFont
        {
            get { return _xLabelFont; }
            set { _xLabelFont = value; }
        }
        /// <summary>
        /// Y軸の数字のフォント
        /// </summary>
        public Font YLabelFont
        {
            get { return _yLabelFont; }
            set { _yLabelFont = value; }
        }
        /// <summary>
        /// グラフのタイトル
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// グラフのタイトルフォント
        /// </summary>
        public Font TitleFont
        {
            get { return _titleFont; }
            set { _titleFont = value; }
        }
        /// <summary>
        /// ラインの色
        /// </summary>
        public Color LineColor
        {
            get { return _lineColor; }
            set { _lineColor = value; }
        }
        /// <summary>
        /// ライン幅
        /// </summary>
        public double LineWidth
        {
            get { return _lineWidth; }
            set { _lineWidth = value; }
        }
        /// <summary>
        /// グラフのデザイン形状の設定
        /// </summary>
        public SeriesChartType ChartType
        {
            get {
                return _chartType;
            }
            set { _chartType = value; }
        }

        public Color MarkerColor
        {
            get { return _markerColor; }
            set { _markerColor = value; }
        }
        public double MakerWidth
        {
            get { return _makerWidth; }
            set { _makerWidth = value; }
        }
        /// <summary>
        /// カラムの色
        /// </summary>
        public Color ColomnColor
        {
            get { return _colomnColor; }
            set { _colomnColor = value; }
        }
        /// <summary>
        /// カラム幅
        /// </summary>
        public double ColomnWidth
        {
            get { return _colomnWidth; }
            set { _colomnWidth = value; }
        }
        /// <summary>
        /// グラフ背景の色
        /// </summary>
        public Color BgColor
        {
            get { return _bgColor; }
            set { _bgColor = value; }
        }
    }

    /// <summary>
    /// 最大値、最小値クラス
    /// </summary>
    public class ChartMinMax
    {
        /// <summary>
        /// All four limits start as NaN, which the chart axis treats as automatic; only chart index
        /// 3 overrides _xMin with 0 in SetTitle.
        /// </summary>
        public double _xMin = double.NaN;
        public double _xMax = double.NaN;
        public double _yMin = double.NaN;
        public double _yMax = double.NaN;
    }
}
