// Stand-in for the MS Chart control (System.Windows.Forms.DataVisualization.Charting) for Mono:
// the enumerations the three analysis programs use (member names as in MS Chart, since
// some are persisted by name in the programs' settings).
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Point = 0,
        Line = 3,
        StepLine = 5,
        Column = 10,
        RangeBar = 23,
        ErrorBar = 27
    }

    public enum ChartDashStyle
    {
        NotSet = 0,
        Dash = 1,
        Solid = 5
    }

    public enum AxisType
    {
        Primary = 0,
        Secondary = 1
    }

    public enum MarkerStyle
    {
        None = 0,
        Square = 1,
        Circle = 2,
        Triangle = 4
    }

    public enum AxisEnabled
    {
        Auto = 0,
        True = 1,
        False = 2
    }

    public enum IntervalAutoMode
    {
        FixedCount = 0,
        VariableCount = 1
    }

    public enum ChartImageWrapMode
    {
        Tile = 0,
        Scaled = 4
    }

    public enum ChartColorPalette
    {
        None = 0
    }

    public enum DateTimeIntervalType
    {
        Auto = 0,
        Number = 1
    }

    public enum TextOrientation
    {
        Auto = 0,
        Horizontal = 1
    }

    public enum ChartValueType
    {
        Auto = 0,
        Time = 9
    }

    public enum Docking
    {
        Top = 0,
        Right = 1,
        Bottom = 2,
        Left = 3
    }

    public enum ChartImageFormat
    {
        Png = 1,
        Bmp = 2,
        Emf = 5
    }

    [Flags]
    public enum ScrollBarButtonStyles
    {
        None = 0,
        ResetZoom = 1,
        SmallScroll = 2,
        All = 3
    }
}
