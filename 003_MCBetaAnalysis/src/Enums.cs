namespace MultiChBurstAnalysis
{
    /// <summary>
    /// The detection method of burst events.
    /// </summary>
    public enum DetectionMethod
    {
        /// <summary>
        /// No threshold for interburst interval. Identifies a number of burst events.
        /// </summary>
        Normal,
        /// <summary>
        /// Data extraction with interburst interval > threshold. Identifies the number of bursting periods.
        /// </summary>
        SchmittTrigger,
    }

    /// <summary>
    /// Visualization method of raster plot.
    /// </summary>
    public enum RasterMarkerType
    {
        /// <summary>
        /// All of spikes are indicated with the same color.
        /// </summary>
        Black,
        /// <summary>
        /// The color of spikes are grayed out according to the channel location.
        /// </summary>
        Grayscale,
        /// <summary>
        /// Pseudo-colored according to the channel location.
        /// </summary>
        Color,
    }

    /// <summary>
    /// Selects which channels the raster plot lists. All is the first member, so it is the default
    /// value (0) of any field of this type that is never assigned.
    /// </summary>
    public enum RasterChannelDisplayMode
    {
        /// <summary>
        /// Shows all channels.
        /// </summary>
        All,
        /// <summary>
        /// Shows the data channels only.
        /// </summary>
        DataChannelOnly,
    }

    /// <summary>
    /// The kind of chart, which indexes the chart display parameters.
    /// </summary>
    public enum ChartDisplayType
    {
        /// <summary>
        /// Raster plot.
        /// </summary>
        RasterPlot,
        /// <summary>
        /// Array-wide spike detection rate (ASDR) chart.
        /// </summary>
        FiringRate,
        /// <summary>
        /// The number of chart kinds.
        /// </summary>
        Count,
    }
}
