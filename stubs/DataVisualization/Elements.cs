// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting) for Mono:
// the chart elements (series and data points, chart areas and their positions, cursors,
// axis styling parts, legend, title, named image) and the event arguments.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class DataPoint
    {
        /// <summary>
        /// YValues is an internal field in this stub, while MS Chart exposes DataPoint.YValues as a
        /// public property.
        /// </summary>
        internal double[] YValues;
        /// <summary>
        /// IsEmpty is an internal field here, while MS Chart's DataPoint has a public IsEmpty
        /// property that can be read and set.
        /// </summary>
        internal bool IsEmpty;
        private Color _color = Color.Empty;
        internal Series Owner;

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new double[] { yValue };
            IsEmpty = double.IsNaN(yValue);
            if (IsEmpty)
            {
                YValues[0] = 0.0;
            }
        }

        /// <summary>
        /// This constructor is internal in the stub, while MS Chart offers a public DataPoint
        /// constructor that takes an X value and an array of Y values.
        /// </summary>
        internal DataPoint(double xValue, double[] yValues)
        {
            XValue = xValue;
            YValues = yValues;
            for (int i = 0; i < yValues.Length; i++)
            {
                if (double.IsNaN(yValues[i]))
                {
                    IsEmpty = true;
                    yValues[i] = 0.0;
                }
            }
        }

        public double XValue { get; private set; }

        public Color Color
        {
            get { return _color; }
            set { _color = value; Chart.Touch(Owner); }
        }
    }

    public class Series
    {
        private readonly Dictionary<string, string> _customProperties = new Dictionary<string, string>();
        private string _chartArea = "";
        private SeriesChartType _chartType = SeriesChartType.Column;
        private Color _color = Color.Empty;
        internal Chart Owner;

        public Series()
        {
            Name = "";
            LegendText = "";
            Points = new DataPointCollection(this);
            BorderWidth = 1;
            BorderDashStyle = ChartDashStyle.Solid;
            MarkerStyle = MarkerStyle.None;
            MarkerSize = 5;
            MarkerColor = Color.Empty;
            IsVisibleInLegend = true;
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public string ChartArea
        {
            get { return _chartArea; }
            set { _chartArea = value ?? ""; Chart.Touch(Owner); }
        }

        public SeriesChartType ChartType
        {
            get { return _chartType; }
            set { _chartType = value; Chart.Touch(Owner); }
        }

        public DataPointCollection Points { get; private set; }

        public Color Color
        {
            get { return _color; }
            set { _color = value; Chart.Touch(Owner); }
        }

        public int BorderWidth { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; }
        public Color MarkerColor { get; set; }
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public AxisType YAxisType { get; set; }
        public bool IsVisibleInLegend { get; set; }
        public string LegendText { get; set; }

        public void SetCustomProperty(string name, string propertyValue)
        {
            this[name] = propertyValue;
        }

        public string this[string name]
        {
            get
            {
                string value;
                return _customProperties.TryGetValue(name, out value) ? value : "";
            }
            set
            {
                _customProperties[name] = value;
                Chart.Touch(Owner);
            }
        }

        // A custom property read as a number; the programs write them with double.ToString() in the current culture.
        internal double GetCustomNumber(string name, double defaultValue)
        {
            string text = this[name];
            double value;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ||
                double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }
    }

    public class ElementPosition
    {
        private float _x, _y, _width, _height;

        public ElementPosition()
        {
            Auto = true;
        }

        public bool Auto { get; set; }
        public float X { get { return _x; } set { _x = value; Auto = false; } }
        public float Y { get { return _y; } set { _y = value; Auto = false; } }
        public float Width { get { return _width; } set { _width = value; Auto = false; } }
        public float Height { get { return _height; } set { _height = value; Auto = false; } }

        // The rectangle this position takes in a parent rectangle (values are percentages).
        internal RectangleF Apply(RectangleF parent)
        {
            return new RectangleF(parent.X + parent.Width * _x / 100f, parent.Y + parent.Height * _y / 100f,
                parent.Width * _width / 100f, parent.Height * _height / 100f);
        }
    }

    public class ChartArea
    {
        private string _backImage = "";
        private Color _backColor = Color.Empty;
        internal Chart Owner;

        public ChartArea()
        {
            Name = "";
            AxisX = new Axis(this, AxisName.X);
            AxisY = new Axis(this, AxisName.Y);
            AxisY2 = new Axis(this, AxisName.Y2);
            CursorX = new Cursor(AxisX);
            CursorY = new Cursor(AxisY);
            Position = new ElementPosition();
            InnerPlotPosition = new ElementPosition();
        }

        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        public Cursor CursorX { get; private set; }
        public Cursor CursorY { get; private set; }
        public ElementPosition Position { get; private set; }
        public ElementPosition InnerPlotPosition { get; private set; }
        public ChartImageWrapMode BackImageWrapMode { get; set; }

        public Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Chart.Touch(Owner); }
        }

        public string BackImage
        {
            get { return _backImage; }
            set { _backImage = value ?? ""; Chart.Touch(Owner); }
        }

        // The series drawn in this area: those naming it, and those naming no (known) area when it is the first.
        internal List<Series> GetSeries()
        {
            List<Series> list = new List<Series>();
            if (Owner == null)
            {
                return list;
            }
            bool isFirst = Owner.ChartAreas.Count > 0 && Owner.ChartAreas[0] == this;
            foreach (Series series in Owner.Series.Items)
            {
                if (series.ChartArea == Name || (isFirst && Owner.ChartAreas.FindByName(series.ChartArea) == null))
                {
                    list.Add(series);
                }
            }
            return list;
        }

        // Bar-type series (RangeBar) turn the area: X vertical, Y horizontal.
        internal bool IsSwapped
        {
            get
            {
                foreach (Series series in GetSeries())
                {
                    if (series.ChartType == SeriesChartType.RangeBar)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }

    public class Cursor
    {
        private double _selectionStart = double.NaN;
        private double _selectionEnd = double.NaN;
        internal readonly Axis Axis;
        /// <summary>
        /// Position is an internal field in this stub, while MS Chart exposes Cursor.Position as a
        /// public property.
        /// </summary>
        internal double Position = double.NaN;

        internal Cursor(Axis axis)
        {
            Axis = axis;
            Interval = 1.0;
            LineColor = Color.Red;
            LineDashStyle = ChartDashStyle.Solid;
            SelectionColor = Color.LightGray;
        }

        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public Color LineColor { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
        public Color SelectionColor { get; set; }

        public double SelectionStart
        {
            get { return _selectionStart; }
            set { _selectionStart = value; Chart.Touch(Axis.Area.Owner); }
        }

        public double SelectionEnd
        {
            get { return _selectionEnd; }
            set { _selectionEnd = value; Chart.Touch(Axis.Area.Owner); }
        }

        // A value snapped to Interval/IntervalOffset.
        internal double Snap(double value)
        {
            if (Interval > 0 && !double.IsNaN(Interval) && !double.IsInfinity(Interval))
            {
                double offset = double.IsNaN(IntervalOffset) ? 0.0 : IntervalOffset;
                return offset + Math.Round((value - offset) / Interval) * Interval;
            }
            return value;
        }
    }

    public class Grid
    {
        internal Grid(bool enabled)
        {
            Enabled = enabled;
            LineColor = Color.Black;
            Interval = double.NaN;
            IntervalOffset = double.NaN;
        }

        public bool Enabled { get; set; }
        public Color LineColor { get; set; }
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
    }

    public class TickMark : Grid
    {
        internal TickMark(bool enabled) : base(enabled)
        {
            Size = 1f;
        }

        public float Size { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
    }

    public class LabelStyle
    {
        internal LabelStyle()
        {
            Enabled = true;
            Font = new Font("Microsoft Sans Serif", 8f);
            Format = "";
            Interval = double.NaN;
        }

        public bool Enabled { get; set; }
        public Font Font { get; set; }
        public string Format { get; set; }
        public double Interval { get; set; }
        public int Angle { get; set; }
    }

    public class AxisScrollBar
    {
        internal AxisScrollBar()
        {
            Enabled = true;
            IsPositionedInside = true;
            Size = 14;
            ButtonStyle = ScrollBarButtonStyles.All;
            BackColor = Color.White;
            ButtonColor = Color.LightGray;
            LineColor = Color.Black;
        }

        public bool Enabled { get; set; }
        public Color BackColor { get; set; }
        public Color ButtonColor { get; set; }
        public Color LineColor { get; set; }
        public bool IsPositionedInside { get; set; }
        public double Size { get; set; }
        public ScrollBarButtonStyles ButtonStyle { get; set; }
    }

    public class Legend
    {
        public Legend()
        {
            Name = "";
            Docking = Docking.Right;
        }

        /// <summary>
        /// Name is internal in this stub, while MS Chart's Legend has a public Name property.
        /// </summary>
        internal string Name { get; set; }
        public Docking Docking { get; set; }
    }

    public class Title
    {
        /// <summary>
        /// This constructor is internal in the stub, while MS Chart's Title has public
        /// constructors, including one that takes the text.
        /// </summary>
        internal Title(string text)
        {
            Text = text;
            Font = new Font("Microsoft Sans Serif", 8f);
        }

        public string Text { get; set; }
        public Font Font { get; set; }
    }

    public class NamedImage
    {
        public NamedImage(string name, Image image)
        {
            Name = name;
            Image = image;
        }

        /// <summary>
        /// Name can only be read inside the stub, while MS Chart's NamedImage has a public Name
        /// that can be read and set.
        /// </summary>
        internal string Name { get; private set; }
        public Image Image { get; set; }
    }

    public class CursorEventArgs : EventArgs
    {
        internal CursorEventArgs(Axis axis, double newSelectionStart, double newSelectionEnd)
        {
            Axis = axis;
            NewSelectionStart = newSelectionStart;
            NewSelectionEnd = newSelectionEnd;
        }

        public Axis Axis { get; private set; }
        public double NewSelectionStart { get; private set; }
        public double NewSelectionEnd { get; private set; }
    }

    public class ViewEventArgs : EventArgs
    {
        internal ViewEventArgs(ChartArea chartArea, DateTimeIntervalType newSizeType)
        {
            ChartArea = chartArea;
            NewSizeType = newSizeType;
        }

        public ChartArea ChartArea { get; private set; }
        public DateTimeIntervalType NewSizeType { get; private set; }
    }
}
