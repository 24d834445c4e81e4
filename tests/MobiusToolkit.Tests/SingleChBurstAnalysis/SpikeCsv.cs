namespace MobiusToolkit.Tests
{
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text;

    // Writes a small spike-event CSV of the kind 003 and 004 read: five header lines (line 2 is
    // "Trace Duration (ms),<ms>"), then rows [0] channel, [3] time within session (ms),
    // [4] time within trace (ms), [6] trace number from 1. Traces follow one another in the session.
    public static class SpikeCsv
    {
        public static string Write(string path, double traceDurationMs, params (int trace, int channel, double traceMs)[] spikes)
        {
            var sb = new StringBuilder();
            sb.AppendLine("Spike Event Data,generated");
            sb.AppendLine("Sampling Rate (Hz),20000");
            // Invariant culture keeps '.' as the decimal mark, so a ',' never splits a value
            // across columns.
            sb.AppendLine("Trace Duration (ms)," + traceDurationMs.ToString(CultureInfo.InvariantCulture));
            // The highest trace number given, or 0 with no spikes.
            sb.AppendLine("Number of Traces," + (spikes.Length == 0 ? 0 : spikes.Max(s => s.trace)));
            sb.AppendLine("Channel,Session,Trace,Time within Session (ms),Time within Trace (ms),Ticks,Trace Number");
            foreach (var s in spikes.OrderBy(s => s.trace).ThenBy(s => s.traceMs))
            {
                // Example: trace 3, 1000 ms traces, 12.5 ms into the trace gives 2012.5.
                double sessionMs = (s.trace - 1) * traceDurationMs + s.traceMs;
                // Ticks are 20 per ms at 20000 Hz, truncated: 12.5 ms gives 250.
                sb.AppendLine(string.Join(",", s.channel, 1, s.trace,
                    sessionMs.ToString(CultureInfo.InvariantCulture), s.traceMs.ToString(CultureInfo.InvariantCulture),
                    (long)(s.traceMs * 20), s.trace));
            }
            File.WriteAllText(path, sb.ToString());
            return path;
        }
    }
}
