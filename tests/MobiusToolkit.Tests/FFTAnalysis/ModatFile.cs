using System;
using System.IO;

namespace MobiusToolkit.Tests
{
    /// <summary>
    /// Writes a small .modat recording in the layout FFTAnalysis.File.Reader reads (test helper).
    /// </summary>
    public static class ModatFile
    {
        /// <summary>mV per LSB written into the header.</summary>
        public const double MvPerLsb = 0.0001;

        /// <summary>
        /// Write <paramref name="traces"/> traces of <paramref name="traceMs"/> ms each, sampled at
        /// <paramref name="samplingHz"/>, on the given 0-based channels (in channel order).
        /// sampleMvAt(channel, index) gives the sample in mV, index counting from the file start
        /// (trace t holds indices t * points ... ); each trace is split into blocksPerTrace blocks.
        /// </summary>
        public static void Write(string path, int traces, double samplingHz, double traceMs, int[] activeChannels,
            Func<int, int, double> sampleMvAt, int blocksPerTrace = 1)
        {
            // Rounded, not truncated: 10000 * 500 / 1000 gives 5000 points.
            int points = (int)Math.Round(samplingHz * traceMs / 1000.0);
            // The copy is sorted so the caller's array stays untouched. Samples are always written
            // in ascending channel order.
            var active = (int[])activeChannels.Clone();
            Array.Sort(active);
            using (var w = new BinaryWriter(System.IO.File.Create(path)))
            {
                w.Write(traces);
                w.Write(blocksPerTrace);
                w.Write((byte)1);
                w.Write(samplingHz);
                w.Write(traceMs);
                w.Write(5.0);
                w.Write(MvPerLsb);
                // One flag byte for each of the 64 channels, set to 1 only for active ones.
                for (int ch = 0; ch < 64; ch++)
                {
                    w.Write((byte)(Array.IndexOf(active, ch) >= 0 ? 1 : 0));
                }
                w.Write((short)2024);
                w.Write((byte)5);
                w.Write((byte)17);
                w.Write(0);
                w.Write((short)600);
                w.Write(new DateTime(2024, 5, 17, 10, 0, 0).Ticks);

                for (int t = 0; t < traces; t++)
                {
                    int start = 0;
                    for (int b = 0; b < blocksPerTrace; b++)
                    {
                        // This is integer division, so blocks differ by at most one sample and the
                        // last block always ends at points. For example, 5000 points in 3 blocks
                        // end at 1666, 3333 and 5000.
                        int end = points * (b + 1) / blocksPerTrace;
                        w.Write(t);
                        w.Write(b);
                        // Trace start on the session clock, then block start within the trace,
                        // both in ms.
                        w.Write(t * traceMs);
                        w.Write(start * 1000.0 / samplingHz);
                        w.Write(end - start);
                        // Flags for the first and the last block of the trace.
                        w.Write((byte)(b == 0 ? 1 : 0));
                        w.Write((byte)(b == blocksPerTrace - 1 ? 1 : 0));
                        w.Write(0);
                        w.Write((byte)0);
                        // Data bytes in the block: samples * channels * 2 bytes per short.
                        w.Write((end - start) * active.Length * 2);
                        for (int i = start; i < end; i++)
                        {
                            foreach (int ch in active)
                            {
                                // Channels are interleaved sample by sample. 1 mV becomes 10000
                                // LSB, so values must stay within ±3.2767 mV to fit a short.
                                w.Write((short)Math.Round(sampleMvAt(ch, t * points + i) / MvPerLsb));
                            }
                        }
                        start = end;
                    }
                }
            }
        }

        /// <summary>A sine of the given amplitude (mV) and frequency (Hz) at sample index i.</summary>
        public static double Sine(double amplitudeMv, double hz, double samplingHz, int i)
        {
            // The phase follows the file-wide sample index, so the sine runs on unbroken across
            // blocks and traces.
            return amplitudeMv * Math.Sin(2 * Math.PI * hz * i / samplingHz);
        }
    }
}
