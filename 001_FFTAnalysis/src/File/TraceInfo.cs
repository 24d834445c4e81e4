/*
 * Holds the block count, length, offset and block-size range gathered by Reader.TryReadFirstTrace.
 */
namespace FFTAnalysis.File
{
    /// <summary>
    /// trace infomation
    /// </summary>
    public class TraceInfo
    {
        public int BlockCount;
        public int Length;
        public double Offset;
        public int MaxBlockSize = int.MinValue;
        public int MinBlockSize = int.MaxValue;
    }
}
