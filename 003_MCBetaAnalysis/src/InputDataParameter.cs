/*
 * Holds the dataset-wide settings that InputData fills after loading: a fixed count of 64
 * channels, the trace duration, per-trace analyzed flags and start times, per-channel analyzed
 * flags and the 1-based list of flagged channels.
 */
namespace MultiChBurstAnalysis
{
  public class InputDataParameter
  {
    private const int NUM_CHANNELS = 64;
    private double m_traceDuration;
    private double[] m_traceStartTimeList;
    private bool[] m_analyzedTraces;
    private bool[] m_analyzedChannels;
    private int[] m_rasterChannelList;
    private double m_traceDurationAnalyzed;

    public int NumChannels { get { return NUM_CHANNELS; } }
    public double TraceDuration { get { return m_traceDuration; } set { m_traceDuration = value; } }
    /// <summary>
    /// Derived from the analyzed-trace array, so it throws until AnalyzedTraces has been assigned.
    /// </summary>
    public int NumTraces { get { return m_analyzedTraces.Length; } }
    public double[] TraceStartTimeList { get { return m_traceStartTimeList; } set { m_traceStartTimeList = value; } }
    public bool[] AnalyzedTraces { get { return m_analyzedTraces; } set { m_analyzedTraces = value; } }
    public bool[] AnalyzedChannels { get { return m_analyzedChannels; } set { m_analyzedChannels = value; } }
    public int[] RasterChannelList { get { return m_rasterChannelList; } set { m_rasterChannelList = value; } }
    public double TraceDurationAnalyzed { get { return m_traceDurationAnalyzed; } set { m_traceDurationAnalyzed = value; } }

    public InputDataParameter()
    {
      // Indexed by channel number minus one; every entry starts false and InputData sets it to
      // true when that channel's first event arrives.
      m_analyzedChannels = new bool[NUM_CHANNELS];
      for (int i = 0; i < NUM_CHANNELS; i++)
      {
        m_analyzedChannels[i] = false;
      }
    }
  }
}
