// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting) for Mono:
// the axes (automatic ranges read back while Minimum/Maximum are NaN, intervals and tick positions,
// label text) and their scale views (zoom, scroll, view range).
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Has no X2 member, unlike MS Chart's public AxisName enum (X, Y, X2, Y2), so no secondary X
    /// axis exists here.
    /// </summary>
    internal enum AxisName
    {
        X,
        Y,
        Y2
    }

    public class Axis
    {
        private double _minimum = double.NaN;
        private double _maximum = double.NaN;
        private double _interval;
        internal readonly ChartArea Area;
        internal readonly AxisName AxisName;

        internal Axis(ChartArea area, AxisName axisName)
        {
            Area = area;
            AxisName = axisName;
            IntervalAutoMode = IntervalAutoMode.FixedCount;
            IsMarginVisible = true;
            IsStartedFromZero = true;
            LineColor = Color.Black;
            Title = "";
            TitleFont = new Font("Microsoft Sans Serif", 8f);
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid(true);
            MajorTickMark = new TickMark(true);
            MinorTickMark = new TickMark(false);
            CustomLabels = new CustomLabelsCollection(this);
            ScaleView = new AxisScaleView(this);
            ScrollBar = new AxisScrollBar();
        }

        // NaN means automatic; while automatic the getter returns the range computed from the data.
        public double Minimum
        {
            // MS Chart reads NaN here while the bound is automatic, until the chart is drawn or
            // its axes are recalculated; this getter instead works the range out from the current
            // data on every read.
            get
            {
                if (!double.IsNaN(_minimum))
                {
                    return _minimum;
                }
                double min, max;
                GetRange(out min, out max);
                return min;
            }
            set { _minimum = value; Chart.Touch(Area.Owner); }
        }

        public double Maximum
        {
            get
            {
                if (!double.IsNaN(_maximum))
                {
                    return _maximum;
                }
                double min, max;
                GetRange(out min, out max);
                return max;
            }
            set { _maximum = value; Chart.Touch(Area.Owner); }
        }

        // The value set (0 = automatic), not the computed one.
        public double Interval
        {
            get { return _interval; }
            set { _interval = value; Chart.Touch(Area.Owner); }
        }

        public double IntervalOffset { get; set; }
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public AxisEnabled Enabled { get; set; }
        public bool IsMarginVisible { get; set; }
        public bool IsStartedFromZero { get; set; }
        public Color LineColor { get; set; }
        public string Title { get; set; }
        public Font TitleFont { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public LabelStyle LabelStyle { get; private set; }
        public Grid MajorGrid { get; private set; }
        public TickMark MajorTickMark { get; private set; }
        public TickMark MinorTickMark { get; private set; }
        public CustomLabelsCollection CustomLabels { get; private set; }
        public AxisScaleView ScaleView { get; private set; }
        public AxisScrollBar ScrollBar { get; private set; }

        // The pixel position of a value, in the chart's current layout (computed now, shown or not).
        public double ValueToPixelPosition(double axisValue)
        {
            Chart chart = Area.Owner;
            if (chart == null)
            {
                return 0.0;
            }
            RectangleF plot = ChartRenderer.GetPlotRectangle(chart, Area);
            return ToPixel(axisValue, plot, ScaleView.ViewMinimum, ScaleView.ViewMaximum);
        }

        internal bool IsHorizontal
        {
            get { return (AxisName == AxisName.X) != Area.IsSwapped; }
        }

        internal double ToPixel(double value, RectangleF plot, double viewMin, double viewMax)
        {
            double range = viewMax - viewMin;
            if (range <= 0 || double.IsNaN(range))
            {
                range = 1.0;
            }
            double pixel;
            if (IsHorizontal)
            {
                pixel = plot.Left + (value - viewMin) / range * plot.Width;
            }
            else
            {
                pixel = plot.Bottom - (value - viewMin) / range * plot.Height;
            }
            return double.IsNaN(pixel) ? -1e6 : Math.Max(-1e6, Math.Min(1e6, pixel));
        }

        internal double FromPixel(float pixel, RectangleF plot)
        {
            double viewMin = ScaleView.ViewMinimum, viewMax = ScaleView.ViewMaximum;
            double fraction = IsHorizontal ? (pixel - plot.Left) / plot.Width : (plot.Bottom - pixel) / plot.Height;
            return viewMin + fraction * (viewMax - viewMin);
        }

        // The series scaled on this axis.
        internal List<Series> GetSeries()
        {
            List<Series> list = Area.GetSeries();
            if (AxisName != AxisName.X)
            {
                AxisType type = AxisName == AxisName.Y2 ? AxisType.Secondary : AxisType.Primary;
                list.RemoveAll(s => s.YAxisType != type);
            }
            return list;
        }

        // Labels are dates when the value type of the axis' series is Time.
        internal bool IsDateTime
        {
            get
            {
                foreach (Series series in GetSeries())
                {
                    ChartValueType type = AxisName == AxisName.X ? series.XValueType : series.YValueType;
                    if (type == ChartValueType.Time)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        internal bool IsVisible
        {
            get
            {
                if (Enabled == AxisEnabled.False)
                {
                    return false;
                }
                if (AxisName == AxisName.Y2)
                {
                    return Enabled == AxisEnabled.True || GetSeries().Count > 0;
                }
                return true;
            }
        }

        // The data range on this axis: X values, or all Y values of non-empty points.
        private bool GetDataRange(out double min, out double max, out double spacing)
        {
            min = double.MaxValue;
            max = double.MinValue;
            spacing = double.MaxValue;
            bool any = false;
            foreach (Series series in GetSeries())
            {
                double previous = double.NaN;
                foreach (DataPoint point in series.Points.Items)
                {
                    if (AxisName == AxisName.X)
                    {
                        double x = point.XValue;
                        if (double.IsInfinity(x) || double.IsNaN(x))
                        {
                            continue;
                        }
                        min = Math.Min(min, x);
                        max = Math.Max(max, x);
                        any = true;
                        double gap = Math.Abs(x - previous);
                        if (gap > 0 && gap < spacing)
                        {
                            spacing = gap;
                        }
                        previous = x;
                    }
                    else if (!point.IsEmpty)
                    {
                        foreach (double y in point.YValues)
                        {
                            if (double.IsInfinity(y))
                            {
                                continue;
                            }
                            min = Math.Min(min, y);
                            max = Math.Max(max, y);
                            any = true;
                        }
                    }
                }
            }
            if (spacing == double.MaxValue)
            {
                spacing = 1.0;
            }
            return any;
        }

        // The minimum distance between X values (for column widths and margins).
        internal double GetPointSpacing()
        {
            double min, max, spacing;
            GetDataRange(out min, out max, out spacing);
            return spacing;
        }

        // Computed range: NaN ends are taken from the data, rounded to the interval, with margins.
        internal void GetRange(out double min, out double max)
        {
            min = _minimum;
            max = _maximum;
            if (!double.IsNaN(min) && !double.IsNaN(max))
            {
                return;
            }
            double dataMin, dataMax, spacing;
            bool hasData = GetDataRange(out dataMin, out dataMax, out spacing);
            if (!hasData)
            {
                dataMin = 0.0;
                dataMax = 1.0;
            }
            bool isDateTime = IsDateTime;
            if (AxisName != AxisName.X && IsStartedFromZero && !isDateTime)
            {
                dataMin = Math.Min(dataMin, 0.0);
                dataMax = Math.Max(dataMax, 0.0);
            }
            bool round = true;
            if (AxisName == AxisName.X)
            {
                if (IsMarginVisible && hasData)
                {
                    dataMin -= spacing;
                    dataMax += spacing;
                }
                else
                {
                    round = false;
                }
            }
            if (!double.IsNaN(min))
            {
                dataMin = min;
            }
            if (!double.IsNaN(max))
            {
                dataMax = max;
            }
            if (dataMax <= dataMin)
            {
                dataMin -= 1.0;
                dataMax += 1.0;
            }
            double interval = _interval > 0 ? _interval : AutoInterval(dataMin, dataMax, isDateTime);
            if (double.IsNaN(min))
            {
                min = round ? Math.Floor(dataMin / interval + 1e-9) * interval : dataMin;
            }
            if (double.IsNaN(max))
            {
                max = round ? Math.Ceiling(dataMax / interval - 1e-9) * interval : dataMax;
            }
            if (max <= min)
            {
                max = min + interval;
            }
        }

        // A 1/2/5 step giving about five intervals (in milliseconds for date-time axes).
        internal static double AutoInterval(double min, double max, bool isDateTime)
        {
            double unit = isDateTime ? 1.0 / 86400000.0 : 1.0;
            double range = (max - min) / unit;
            if (!(range > 0) || double.IsInfinity(range))
            {
                return unit;
            }
            double raw = range / 5.0;
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double step = power;
            foreach (double factor in new double[] { 1, 2, 5, 10 })
            {
                step = factor * power;
                if (step >= raw * 0.999)
                {
                    break;
                }
            }
            return step * unit;
        }

        // The interval used for drawing: an element's own interval, the axis', or an automatic one.
        internal double GetDrawInterval(double elementInterval, double viewMin, double viewMax)
        {
            if (elementInterval > 0)
            {
                return elementInterval;
            }
            if (_interval > 0)
            {
                return _interval;
            }
            return AutoInterval(viewMin, viewMax, IsDateTime);
        }

        // Positions in the view: from view minimum + offset every interval (auto: on multiples of the interval).
        internal List<double> GetPositions(double elementInterval, double elementOffset, double viewMin, double viewMax)
        {
            List<double> positions = new List<double>();
            double interval = GetDrawInterval(elementInterval, viewMin, viewMax);
            if (!(interval > 0) || double.IsInfinity(interval) || !(viewMax > viewMin))
            {
                return positions;
            }
            double count = (viewMax - viewMin) / interval;
            if (count > 500)
            {
                interval *= Math.Ceiling(count / 500);
            }
            double offset = !double.IsNaN(elementOffset) ? elementOffset : IntervalOffset;
            if (double.IsNaN(offset))
            {
                offset = 0.0;
            }
            double start = viewMin + offset;
            if (!(elementInterval > 0 || _interval > 0))
            {
                // automatic steps sit on multiples of the interval (counted from the day for dates, for precision)
                double origin = IsDateTime ? Math.Floor(viewMin) : 0.0;
                start = origin + Math.Ceiling((viewMin - origin) / interval - 1e-6) * interval + offset;
            }
            start -= Math.Floor((start - viewMin) / interval + 1e-6) * interval;
            double tolerance = interval * 1e-6;
            for (int i = 0; i < 1000; i++)
            {
                double value = start + i * interval;
                if (value > viewMax + tolerance)
                {
                    break;
                }
                positions.Add(value);
            }
            return positions;
        }

        internal string FormatLabel(double value, double interval)
        {
            string format = LabelStyle.Format ?? "";
            if (IsDateTime)
            {
                if (value < -657435.0 || value > 2958465.0)
                {
                    return "";
                }
                DateTime time = DateTime.FromOADate(value);
                return time.ToString(format.Length > 0 ? format : "HH:mm:ss");
            }
            // drop the floating point noise below the interval's precision
            if (interval > 0 && !double.IsInfinity(interval))
            {
                int digits = Math.Max(0, Math.Min(15, 2 - (int)Math.Floor(Math.Log10(interval))));
                value = Math.Round(value, digits);
            }
            if (Math.Abs(value) < 1e-12)
            {
                value = 0.0;
            }
            return format.Length > 0 ? value.ToString(format) : value.ToString("G");
        }
    }

    public class AxisScaleView
    {
        private readonly Axis _axis;
        private readonly Stack<double[]> _savedViews = new Stack<double[]>();
        private double _position = double.NaN;
        private double _size = double.NaN;
        internal DateTimeIntervalType SizeType = DateTimeIntervalType.Auto;

        internal AxisScaleView(Axis axis)
        {
            _axis = axis;
            Zoomable = true;
            SmallScrollSize = double.NaN;
            SmallScrollMinSize = 1.0;
        }

        public bool Zoomable { get; set; }
        public double SmallScrollSize { get; set; }
        public double SmallScrollMinSize { get; set; }

        public double Position
        {
            get { return _position; }
            set { _position = value; Chart.Touch(_axis.Area.Owner); }
        }

        public double Size
        {
            get { return _size; }
            set { _size = value; Chart.Touch(_axis.Area.Owner); }
        }

        public bool IsZoomed
        {
            get { return !double.IsNaN(_position) && !double.IsNaN(_size) && _size > 0; }
        }

        public double ViewMinimum
        {
            get { return IsZoomed ? _position : _axis.Minimum; }
        }

        public double ViewMaximum
        {
            get { return IsZoomed ? _position + _size : _axis.Maximum; }
        }

        // Programmatic zoom: no event.
        public void Zoom(double viewStart, double viewEnd)
        {
            _position = viewStart;
            _size = viewEnd - viewStart;
            SizeType = DateTimeIntervalType.Number;
            Chart.Touch(_axis.Area.Owner);
        }

        // Back to the view saved before the last user zoom, or to no zoom at all.
        public void ZoomReset()
        {
            if (_savedViews.Count > 0)
            {
                double[] view = _savedViews.Pop();
                _position = view[0];
                _size = view[1];
            }
            else
            {
                _position = double.NaN;
                _size = double.NaN;
            }
            SizeType = IsZoomed ? DateTimeIntervalType.Number : DateTimeIntervalType.Auto;
            Chart.Touch(_axis.Area.Owner);
        }

        public void Scroll(double newPosition)
        {
            _position = newPosition;
            Chart.Touch(_axis.Area.Owner);
        }

        // A zoom made by the user: the view before it is kept for ZoomReset.
        internal void UserZoom(double viewStart, double viewEnd)
        {
            _savedViews.Push(new double[] { _position, _size });
            Zoom(viewStart, viewEnd);
        }

        internal void ResetAll()
        {
            _savedViews.Clear();
            ZoomReset();
        }
    }
}
