namespace Burst_Analysis
{
    /// <summary>
    /// Traces exported by the batch export
    /// </summary>
    public enum ExportTraceMode
    {
        SingleTrace,
        AllInEach,
        AllInOne,
        NONE
    }

    /// <summary>
    /// Chart forms of the batch export
    /// </summary>
    public enum ChartType
    {
        NumberOfBurstsInATraceForm,
        NumberOfSpikesInABurstForm,
        InterBurstIntervalForm,
        DurationOfABurstForm
    }
}
