/*
 * Holds one ChannelData per channel of a trace, all created empty up front; the indexer takes the
 * channel number minus one, so channel 1 is at index 0.
 */
using System.Collections.Generic;

namespace MultiChBurstAnalysis
{
    public class TraceData
    {
        List<ChannelData> m_channelDataList;

        public ChannelData this[int channelNumMinusOne]
        {
            get
            {
                return this.m_channelDataList[channelNumMinusOne];
            }
        }

        public TraceData(int numChannels)
        {
            this.m_channelDataList = new List<ChannelData>();

            for (int i = 0; i < numChannels; i++)
            {
                this.m_channelDataList.Add(new ChannelData());
            }
        }
    }
}
