using System;
using System.Collections.Generic;
using System.Linq;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// Holds one channel's spike times in ms, both as session times and as within-trace times.
    /// </summary>
    public class ChannelData
    {
        // Two properties: Spike time by trace, comin instead of while reading to optimize reading speed.
        List<double> m_within_Session_Time_Ms;
        /// <summary>
        /// The two lists fill independently, so their counts differ when a column is missing on
        /// some rows.
        /// </summary>
        List<double> m_within_Trace_Time_Ms;
        public int NumberOfEvents
        {
            // Counts session times only.
            get { return this.m_within_Session_Time_Ms.Count; }
        }

        public List<double> EventTimeBySession
        {
            get
            {
                // Each get returns a newly sorted copy, so edits to it do not reach the stored
                // list and every access repeats the sort. The setter keeps the given list as it
                // is.
                return (from n in m_within_Session_Time_Ms
                        orderby n
                        select n).ToList();
            }

            set { this.m_within_Session_Time_Ms = value; }
        }

        public List<double> EventTimeByTrace
        {
            get
            {
                return (from n in m_within_Trace_Time_Ms
                        orderby n
                        select n).ToList();
            }

            set { this.m_within_Trace_Time_Ms = value; }
        }

        public ChannelData()
        {
            this.m_within_Session_Time_Ms = new List<double>();
            this.m_within_Trace_Time_Ms = new List<double>();
        }

        /// <summary>
        /// Column 3 is the session time and column 4 the trace time; absent or empty fields are
        /// skipped. Parsing uses invariant culture and throws on non-numeric text.
        /// </summary>
        public void AddSpikeEventData(string[] strDataArray)
        {
            // (Mobius) Session, Trace, Channel, Within Session, Within Trace (10.1.0.0, 10.1.0.2, olderversions)
            // CR, Mobius) Session, Trace, Channel, Within Session, Within Trace, Ticks (10.1.0.2)
            // OA) Session, Trace, Channel, Within Session, Ticks
            if (strDataArray.Length >= 4 && !String.IsNullOrEmpty(strDataArray[3]))
            {
                this.m_within_Session_Time_Ms.Add(double.Parse(strDataArray[3], System.Globalization.CultureInfo.InvariantCulture));
            }

            //(Mobius) 10.1.0.2, OA)
            if (strDataArray.Length >= 5 && !String.IsNullOrEmpty(strDataArray[4]))
            {
                this.m_within_Trace_Time_Ms.Add(double.Parse(strDataArray[4], System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
