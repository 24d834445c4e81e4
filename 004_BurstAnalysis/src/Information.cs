using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Burst_Analysis.data;

namespace Burst_Analysis
{
    /// <summary>
    /// Table of every burst of every channel
    /// </summary>
    public class Information
    {
        /// <summary>
        /// Written as data row 0, because the grid hides its own column headers.
        /// </summary>
        private static readonly string[] HEADER = new string[] {
            "trace #", "channel", "start time (ms)", "interburst interval (ms)", "spikes in a burst", "duration (ms)" };

        /// <summary>
        /// Row 0: header, then one row per burst
        /// </summary>
        private DataTable _resultsTable;

        public DataTable ResultsTable
        {
            get { return _resultsTable; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="infoForm">Information form, whose table holds the results</param>
        public Information(InformationForm infoForm)
        {
            // Shares the form's table object, so SetResults fills the table the grid shows.
            _resultsTable = infoForm._informationTable;
        }

        /// <summary>
        /// Writes the bursts of every trace and channel, sorted by trace, channel and start time
        /// </summary>
        /// <param name="traceDataList">Data list</param>
        public void SetResults(List<TraceData> traceDataList)
        {
            // Clear removes rows but keeps columns, so the columns are added on the first call
            // only.
            _resultsTable.Clear();
            if (_resultsTable.Columns.Count == 0)
            {
                for (int i = 0; i < HEADER.Length; i++)
                {
                    _resultsTable.Columns.Add();
                }
            }
            // A string[] passes as the params object[], so each header goes into its own column.
            _resultsTable.Rows.Add(HEADER);

            foreach (InfoSortData2 data in GetSortData(traceDataList))
            {
                // Invariant culture keeps '.' as the decimal mark, so numbers never contain the
                // comma used as the CSV separator. The first burst of a channel has no interval
                // and gets an empty cell.
                _resultsTable.Rows.Add(data.trace.ToString(), data.channel.ToString(), data.burstStartTime.ToString(CultureInfo.InvariantCulture),
                    double.IsNaN(data.interBurstInterval) ? "" : data.interBurstInterval.ToString(CultureInfo.InvariantCulture),
                    data.NumberOfSpikeInABurst.ToString(), data.DurationOfABurst.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Needs BurstData on every channel of every trace. Trace and channel are 1-based in the
        /// rows.
        /// </summary>
        private List<InfoSortData2> GetSortData(List<TraceData> traceDataList)
        {
            var sortData = new List<InfoSortData2>();
            for (int trace = 0; trace < traceDataList.Count; trace++)
            {
                for (int ch = 0; ch < TraceData.CHANNEL_COUNT; ch++)
                {
                    BurstData burstData = traceDataList[trace].ChannelData[ch].BurstData;
                    for (int i = 0; i < burstData.BurstCount; i++)
                    {
                        //interval from the previous burst of the channel in the trace
                        double interBurstInterval = (i == 0) ? double.NaN : burstData.IntervalBetweenBursts[i - 1];
                        sortData.Add(new InfoSortData2(trace + 1, ch + 1, burstData.BurstStartTime[i], interBurstInterval,
                            burstData.NumberOfSpikeInABurst[i], burstData.DurationOfABurst[i]));
                    }
                }
            }
            // OrderBy is stable, so bursts with equal start times keep their list order.
            return sortData.OrderBy(d => d.trace).ThenBy(d => d.channel).ThenBy(d => d.burstStartTime).ToList();
        }
    }
}
