/*
 * Parses a comma-separated spike file into a list of traces, each holding spike times per channel
 * plus a start and end time. The first five lines are header, and only the third is read, for the
 * trace duration; each later line with the needed fields filled is one spike. Traces are created
 * on demand from the trace number on the line. After the whole file is read, each trace gets its
 * end time and its channels' spikes are sorted. Any failure empties the list and surfaces as a
 * BAException.
 */
using Burst_Analysis.data;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Burst_Analysis
{
    /// <summary>
    /// Reads a spike-event csv file
    /// </summary>
    public class InputFile
    {
        /// <summary>
        /// Upper limit, in ms, on the header's trace duration; a larger value stops loading with
        /// its own message.
        /// </summary>
        private const double MAX_TRACE_DURATION = 1.08E+7;
        /// <summary>
        /// Lines with an index below this are header lines; spike lines start at the sixth line.
        /// </summary>
        private const int DATA_START_INDEX = 5;

        private string _fileName;

        /// <summary>
        /// Full path of the input file
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
        }

        public InputFile(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Reads the spikes of every trace and channel, and the start and end time of every trace
        /// </summary>
        /// <param name="traceDataList">One TraceData per trace (index: trace number - 1)</param>
        public void ReadCsv(ref List<TraceData> traceDataList)
        {
            try
            {
                double traceDuration = 0;
                using (var sr = new StreamReader(_fileName, Encoding.GetEncoding("Shift_JIS")))
                {
                    int count = 0;
                    while (sr.EndOfStream == false)
                    {
                        string[] dataStrArray = sr.ReadLine().Split(',');
                        //header: [2] trace duration (ms)
                        if (count < DATA_START_INDEX)
                        {
                            // Third line: its second field holds the duration later applied to
                            // every trace; without that line the duration stays 0 and each trace
                            // ends at its start time.
                            if (count == 2)
                            {
                                traceDuration = double.Parse(dataStrArray[1], CultureInfo.InvariantCulture);
                                if (traceDuration > MAX_TRACE_DURATION)
                                {
                                    throw new BAException("Data loading failed because the trace duration exceeds the limit of " + MAX_TRACE_DURATION.ToString() + " msec.");
                                }
                            }
                        }
                        //spike event: [0] channel, [3] time within session (ms), [4] time within trace (ms), [6] trace number
                        else if (String.IsNullOrEmpty(dataStrArray[0]) == false && String.IsNullOrEmpty(dataStrArray[3]) == false &&
                                  String.IsNullOrEmpty(dataStrArray[4]) == false && String.IsNullOrEmpty(dataStrArray[6]) == false)
                        {
                            // Lines with any of the four used fields empty are skipped; a line
                            // with fewer than seven fields throws and fails the whole read.
                            int traceNum = Int32.Parse(dataStrArray[6]);
                            int channelNum = Int32.Parse(dataStrArray[0]);
                            double sessionTime = double.Parse(dataStrArray[3], CultureInfo.InvariantCulture);

                            // Trace numbers are 1-origin and may skip values: reading trace 3 into
                            // an empty list adds three TraceData, leaving traces 1 and 2 empty if
                            // no line names them.
                            while (traceDataList.Count < traceNum)
                            {
                                traceDataList.Add(new TraceData());
                            }
                            // Start time is session time minus time within trace, e.g. 1500 - 500
                            // = 1000 ms; it is reassigned on every spike of the trace, so the last
                            // line's value holds.
                            traceDataList[traceNum - 1].TraceStartTime = sessionTime - double.Parse(dataStrArray[4], CultureInfo.InvariantCulture);
                            // Spikes are stored as session times, not trace-relative times;
                            // channel numbers are 1-origin, so channel 1 lands at index 0.
                            traceDataList[traceNum - 1].ChannelData[channelNum - 1].SpikeData.Spikes.Add(sessionTime);
                        }
                        count++;
                    }
                }

                for (int trace = 0; trace < traceDataList.Count; trace++)
                {
                    // End time is start plus header duration, e.g. 1000 + 60000 = 61000 ms.
                    traceDataList[trace].TraceEndTime = traceDataList[trace].TraceStartTime + traceDuration;
                    for (int ch = 0; ch < TraceData.CHANNEL_COUNT; ch++)
                    {
                        // Sorting puts each channel's spikes in ascending time, whatever order the
                        // lines came in.
                        traceDataList[trace].ChannelData[ch].SpikeData.Spikes.Sort();
                    }
                }
            }
            catch (Exception ex)
            {
                // The list is emptied so the caller is not left with a partly read file; this also
                // drops traces that were in the list before the call.
                traceDataList.Clear();
                if (ex is BAException)
                {
                    // Rethrowing keeps the duration-limit message; every other error, such as a
                    // parse failure or an unreadable file, is replaced by a generic one naming
                    // only the file.
                    throw;
                }
                throw new BAException("Can't read an input file " + Path.GetFileName(_fileName) + ".");
            }
        }
    }
}
