// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting) for Mono:
// layout and plain System.Drawing rendering, the same for the screen (OnPaint, DrawToBitmap) and
// SaveImage: titles, legend, chart areas with back colour/image, grid, series, cursors, axes, scroll bars.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    internal class ScrollBarParts
    {
        internal RectangleF Bar;
        internal RectangleF ResetButton;
        internal RectangleF Track;
        internal RectangleF Thumb;
    }

    // One axis as it is drawn now: its view, labels and their largest size.
    internal class AxisPaint
    {
        internal Axis Axis;
        internal double Min;
        internal double Max;
        internal bool Visible;
        internal readonly List<KeyValuePair<double, string>> Labels = new List<KeyValuePair<double, string>>();
        internal SizeF LabelSize;
        internal float TitleHeight;
        internal float TickSize;
        internal float ScrollBarSize;

        internal AxisPaint(Axis axis, Graphics graphics, Size chartSize)
        {
            Axis = axis;
            Min = axis.ScaleView.ViewMinimum;
            Max = axis.ScaleView.ViewMaximum;
            Visible = axis.IsVisible;
            if (!Visible)
            {
                return;
            }
            TickSize = axis.MajorTickMark.Enabled ? Math.Max(2f, axis.MajorTickMark.Size * chartSize.Height / 100f) : 0f;
            if (axis.LabelStyle.Enabled)
            {
                if (axis.CustomLabels.Items.Count > 0)
                {
                    foreach (CustomLabel label in axis.CustomLabels.Items)
                    {
                        double middle = (label.FromPosition + label.ToPosition) / 2;
                        if (middle >= Min && middle <= Max)
                        {
                            Labels.Add(new KeyValuePair<double, string>(middle, label.Text));
                        }
                    }
                }
                else
                {
                    double interval = axis.GetDrawInterval(axis.LabelStyle.Interval, Min, Max);
                    foreach (double value in axis.GetPositions(axis.LabelStyle.Interval, double.NaN, Min, Max))
                    {
                        Labels.Add(new KeyValuePair<double, string>(value, axis.FormatLabel(value, interval)));
                    }
                }
                foreach (KeyValuePair<double, string> label in Labels)
                {
                    SizeF size = graphics.MeasureString(label.Value, axis.LabelStyle.Font);
                    LabelSize = new SizeF(Math.Max(LabelSize.Width, size.Width), Math.Max(LabelSize.Height, size.Height));
                }
            }
            if (!string.IsNullOrEmpty(axis.Title))
            {
                TitleHeight = graphics.MeasureString(axis.Title, axis.TitleFont).Height + 2;
            }
            if (axis.ScaleView.IsZoomed && axis.ScrollBar.Enabled && !axis.ScrollBar.IsPositionedInside)
            {
                ScrollBarSize = (float)axis.ScrollBar.Size;
            }
        }

        // Room the axis takes beside the plot.
        internal float Depth
        {
            get
            {
                if (!Visible)
                {
                    return 0f;
                }
                float labelDepth = Axis.IsHorizontal ? LabelSize.Height : LabelSize.Width;
                return TickSize + labelDepth + TitleHeight + ScrollBarSize + 4f;
            }
        }
    }

    internal static class ChartRenderer
    {
        private static readonly Color[] PaletteColors =
        {
            Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10),
            Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105)
        };

        private class Layout
        {
            internal readonly List<KeyValuePair<Title, RectangleF>> Titles = new List<KeyValuePair<Title, RectangleF>>();
            internal readonly List<Series> LegendItems = new List<Series>();
            internal RectangleF LegendRect;
            internal readonly Dictionary<ChartArea, RectangleF> Plots = new Dictionary<ChartArea, RectangleF>();
            internal readonly Dictionary<ChartArea, AxisPaint[]> Axes = new Dictionary<ChartArea, AxisPaint[]>();
        }

        internal static RectangleF GetPlotRectangle(Chart chart, ChartArea area)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Layout layout = MakeLayout(chart, graphics, chart.ClientSize);
                RectangleF plot;
                return layout.Plots.TryGetValue(area, out plot) ? plot : RectangleF.Empty;
            }
        }

        internal static ScrollBarParts GetScrollBar(Chart chart, Axis axis)
        {
            if (!axis.ScaleView.IsZoomed || !axis.ScrollBar.Enabled || axis.AxisName == AxisName.Y2)
            {
                return null;
            }
            return GetScrollBar(axis, GetPlotRectangle(chart, axis.Area));
        }

        private static ScrollBarParts GetScrollBar(Axis axis, RectangleF plot)
        {
            float size = (float)axis.ScrollBar.Size;
            bool inside = axis.ScrollBar.IsPositionedInside;
            ScrollBarParts parts = new ScrollBarParts();
            if (axis.IsHorizontal)
            {
                parts.Bar = new RectangleF(plot.Left, inside ? plot.Bottom - size : plot.Bottom + 1, plot.Width, size);
                parts.ResetButton = new RectangleF(parts.Bar.Left, parts.Bar.Top, size, size);
                parts.Track = new RectangleF(parts.Bar.Left + size, parts.Bar.Top, parts.Bar.Width - size, size);
            }
            else
            {
                parts.Bar = new RectangleF(inside ? plot.Left : plot.Left - size - 1, plot.Top, size, plot.Height);
                parts.ResetButton = new RectangleF(parts.Bar.Left, parts.Bar.Bottom - size, size, size);
                parts.Track = new RectangleF(parts.Bar.Left, parts.Bar.Top, size, parts.Bar.Height - size);
            }
            double min = axis.Minimum, max = axis.Maximum, range = max - min;
            AxisScaleView view = axis.ScaleView;
            double fraction = range > 0 ? Math.Max(0.02, Math.Min(1.0, view.Size / range)) : 1.0;
            double start = range - view.Size > 0 ? Math.Max(0.0, Math.Min(1.0, (view.Position - min) / (range - view.Size))) : 0.0;
            if (axis.IsHorizontal)
            {
                float length = (float)(parts.Track.Width * fraction);
                parts.Thumb = new RectangleF(parts.Track.Left + (float)(start * (parts.Track.Width - length)), parts.Track.Top, length, size);
            }
            else
            {
                float length = (float)(parts.Track.Height * fraction);
                parts.Thumb = new RectangleF(parts.Track.Left, parts.Track.Bottom - length - (float)(start * (parts.Track.Height - length)), size, length);
            }
            return parts;
        }

        private static Layout MakeLayout(Chart chart, Graphics graphics, Size size)
        {
            Layout layout = new Layout();
            RectangleF whole = new RectangleF(0, 0, size.Width, size.Height);
            float top = 0f;
            foreach (Title title in chart.Titles.Items)
            {
                if (string.IsNullOrEmpty(title.Text))
                {
                    continue;
                }
                float height = graphics.MeasureString(title.Text, title.Font).Height + 4;
                layout.Titles.Add(new KeyValuePair<Title, RectangleF>(title, new RectangleF(0, top, size.Width, height)));
                top += height;
            }
            RectangleF free = new RectangleF(0, top, size.Width, Math.Max(1f, size.Height - top));

            if (chart.Legends.Items.Count > 0)
            {
                float width = 0f, height = 8f;
                foreach (Series series in chart.Series.Items)
                {
                    if (series.IsVisibleInLegend)
                    {
                        layout.LegendItems.Add(series);
                        SizeF textSize = graphics.MeasureString(LegendText(series), SystemFonts.DefaultFont);
                        width = Math.Max(width, textSize.Width);
                        height += textSize.Height + 2;
                    }
                }
                if (layout.LegendItems.Count > 0)
                {
                    width += 36f;
                    // The legend always sits at the top right, just below the titles, because
                    // Legend.Docking is never read here; MS Chart places the legend on the side
                    // that Docking names.
                    layout.LegendRect = new RectangleF(size.Width - width - 6, top + 6, width, height);
                    free.Width = Math.Max(1f, free.Width - width - 10);
                }
            }

            List<ChartArea> autoAreas = chart.ChartAreas.Items.FindAll(a => a.Position.Auto);
            int autoIndex = 0;
            foreach (ChartArea area in chart.ChartAreas.Items)
            {
                RectangleF areaRect;
                if (area.Position.Auto)
                {
                    float slice = free.Height / autoAreas.Count;
                    areaRect = new RectangleF(free.Left, free.Top + slice * autoIndex, free.Width, slice);
                    autoIndex++;
                }
                else
                {
                    areaRect = area.Position.Apply(whole);
                }

                bool swapped = area.IsSwapped;
                AxisPaint x = new AxisPaint(area.AxisX, graphics, size);
                AxisPaint y = new AxisPaint(area.AxisY, graphics, size);
                AxisPaint y2 = new AxisPaint(area.AxisY2, graphics, size);
                if (swapped)
                {
                    y2.Visible = false;
                }
                layout.Axes[area] = new AxisPaint[] { x, y, y2 };

                layout.Plots[area] = MakePlot(area, areaRect, x, y, y2);
            }
            return layout;
        }

        private static RectangleF MakePlot(ChartArea area, RectangleF areaRect, AxisPaint x, AxisPaint y, AxisPaint y2)
        {
            bool swapped = area.IsSwapped;
            if (!area.InnerPlotPosition.Auto)
            {
                return area.InnerPlotPosition.Apply(areaRect);
            }
            AxisPaint bottom = swapped ? y : x, left = swapped ? x : y;
            float leftDepth = left.Depth + 4f;
            float bottomDepth = bottom.Depth + 4f;
            float rightDepth = y2.Visible ? y2.Depth + 4f : Math.Max(10f, bottom.LabelSize.Width / 2 + 4f);
            float topDepth = Math.Max(8f, left.LabelSize.Height / 2 + 4f);
            return new RectangleF(areaRect.Left + leftDepth, areaRect.Top + topDepth,
                Math.Max(1f, areaRect.Width - leftDepth - rightDepth), Math.Max(1f, areaRect.Height - topDepth - bottomDepth));
        }

        private static string LegendText(Series series)
        {
            return string.IsNullOrEmpty(series.LegendText) ? series.Name : series.LegendText;
        }

        internal static void Draw(Chart chart, Graphics graphics, Size size)
        {
            graphics.SmoothingMode = SmoothingMode.None;
            Color back = chart.BackColor;
            graphics.Clear(back.IsEmpty || back.A == 0 ? Color.White : back);
            if (size.Width <= 0 || size.Height <= 0)
            {
                return;
            }
            Layout layout = MakeLayout(chart, graphics, size);
            foreach (ChartArea area in chart.ChartAreas.Items)
            {
                DrawArea(chart, graphics, area, layout.Plots[area], layout.Axes[area]);
            }
            DrawLegend(chart, graphics, layout);
            foreach (KeyValuePair<Title, RectangleF> title in layout.Titles)
            {
                using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    graphics.DrawString(title.Key.Text, title.Key.Font, Brushes.Black, title.Value, format);
                }
            }
        }

        private static void DrawArea(Chart chart, Graphics graphics, ChartArea area, RectangleF plot, AxisPaint[] axes)
        {
            if (!area.BackColor.IsEmpty && area.BackColor.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(area.BackColor))
                {
                    graphics.FillRectangle(brush, plot);
                }
            }
            if (!string.IsNullOrEmpty(area.BackImage))
            {
                NamedImage named = chart.Images.FindByName(area.BackImage);
                if (named != null && named.Image != null)
                {
                    // The image is always stretched over the plot because BackImageWrapMode is
                    // never read here; MS Chart tiles it when the mode is Tile. A BackImage that
                    // matches no NamedImage draws nothing here, while MS Chart also accepts an
                    // image file name.
                    graphics.DrawImage(named.Image, plot);
                }
            }

            foreach (AxisPaint axis in axes)
            {
                if (axis.Visible && axis.Axis.MajorGrid.Enabled)
                {
                    using (Pen pen = new Pen(axis.Axis.MajorGrid.LineColor))
                    {
                        foreach (double value in axis.Axis.GetPositions(axis.Axis.MajorGrid.Interval, axis.Axis.MajorGrid.IntervalOffset, axis.Min, axis.Max))
                        {
                            float pixel = (float)axis.Axis.ToPixel(value, plot, axis.Min, axis.Max);
                            if (axis.Axis.IsHorizontal)
                            {
                                graphics.DrawLine(pen, pixel, plot.Top, pixel, plot.Bottom);
                            }
                            else
                            {
                                graphics.DrawLine(pen, plot.Left, pixel, plot.Right, pixel);
                            }
                        }
                    }
                }
            }

            GraphicsState state = graphics.Save();
            graphics.SetClip(plot);
            int index = 0;
            double spacing = area.AxisX.GetPointSpacing();
            foreach (Series series in area.GetSeries())
            {
                Color color = series.Color.IsEmpty ? PaletteColors[index % PaletteColors.Length] : series.Color;
                index++;
                Axis yAxis = series.YAxisType == AxisType.Secondary ? area.AxisY2 : area.AxisY;
                AxisPaint xPaint = axes[0], yPaint = series.YAxisType == AxisType.Secondary ? axes[2] : axes[1];
                SeriesPainter painter = new SeriesPainter(graphics, plot, area.AxisX, xPaint.Min, xPaint.Max, yAxis, yPaint.Min, yPaint.Max, area.IsSwapped, spacing);
                painter.Draw(series, color);
            }
            DrawCursors(graphics, area, plot, axes);
            graphics.Restore(state);

            foreach (AxisPaint axis in axes)
            {
                DrawAxis(graphics, axis, plot);
            }
        }

        private static void DrawCursors(Graphics graphics, ChartArea area, RectangleF plot, AxisPaint[] axes)
        {
            RectangleF selection = plot;
            bool any = false;
            foreach (Cursor cursor in new Cursor[] { area.CursorX, area.CursorY })
            {
                if (double.IsNaN(cursor.SelectionStart) || double.IsNaN(cursor.SelectionEnd) || cursor.SelectionStart == cursor.SelectionEnd)
                {
                    continue;
                }
                AxisPaint paint = cursor == area.CursorX ? axes[0] : axes[1];
                float a = (float)cursor.Axis.ToPixel(cursor.SelectionStart, plot, paint.Min, paint.Max);
                float b = (float)cursor.Axis.ToPixel(cursor.SelectionEnd, plot, paint.Min, paint.Max);
                if (cursor.Axis.IsHorizontal)
                {
                    selection = RectangleF.FromLTRB(Math.Min(a, b), selection.Top, Math.Max(a, b), selection.Bottom);
                }
                else
                {
                    selection = RectangleF.FromLTRB(selection.Left, Math.Min(a, b), selection.Right, Math.Max(a, b));
                }
                any = true;
            }
            if (any)
            {
                Color color = area.CursorX.SelectionColor;
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, color.R, color.G, color.B)))
                {
                    graphics.FillRectangle(brush, selection);
                }
            }
            foreach (Cursor cursor in new Cursor[] { area.CursorX, area.CursorY })
            {
                if (!cursor.IsUserEnabled || double.IsNaN(cursor.Position))
                {
                    continue;
                }
                AxisPaint paint = cursor == area.CursorX ? axes[0] : axes[1];
                float pixel = (float)cursor.Axis.ToPixel(cursor.Position, plot, paint.Min, paint.Max);
                using (Pen pen = new Pen(cursor.LineColor))
                {
                    pen.DashStyle = SeriesPainter.ToDashStyle(cursor.LineDashStyle);
                    if (cursor.Axis.IsHorizontal)
                    {
                        graphics.DrawLine(pen, pixel, plot.Top, pixel, plot.Bottom);
                    }
                    else
                    {
                        graphics.DrawLine(pen, plot.Left, pixel, plot.Right, pixel);
                    }
                }
            }
        }

        private static void DrawAxis(Graphics graphics, AxisPaint paint, RectangleF plot)
        {
            if (!paint.Visible)
            {
                return;
            }
            Axis axis = paint.Axis;
            bool horizontal = axis.IsHorizontal;
            bool secondary = axis.AxisName == AxisName.Y2;
            // the side the axis is drawn on, and the direction away from the plot
            float baseLine = horizontal ? plot.Bottom : (secondary ? plot.Right : plot.Left);
            float outward = secondary ? 1f : (horizontal ? 1f : -1f);

            if (!axis.LineColor.IsEmpty && axis.LineColor.A > 0)
            {
                using (Pen pen = new Pen(axis.LineColor))
                {
                    if (horizontal)
                    {
                        graphics.DrawLine(pen, plot.Left, baseLine, plot.Right, baseLine);
                    }
                    else
                    {
                        graphics.DrawLine(pen, baseLine, plot.Top, baseLine, plot.Bottom);
                    }
                }
            }

            float offset = paint.ScrollBarSize;
            DrawTicks(graphics, paint, axis.MajorTickMark, plot, baseLine + outward * offset, outward, paint.TickSize, double.NaN);
            if (axis.MinorTickMark.Enabled)
            {
                double major = axis.GetDrawInterval(axis.MajorTickMark.Interval, paint.Min, paint.Max);
                DrawTicks(graphics, paint, axis.MinorTickMark, plot, baseLine + outward * offset, outward,
                    Math.Max(1f, axis.MinorTickMark.Size * paint.TickSize / Math.Max(0.01f, axis.MajorTickMark.Size)), major / 5);
            }

            float labelStart = baseLine + outward * (offset + paint.TickSize + 1);
            using (StringFormat format = new StringFormat())
            {
                if (horizontal)
                {
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Near;
                }
                else
                {
                    format.Alignment = secondary ? StringAlignment.Near : StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Center;
                }
                for (int i = 0; i < paint.Labels.Count; i++)
                {
                    KeyValuePair<double, string> label = paint.Labels[i];
                    float pixel = (float)axis.ToPixel(label.Key, plot, paint.Min, paint.Max);
                    PointF at = horizontal ? new PointF(pixel, labelStart) : new PointF(labelStart, pixel);
                    // Labels are always drawn level because LabelStyle.Angle is never read here;
                    // MS Chart rotates axis labels by that angle.
                    graphics.DrawString(label.Value, axis.LabelStyle.Font, Brushes.Black, at, format);
                }
            }

            if (!string.IsNullOrEmpty(axis.Title))
            {
                float labelDepth = horizontal ? paint.LabelSize.Height : paint.LabelSize.Width;
                float titleCentre = labelStart + outward * (labelDepth + 2 + paint.TitleHeight / 2);
                GraphicsState state = graphics.Save();
                using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    if (horizontal)
                    {
                        graphics.DrawString(axis.Title, axis.TitleFont, Brushes.Black, new PointF(plot.Left + plot.Width / 2, titleCentre), format);
                    }
                    else if (axis.TextOrientation == TextOrientation.Horizontal)
                    {
                        format.Alignment = secondary ? StringAlignment.Near : StringAlignment.Far;
                        graphics.DrawString(axis.Title, axis.TitleFont, Brushes.Black, new PointF(labelStart + outward * (labelDepth + 2), plot.Top + plot.Height / 2), format);
                    }
                    else
                    {
                        graphics.TranslateTransform(titleCentre, plot.Top + plot.Height / 2);
                        graphics.RotateTransform(secondary ? 90f : -90f);
                        graphics.DrawString(axis.Title, axis.TitleFont, Brushes.Black, PointF.Empty, format);
                    }
                }
                graphics.Restore(state);
            }

            // The secondary Y axis never gets a scroll bar in this stub, and GetScrollBar returns
            // null for it. MS Chart shows a scroll bar on a zoomed secondary axis as well.
            if (axis.ScaleView.IsZoomed && axis.ScrollBar.Enabled && !secondary)
            {
                DrawScrollBar(graphics, GetScrollBar(axis, plot), axis.ScrollBar);
            }
        }

        private static void DrawTicks(Graphics graphics, AxisPaint paint, TickMark tickMark, RectangleF plot, float baseLine, float outward, float length, double defaultInterval)
        {
            if (!tickMark.Enabled)
            {
                return;
            }
            Axis axis = paint.Axis;
            double interval = tickMark.Interval > 0 ? tickMark.Interval : defaultInterval;
            using (Pen pen = new Pen(tickMark.LineColor))
            {
                foreach (double value in axis.GetPositions(interval, tickMark.IntervalOffset, paint.Min, paint.Max))
                {
                    float pixel = (float)axis.ToPixel(value, plot, paint.Min, paint.Max);
                    if (axis.IsHorizontal)
                    {
                        graphics.DrawLine(pen, pixel, baseLine, pixel, baseLine + outward * length);
                    }
                    else
                    {
                        graphics.DrawLine(pen, baseLine, pixel, baseLine + outward * length, pixel);
                    }
                }
            }
        }

        private static void DrawScrollBar(Graphics graphics, ScrollBarParts parts, AxisScrollBar style)
        {
            using (SolidBrush back = new SolidBrush(style.BackColor))
            using (SolidBrush button = new SolidBrush(style.ButtonColor))
            using (Pen line = new Pen(style.LineColor))
            {
                graphics.FillRectangle(back, parts.Bar);
                graphics.FillRectangle(button, parts.Thumb);
                graphics.DrawRectangle(line, parts.Thumb.X, parts.Thumb.Y, parts.Thumb.Width, parts.Thumb.Height);
                graphics.FillRectangle(button, parts.ResetButton);
                graphics.DrawRectangle(line, parts.ResetButton.X, parts.ResetButton.Y, parts.ResetButton.Width, parts.ResetButton.Height);
                // the reset button shows a small circle
                RectangleF mark = parts.ResetButton;
                mark.Inflate(-mark.Width / 4, -mark.Height / 4);
                graphics.DrawEllipse(line, mark);
            }
        }

        private static void DrawLegend(Chart chart, Graphics graphics, Layout layout)
        {
            if (layout.LegendItems.Count == 0)
            {
                return;
            }
            RectangleF rect = layout.LegendRect;
            graphics.FillRectangle(Brushes.White, rect);
            graphics.DrawRectangle(Pens.Gray, rect.X, rect.Y, rect.Width, rect.Height);
            float y = rect.Top + 4;
            int index = 0;
            foreach (Series series in chart.Series.Items)
            {
                Color color = series.Color.IsEmpty ? PaletteColors[index % PaletteColors.Length] : series.Color;
                index++;
                if (!layout.LegendItems.Contains(series))
                {
                    continue;
                }
                string text = LegendText(series);
                float height = graphics.MeasureString(text, SystemFonts.DefaultFont).Height;
                RectangleF swatch = new RectangleF(rect.Left + 6, y + height / 2 - 4, 20, 8);
                using (SolidBrush brush = new SolidBrush(color))
                using (Pen pen = new Pen(color, Math.Max(1, series.BorderWidth)))
                {
                    if (series.ChartType == SeriesChartType.Line || series.ChartType == SeriesChartType.StepLine)
                    {
                        graphics.DrawLine(pen, swatch.Left, swatch.Top + 4, swatch.Right, swatch.Top + 4);
                    }
                    else
                    {
                        graphics.FillRectangle(brush, swatch);
                    }
                }
                graphics.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, rect.Left + 30, y);
                y += height + 2;
            }
        }
    }

    // Draws one series of an area in the chart types the programs use.
    internal class SeriesPainter
    {
        private readonly Graphics _graphics;
        private readonly RectangleF _plot;
        private readonly Axis _xAxis, _yAxis;
        private readonly double _xMin, _xMax, _yMin, _yMax;
        private readonly bool _swapped;
        private readonly double _spacing;

        internal SeriesPainter(Graphics graphics, RectangleF plot, Axis xAxis, double xMin, double xMax, Axis yAxis, double yMin, double yMax, bool swapped, double spacing)
        {
            _spacing = spacing;
            _graphics = graphics;
            _plot = plot;
            _xAxis = xAxis;
            _xMin = xMin;
            _xMax = xMax;
            _yAxis = yAxis;
            _yMin = yMin;
            _yMax = yMax;
            _swapped = swapped;
        }

        internal static DashStyle ToDashStyle(ChartDashStyle style)
        {
            return style == ChartDashStyle.Dash ? DashStyle.Dash : DashStyle.Solid;
        }

        private PointF Map(double x, double y)
        {
            float xPixel = (float)_xAxis.ToPixel(x, _plot, _xMin, _xMax);
            float yPixel = (float)_yAxis.ToPixel(y, _plot, _yMin, _yMax);
            return _swapped ? new PointF(yPixel, xPixel) : new PointF(xPixel, yPixel);
        }

        // The width in pixels of a fraction of the minimum X spacing.
        private float SpacingPixels(double fraction)
        {
            double spacing = _spacing * fraction;
            return (float)Math.Abs(_xAxis.ToPixel(_xMin + spacing, _plot, _xMin, _xMax) - _xAxis.ToPixel(_xMin, _plot, _xMin, _xMax));
        }

        internal void Draw(Series series, Color color)
        {
            List<DataPoint> points = series.Points.Items;
            if (points.Count == 0 || color.A == 0 && series.MarkerColor.A == 0 && !HasPointColors(points))
            {
                return;
            }
            switch (series.ChartType)
            {
                case SeriesChartType.Line:
                case SeriesChartType.StepLine:
                    DrawLine(series, points, color);
                    DrawMarkers(series, points, color, series.MarkerStyle);
                    break;
                case SeriesChartType.Point:
                    DrawMarkers(series, points, color, series.MarkerStyle == MarkerStyle.None ? MarkerStyle.Circle : series.MarkerStyle);
                    break;
                case SeriesChartType.Column:
                    DrawColumns(series, points, color);
                    break;
                case SeriesChartType.ErrorBar:
                    DrawErrorBars(series, points, color);
                    DrawMarkers(series, points, color, series.MarkerStyle);
                    break;
                case SeriesChartType.RangeBar:
                    DrawRangeBars(series, points, color);
                    break;
            }
        }

        private static bool HasPointColors(List<DataPoint> points)
        {
            foreach (DataPoint point in points)
            {
                if (!point.Color.IsEmpty)
                {
                    return true;
                }
            }
            return false;
        }

        private static Color PointColor(DataPoint point, Color color)
        {
            return point.Color.IsEmpty ? color : point.Color;
        }

        // Empty points break the line: no segment to or from them.
        private void DrawLine(Series series, List<DataPoint> points, Color color)
        {
            if (color.A == 0)
            {
                return;
            }
            using (Pen pen = new Pen(color, Math.Max(1, series.BorderWidth)))
            {
                pen.DashStyle = ToDashStyle(series.BorderDashStyle);
                List<PointF> run = new List<PointF>();
                foreach (DataPoint point in points)
                {
                    if (point.IsEmpty)
                    {
                        DrawRun(pen, run);
                        run.Clear();
                        continue;
                    }
                    PointF pixel = Map(point.XValue, point.YValues[0]);
                    if (series.ChartType == SeriesChartType.StepLine && run.Count > 0)
                    {
                        run.Add(new PointF(pixel.X, run[run.Count - 1].Y));
                    }
                    run.Add(pixel);
                }
                DrawRun(pen, run);
            }
        }

        private void DrawRun(Pen pen, List<PointF> run)
        {
            if (run.Count > 1)
            {
                _graphics.DrawLines(pen, run.ToArray());
            }
        }

        private void DrawMarkers(Series series, List<DataPoint> points, Color color, MarkerStyle style)
        {
            int size = series.MarkerSize;
            if (style == MarkerStyle.None || size <= 0)
            {
                return;
            }
            foreach (DataPoint point in points)
            {
                if (point.IsEmpty)
                {
                    continue;
                }
                Color markerColor = !point.Color.IsEmpty ? point.Color : (!series.MarkerColor.IsEmpty ? series.MarkerColor : color);
                if (markerColor.A == 0)
                {
                    continue;
                }
                PointF centre = Map(point.XValue, point.YValues[0]);
                RectangleF box = new RectangleF(centre.X - size / 2f, centre.Y - size / 2f, size, size);
                using (SolidBrush brush = new SolidBrush(markerColor))
                {
                    switch (style)
                    {
                        case MarkerStyle.Circle:
                            _graphics.FillEllipse(brush, box);
                            break;
                        case MarkerStyle.Triangle:
                            _graphics.FillPolygon(brush, new PointF[] { new PointF(centre.X, box.Top), new PointF(box.Right, box.Bottom), new PointF(box.Left, box.Bottom) });
                            break;
                        default:
                            _graphics.FillRectangle(brush, box);
                            break;
                    }
                }
            }
        }

        // Columns from the baseline 0 (kept inside the Y range), PointWidth of the X spacing wide.
        private void DrawColumns(Series series, List<DataPoint> points, Color color)
        {
            float width = SpacingPixels(series.GetCustomNumber("PointWidth", 0.8));
            double minWidth = series.GetCustomNumber("MinPixelPointWidth", 0), maxWidth = series.GetCustomNumber("MaxPixelPointWidth", 0);
            if (minWidth > 0)
            {
                width = Math.Max(width, (float)minWidth);
            }
            if (maxWidth > 0)
            {
                width = Math.Min(width, (float)maxWidth);
            }
            width = Math.Max(1f, width);
            double baseValue = Math.Max(_yMin, Math.Min(_yMax, 0.0));
            foreach (DataPoint point in points)
            {
                if (point.IsEmpty)
                {
                    continue;
                }
                Color pointColor = PointColor(point, color);
                if (pointColor.A == 0)
                {
                    continue;
                }
                PointF top = Map(point.XValue, point.YValues[0]);
                PointF bottom = Map(point.XValue, baseValue);
                using (SolidBrush brush = new SolidBrush(pointColor))
                {
                    _graphics.FillRectangle(brush, top.X - width / 2, Math.Min(top.Y, bottom.Y), width, Math.Max(1f, Math.Abs(bottom.Y - top.Y)));
                }
            }
        }

        // A vertical bar from the lower to the upper value (Y values 2 and 3) with whiskers.
        private void DrawErrorBars(Series series, List<DataPoint> points, Color color)
        {
            float whisker = Math.Min(20f, SpacingPixels(0.4));
            foreach (DataPoint point in points)
            {
                if (point.IsEmpty || point.YValues.Length < 3)
                {
                    continue;
                }
                Color pointColor = PointColor(point, color);
                if (pointColor.A == 0)
                {
                    continue;
                }
                PointF lower = Map(point.XValue, point.YValues[1]);
                PointF upper = Map(point.XValue, point.YValues[2]);
                using (Pen pen = new Pen(pointColor, Math.Max(1, series.BorderWidth)))
                {
                    _graphics.DrawLine(pen, lower, upper);
                    if (whisker >= 1f)
                    {
                        _graphics.DrawLine(pen, lower.X - whisker / 2, lower.Y, lower.X + whisker / 2, lower.Y);
                        _graphics.DrawLine(pen, upper.X - whisker / 2, upper.Y, upper.X + whisker / 2, upper.Y);
                    }
                }
            }
        }

        // Bars along the (horizontal) Y axis from the first to the second Y value, PointWidth of the X spacing thick.
        private void DrawRangeBars(Series series, List<DataPoint> points, Color color)
        {
            float thickness = Math.Max(1f, SpacingPixels(series.GetCustomNumber("PointWidth", 0.8)));
            foreach (DataPoint point in points)
            {
                if (point.IsEmpty || point.YValues.Length < 2)
                {
                    continue;
                }
                Color pointColor = PointColor(point, color);
                if (pointColor.A == 0)
                {
                    continue;
                }
                PointF start = Map(point.XValue, point.YValues[0]);
                PointF end = Map(point.XValue, point.YValues[1]);
                using (SolidBrush brush = new SolidBrush(pointColor))
                {
                    if (_swapped)
                    {
                        _graphics.FillRectangle(brush, Math.Min(start.X, end.X), start.Y - thickness / 2, Math.Max(1f, Math.Abs(end.X - start.X)), thickness);
                    }
                    else
                    {
                        _graphics.FillRectangle(brush, start.X - thickness / 2, Math.Min(start.Y, end.Y), thickness, Math.Max(1f, Math.Abs(end.Y - start.Y)));
                    }
                }
            }
        }
    }
}
