/*
 * Loads a comma-separated spike event file into per-trace, per-channel containers and derives the
 * parameters that later analysis reads. LoadSpikeEventData first runs ReadCSVFile. ReadCSVFile
 * stores the first header lines in a dictionary, sends each complete data row through StoreData
 * into the trace list, and flags each channel that has an event. SetDataParameters then uses that
 * state to set the trace duration, the traces that have events, the trace start times and the list
 * of flagged channels.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace MultiChBurstAnalysis
{
  public class InputData
  {
    /// <summary>
    /// Upper bound in milliseconds for the trace duration on header line index 2; a larger value
    /// rejects the file before any data row is read.
    /// </summary>
    private const double MAX_TRACE_DURATION = 1.08E+7;
    /// <summary>
    /// Rows with index 0 to 4 are header; only indices 0 to 2 are stored, so rows 3 and 4 are read
    /// and dropped.
    /// </summary>
    private const int DATA_START_INDEX = 5;
    private String m_filePath;
    private Dictionary<String, String> m_dataHeaderInfo;
    private List<TraceData> m_traceDataList;
    private InputDataParameter m_dataParameters;
    /// <summary>
    /// Takes a zero-based index, so trace number n from the file is at n - 1.
    /// </summary>
    public TraceData this[int traceNumMinusOne] { get { return m_traceDataList[traceNumMinusOne]; } }
    public String FilePath { get { return m_filePath; } }
    public Dictionary<String, String> DataHeaderInfo { get { return m_dataHeaderInfo; } }
    public InputDataParameter DataParameters { get { return m_dataParameters; } set { m_dataParameters = value; } }
    public InputData()
    {
      m_traceDataList = new List<TraceData>();
      m_dataHeaderInfo = new Dictionary<String, String>();
      m_dataParameters = new InputDataParameter();
    }
    /// <summary>
    /// Meant to run once per instance: header keys are added, not replaced, so a second load hits
    /// duplicate keys and fails with the read error.
    /// </summary>
    public void LoadSpikeEventData(String filePath)
    {
      ReadCSVFile(filePath);
      // Runs outside ReadCSVFile's try block, so a missing or unparsable duration key surfaces as
      // the framework exception rather than MCBAException.
      SetDataParameters(m_dataParameters);
    }
    private void ReadCSVFile(String filePath)
    {
      try
      {
        using (var sr = new StreamReader(filePath, Encoding.GetEncoding("Shift_JIS")))
        {
          int lineIndex = 0;
          while (sr.EndOfStream == false)
          {
            String fileLine = sr.ReadLine();
            String[] dataStrArray = fileLine.Split(',');
            //A processing for the header information.
            if (lineIndex >= 0 && lineIndex < DATA_START_INDEX)
            {
              if (lineIndex == 2)
              {
                // Parsed with the invariant culture, so the value must use a period as decimal
                // separator; a missing second field throws and is reported as an unreadable file.
                if (Double.Parse(dataStrArray[1], System.Globalization.CultureInfo.InvariantCulture) > MAX_TRACE_DURATION)
                {
                  throw new MCBAException("Data loading failed because the trace duration exceeds the limit of " + MAX_TRACE_DURATION.ToString() + " msec.");
                }
              }
              StoreHeader(dataStrArray, m_dataHeaderInfo, lineIndex);
            }
            //A processing for spike event data
            else if (String.IsNullOrEmpty(dataStrArray[0]) == false && String.IsNullOrEmpty(dataStrArray[3]) == false &&
                      String.IsNullOrEmpty(dataStrArray[4]) == false && String.IsNullOrEmpty(dataStrArray[6]) == false)
            {
              // Reached only when columns 0, 3, 4 and 6 are non-empty; a blank line splits into
              // one empty field and is skipped by the short-circuit before column 3 is indexed,
              // while a short non-blank row throws and becomes the read error.
              StoreData(dataStrArray, m_traceDataList);
            }
            lineIndex++;
          }
          // Set only after every line is read, so FilePath stays unchanged when loading fails.
          m_filePath = filePath;
        }
      }
      catch (MCBAException)
      {
        // Rethrown as is so the duration-limit message is not replaced by the generic one below.
        throw;
      }
      catch (Exception)
      {
        throw new MCBAException("Can't read an input file " + Path.GetFileName(filePath) + ".");
      }
    }
    //A subroutine for storing header information to a dictionary structure.
    private void StoreHeader(String[] dataStrArray, Dictionary<String, String> dataHeaderInfo, int lineIndex)
    {
      switch (lineIndex)
      {
        case 0:
          {
            dataHeaderInfo.Add(dataStrArray[0], dataStrArray[1]);
            break;
          }
        case 1:
          {
            dataHeaderInfo.Add(dataStrArray[0], dataStrArray[1]);
            break;
          }
        case 2:
          {
            dataHeaderInfo.Add(dataStrArray[0], dataStrArray[1]);
            break;
          }
      }
    }
    //A subroutine for storing numeric data and categorizing them by a trace number
    private void StoreData(String[] dataStrArray, List<TraceData> traceDataList)
    {
      // Both numbers are 1-based in the file; a channel above 64 or a trace number of 0 ends in an
      // index exception, reported as an unreadable file.
      int traceNum = Int32.Parse(dataStrArray[6]);
      int channelNum = Int32.Parse(dataStrArray[0]);
      CheckAnalyzedChannels(channelNum);

      int currentNumOfTraces = traceDataList.Count;
      // Grows the list so the trace index exists: with 2 traces held and traceNum 5, three empty
      // TraceData are appended giving indices 0 to 4; skipped trace numbers stay empty and are
      // later marked not analyzed.
      if (currentNumOfTraces < traceNum)
      {
        for (int i = 0; i < traceNum - currentNumOfTraces; i++)
        {
          traceDataList.Add(new TraceData(m_dataParameters.NumChannels));
        }
      }
      traceDataList[traceNum - 1][channelNum - 1].AddSpikeEventData(dataStrArray);
    }
    //A subroutine for checking channel-specific status, whether there is a spike event or not.
    private void CheckAnalyzedChannels(int channelNum)
    {
      // Marks the channel as having at least one event; RasterChannelList is built from these
      // flags.
      if (m_dataParameters.AnalyzedChannels[channelNum - 1] == false)
      {
        m_dataParameters.AnalyzedChannels[channelNum - 1] = true;
      }
    }
    private void SetDataParameters(InputDataParameter dataParameters)
    {
      m_dataParameters.TraceDuration = Double.Parse(m_dataHeaderInfo["Trace Duration (ms)"], System.Globalization.CultureInfo.InvariantCulture);
      // Order matters: GetTraceStartTimeList reads AnalyzedTraces, so it must be assigned first.
      m_dataParameters.AnalyzedTraces = GetAnalyzedTraces();
      m_dataParameters.TraceStartTimeList = GetTraceStartTimeList();
      m_dataParameters.RasterChannelList = GetRasterChannelList();
    }
    private bool[] GetAnalyzedTraces()
    {
      bool[] analyzedTraces = new bool[m_traceDataList.Count];
      for (int i = 0; i < m_traceDataList.Count; i++)
      {
        TraceData traceData = m_traceDataList[i];
        int numEventInTrace = 0;
        for (int j = 0; j < m_dataParameters.NumChannels; j++)
        {
          numEventInTrace += traceData[j].NumberOfEvents;
        }
        // A trace counts as analyzed when any of its 64 channels holds at least one event.
        if (numEventInTrace == 0)
        {
          analyzedTraces[i] = false;
        }
        else
        {
          analyzedTraces[i] = true;
        }
      }
      return analyzedTraces;
    }
    private double[] GetTraceStartTimeList()
    {
      double[] traceStartTimeList = new double[m_traceDataList.Count];
      for (int i = 0; i < m_traceDataList.Count; i++)
      {
        if (m_dataParameters.AnalyzedTraces[i] == true)
        {
          TraceData traceData = m_traceDataList[i];
          for (int j = 0; j < m_dataParameters.NumChannels; j++)
          {
            // Uses the first channel in index order that has an event; session time minus
            // trace-relative time of its first event gives the trace start, e.g. 12500 - 500 =
            // 12000. Traces without events keep 0.
            if (traceData[j].NumberOfEvents > 0)
            {
              traceStartTimeList[i] = traceData[j].EventTimeBySession[0] - traceData[j].EventTimeByTrace[0];
              break;
            }
          }
        }
      }
      return traceStartTimeList;
    }
    private int[] GetRasterChannelList()
    {
      bool[] analyzedChannels = m_dataParameters.AnalyzedChannels;
      int count = 0;
      // First pass counts flagged channels to size the array; second pass fills it with 1-based
      // channel numbers, so flags at indices 0 and 2 give [1, 3].
      for (int i = 0; i < analyzedChannels.Length; i++)
      {
        if (analyzedChannels[i] == true)
        {
          count++;
        }
      }
      int[] rasterChannelList = new int[count];
      count = 0;
      for (int i = 0; i < analyzedChannels.Length; i++)
      {
        if (analyzedChannels[i] == true)
        {
          rasterChannelList[count] = i + 1;
          count++;
        }
      }
      return rasterChannelList;
    }
  }
}
