// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting) for Mono:
// the Chart control itself (its collections, painting through the renderer, SaveImage) and the
// user's mouse work on it: range selection with the cursors, the zoom that follows it, scroll bars.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private Color _backColor = Color.White;
        private bool _isInitializing;
        private bool _isRepaintPending;

        // mouse state: the area being selected in, or the scroll bar being dragged
        private ChartArea _selectionArea;
        private Axis _scrollAxis;
        private float _scrollGrip;

        public Chart()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            Series = new SeriesCollection(this);
            ChartAreas = new ChartAreaCollection(this);
            Legends = new LegendCollection(this);
            Titles = new TitleCollection(this);
            Images = new NamedImagesCollection(this);
        }

        public SeriesCollection Series { get; private set; }
        public ChartAreaCollection ChartAreas { get; private set; }
        public LegendCollection Legends { get; private set; }
        public TitleCollection Titles { get; private set; }
        public NamedImagesCollection Images { get; private set; }
        public ChartColorPalette Palette { get; set; }

        /// <summary>
        /// Only these two events exist here; MS Chart also raises SelectionRangeChanging,
        /// AxisViewChanging, CursorPositionChanging and CursorPositionChanged, none of which this
        /// control has.
        /// </summary>
        public event EventHandler<CursorEventArgs> SelectionRangeChanged;
        public event EventHandler<ViewEventArgs> AxisViewChanged;

        // The chart's own colour (white by default); Empty does not take the parent's colour.
        public override Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; Changed(); }
        }

        public void BeginInit()
        {
            _isInitializing = true;
        }

        public void EndInit()
        {
            _isInitializing = false;
            Changed();
        }

        // Renders the chart off-screen at the control's size (png; bmp; emf is written as png bytes, as Bitmap.Save does under Mono).
        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            // Every format except Bmp (Jpeg, Gif and Tiff among them) is saved as PNG here,
            // whereas MS Chart writes each ChartImageFormat in its own encoding.
            using (Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    ChartRenderer.Draw(this, graphics, bitmap.Size);
                }
                bitmap.Save(imageFileName, format == ChartImageFormat.Bmp ? ImageFormat.Bmp : ImageFormat.Png);
            }
        }

        internal static void Touch(Chart chart)
        {
            if (chart != null)
            {
                chart.Changed();
            }
        }

        internal static void Touch(Series series)
        {
            if (series != null)
            {
                Touch(series.Owner);
            }
        }

        internal void Changed()
        {
            // one repaint for a run of changes (AddXY point by point)
            if (!_isInitializing && !_isRepaintPending && IsHandleCreated)
            {
                _isRepaintPending = true;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            _isRepaintPending = false;
            ChartRenderer.Draw(this, e.Graphics, ClientSize);
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            foreach (ChartArea area in ChartAreas.Items)
            {
                if (HandleScrollBarDown(area, e.Location))
                {
                    return;
                }
            }
            foreach (ChartArea area in ChartAreas.Items)
            {
                RectangleF plot = ChartRenderer.GetPlotRectangle(this, area);
                if (!plot.Contains(e.Location))
                {
                    continue;
                }
                foreach (Cursor cursor in new Cursor[] { area.CursorX, area.CursorY })
                {
                    double value = SnappedValue(cursor, e.Location, plot);
                    if (cursor.IsUserEnabled)
                    {
                        cursor.Position = value;
                    }
                    if (cursor.IsUserSelectionEnabled)
                    {
                        cursor.SelectionStart = value;
                        cursor.SelectionEnd = value;
                        _selectionArea = area;
                    }
                }
                Invalidate();
                return;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_scrollAxis != null)
            {
                DragScrollBar(e.Location);
            }
            if (_selectionArea == null)
            {
                return;
            }
            RectangleF plot = ChartRenderer.GetPlotRectangle(this, _selectionArea);
            foreach (Cursor cursor in new Cursor[] { _selectionArea.CursorX, _selectionArea.CursorY })
            {
                double value = SnappedValue(cursor, e.Location, plot);
                if (cursor.IsUserEnabled)
                {
                    cursor.Position = value;
                }
                if (cursor.IsUserSelectionEnabled)
                {
                    cursor.SelectionEnd = value;
                }
            }
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_scrollAxis != null)
            {
                Axis axis = _scrollAxis;
                _scrollAxis = null;
                RaiseAxisViewChanged(axis);
            }
            ChartArea area = _selectionArea;
            _selectionArea = null;
            if (area == null)
            {
                return;
            }
            foreach (Cursor cursor in new Cursor[] { area.CursorX, area.CursorY })
            {
                if (!cursor.IsUserSelectionEnabled || double.IsNaN(cursor.SelectionStart) || double.IsNaN(cursor.SelectionEnd))
                {
                    continue;
                }
                double start = cursor.SelectionStart, end = cursor.SelectionEnd;
                EventHandler<CursorEventArgs> handler = SelectionRangeChanged;
                if (handler != null)
                {
                    handler(this, new CursorEventArgs(cursor.Axis, start, end));
                }
                // built-in zoom of a zoomable axis to the selected range
                AxisScaleView view = cursor.Axis.ScaleView;
                if (view.Zoomable && start != end)
                {
                    view.UserZoom(Math.Min(start, end), Math.Max(start, end));
                    cursor.SelectionStart = double.NaN;
                    cursor.SelectionEnd = double.NaN;
                    RaiseAxisViewChanged(cursor.Axis);
                }
            }
            Invalidate();
        }

        // Value under the mouse on the cursor's axis, snapped to its interval and kept inside the view.
        private static double SnappedValue(Cursor cursor, Point location, RectangleF plot)
        {
            Axis axis = cursor.Axis;
            double value = cursor.Snap(axis.FromPixel(axis.IsHorizontal ? location.X : location.Y, plot));
            double viewMin = axis.ScaleView.ViewMinimum, viewMax = axis.ScaleView.ViewMaximum;
            return Math.Max(viewMin, Math.Min(viewMax, value));
        }

        // A press on a scroll bar: the reset button, a page left/right of the thumb, or a grip on the thumb.
        private bool HandleScrollBarDown(ChartArea area, Point location)
        {
            foreach (Axis axis in new Axis[] { area.AxisX, area.AxisY })
            {
                ScrollBarParts parts = ChartRenderer.GetScrollBar(this, axis);
                if (parts == null || !parts.Bar.Contains(location))
                {
                    continue;
                }
                AxisScaleView view = axis.ScaleView;
                if (parts.ResetButton.Contains(location))
                {
                    view.ResetAll();
                    RaiseAxisViewChanged(axis);
                }
                else if (parts.Thumb.Contains(location))
                {
                    _scrollAxis = axis;
                    _scrollGrip = axis.IsHorizontal ? location.X - parts.Thumb.Left : location.Y - parts.Thumb.Top;
                }
                else
                {
                    float along = axis.IsHorizontal ? location.X : location.Y;
                    float thumbStart = axis.IsHorizontal ? parts.Thumb.Left : parts.Thumb.Top;
                    bool forward = (along > thumbStart) == axis.IsHorizontal;
                    ScrollTo(axis, view.Position + (forward ? view.Size : -view.Size));
                    RaiseAxisViewChanged(axis);
                }
                return true;
            }
            return false;
        }

        private void DragScrollBar(Point location)
        {
            ScrollBarParts parts = ChartRenderer.GetScrollBar(this, _scrollAxis);
            if (parts == null)
            {
                return;
            }
            Axis axis = _scrollAxis;
            double min = axis.Minimum, max = axis.Maximum;
            float along, length, thumbLength = axis.IsHorizontal ? parts.Thumb.Width : parts.Thumb.Height;
            if (axis.IsHorizontal)
            {
                along = location.X - _scrollGrip - parts.Track.Left;
                length = parts.Track.Width - thumbLength;
            }
            else
            {
                // vertical bars run upwards: the thumb's bottom edge marks the view minimum
                along = parts.Track.Bottom - (location.Y - _scrollGrip + thumbLength);
                length = parts.Track.Height - thumbLength;
            }
            if (length <= 0)
            {
                return;
            }
            ScrollTo(axis, min + along / length * (max - min - axis.ScaleView.Size));
        }

        // Scrolls inside the axis range, on SmallScrollSize steps when set.
        private void ScrollTo(Axis axis, double position)
        {
            AxisScaleView view = axis.ScaleView;
            double step = !double.IsNaN(view.SmallScrollSize) && view.SmallScrollSize > 0 ? view.SmallScrollSize : 0.0;
            if (step > 0)
            {
                position = axis.Minimum + Math.Round((position - axis.Minimum) / step) * step;
            }
            position = Math.Max(axis.Minimum, Math.Min(axis.Maximum - view.Size, position));
            view.Scroll(position);
        }

        private void RaiseAxisViewChanged(Axis axis)
        {
            Invalidate();
            EventHandler<ViewEventArgs> handler = AxisViewChanged;
            if (handler != null)
            {
                handler(this, new ViewEventArgs(axis.Area, axis.ScaleView.SizeType));
            }
        }
    }
}
