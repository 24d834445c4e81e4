namespace MultiChBurstAnalysis
{
    /// <summary>
    /// The kind of data of a burst event.
    /// </summary>
    public enum BurstEventDataType
    {
        /// <summary>
        /// Implicit values run 0 to 4 in listed order.
        /// </summary>
        EventStartTime,
        EventPeakRate,
        EventDuration,
        EventSpikes,
        InterBurstInterval,
    }
}
