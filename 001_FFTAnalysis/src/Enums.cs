/*
 * Three option sets: window function type, hum noise removal frequency and trace export layout.
 */
namespace FFTAnalysis
{
    public enum WindowFunctionType
    {
        Hann,
        Hamming
    }

    public enum HumNoiseRemovalMode
    {
        None,
        FiftyHz,
        SixtyHz
    }

    public enum ExportTraceMode
    {
        Single,
        AllInEach,
        AllInOne
    }
}
