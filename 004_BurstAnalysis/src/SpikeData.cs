/*
 * Holds one channel's spike times and runs burst detection over every channel of every trace,
 * using each channel's own parameters. A single BurstData instance does the detection, and each
 * result is cloned into the channel before the next one is computed.
 */
using Burst_Analysis.data;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Burst_Analysis
{
    public class SpikeData
    {
        List<double> _spikes;

        internal SpikeData()
        {
            _spikes = new List<double>();
        }

        internal List<double> Spikes { get { return _spikes; } }

        /// <summary>
        /// Returns false on cancellation or on any other exception; traces and channels already
        /// processed keep the burst results assigned to them before the stop.
        /// </summary>
        public bool GetBurstDataOfAllChannels(BurstDetectionParameters[] thresholds, List<Burst_Analysis.data.TraceData> traceDataList, IProgress<int> progress, CancellationTokenSource cancellationTokenSource)
        {
            try
            {
                BurstData burstData = new BurstData();
                for (int trace = 0; trace < traceDataList.Count; trace++)
                {
                    for (int ch = 0; ch < TraceData.CHANNEL_COUNT; ch++)
                    {
                        if (cancellationTokenSource.IsCancellationRequested)
                        {
                            // Throws OperationCanceledException, which the catch below turns into
                            // a false return.
                            cancellationTokenSource.Token.ThrowIfCancellationRequested();
                        }
                        burstData.GetBurst(traceDataList[trace].ChannelData[ch].SpikeData.Spikes, thresholds[ch]);
                        // The clone is required because the same burstData object is reused for
                        // the next channel and would otherwise overwrite this result.
                        traceDataList[trace].ChannelData[ch].BurstData = burstData.Clone();
                        // Reported once per channel, so each trace index is sent CHANNEL_COUNT
                        // times.
                        progress.Report(trace);
                    }
                }
                
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
