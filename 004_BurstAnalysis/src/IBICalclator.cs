/*
 * Turns each trace's inter-burst interval chart data into IBI values and times per channel,
 * writing the results into the TraceData list in place. GetIBIList walks every trace and channel,
 * copies runs of non-NaN interval values into IBIData.Ibi and takes the times from GetXdata, which
 * keeps only X values inside the trace's time span. A final pass makes sure every channel has an
 * IBIData object whose Ibi list holds at least one entry, adding NaN where it is empty.
 */
using Burst_Analysis.data;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System;

namespace Burst_Analysis
{
    public class IBICalclator
    {

        public IBICalclator()
        {
        }


        /// <summary>
        /// QVの結果からIBIとその時刻を算出するメソッド
        /// </summary>
        /// <param name="dataList">データリスト</param>
        public void GetIBIList(ref List<TraceData> dataList)
        {
            for (int trace = 0; trace < dataList.Count; trace++)
            {
                for (int ch = 0; ch < TraceData.CHANNEL_COUNT; ch++)
                {
                    // Channels with no burst data or no interval arrays get a fresh, empty
                    // IBIData.
                    if (dataList[trace].ChannelData[ch].BurstData != null &&
                        dataList[trace].ChannelData[ch].BurstData.ChartData.ChartInterBurstInterval_X != null &&
                        dataList[trace].ChannelData[ch].BurstData.ChartData.ChartInterBurstInterval_Y != null)
                    {
                        var xData = dataList[trace].ChannelData[ch].BurstData.ChartData.ChartInterBurstInterval_X;
                        var yData = dataList[trace].ChannelData[ch].BurstData.ChartData.ChartInterBurstInterval_Y;
                        var intervalDat = GetXdata(xData, dataList[trace], ch);
                       
                        // Each run of consecutive non-NaN values clears Ibi and then adds a
                        // leading NaN followed by the values, so only the last run remains. For Y
                        // = {1, 2, NaN, 3} the result is {NaN, 3}. If Y holds only NaN, Ibi is
                        // never cleared and keeps its earlier contents.
                        for (int i = 0; i < yData.Length; i++)
                        {
                            Boolean isFirst = true;
                            for (; i < yData.Length && !yData[i].Equals(double.NaN); i++)
                            {
                                if(isFirst)
                                {
                                    //最初の1回目はいったんクリア
                                    dataList[trace].ChannelData[ch].IBIData.Ibi.Clear();
                                    dataList[trace].ChannelData[ch].IBIData.Ibi.Add( double.NaN);
                                    isFirst = false;
                                }
                                dataList[trace].ChannelData[ch].IBIData.Ibi.Add(yData[i]);
                            }
                            if(dataList[trace].ChannelData[ch].IBIData.Ibi.Count == 0)
                            {
                                dataList[trace].ChannelData[ch].IBIData.Ibi.Add(double.NaN);
                            }
                            // Time is taken from GetXdata's result on each pass of the outer loop,
                            // and is never set when Y is empty.
                            dataList[trace].ChannelData[ch].IBIData.Time = intervalDat.Time;
                        }
                    }
                    else
                    {
                        dataList[trace].ChannelData[ch].IBIData = new InterBurstIntervalDat();
                    }
                }
            }
            //初期化
            for (int ch = 0; ch < TraceData.CHANNEL_COUNT; ch++)
            {
                // Fills gaps left by the first pass: a null IBIData is created, and an empty Ibi
                // gets one NaN in both Ibi and Time.
                for (int trace = 0; trace < dataList.Count; trace++)
                {
                    if (dataList[trace].ChannelData[ch].IBIData == null)
                    {
                        dataList[trace].ChannelData[ch].IBIData = new InterBurstIntervalDat();
                    }
                    if (dataList[trace].ChannelData[ch].IBIData.Ibi.Count == 0)
                    {
                        dataList[trace].ChannelData[ch].IBIData.Ibi.Add(double.NaN);
                        dataList[trace].ChannelData[ch].IBIData.Time.Add(double.NaN);
                    }
                }
            }
        }

        /// <summary>
        /// X軸のデータ取得
        /// </summary>
        /// <param name="xdata">グラフのXデータ</param>
        /// <param name="traceData">トレースデータ</param>
        /// <param name="Ch">チャンネル</param>
        /// <returns>インターバルデータ</returns>
        private InterBurstIntervalDat GetXdata(double[] xdata, TraceData traceData, int Ch)
        {
            // Returns a new object whose Time holds the X values within the trace's start and end
            // times, inclusive. With X = {500, 1500, 2500} and a trace from 1000 to 3000, Time is
            // {1500, 2500}. If at most one value falls inside the span, Time becomes just {NaN}.
            if(xdata == null)
            {
                return null;
            }
            var intervals = new List<InterBurstIntervalDat>();
            var intervalData = new InterBurstIntervalDat();

            for (int burst = 0; burst < xdata.Length; burst++)
            {
                if (traceData.TraceStartTime <= (xdata[burst])&& xdata[burst] <= traceData.TraceEndTime)
                {
                    intervalData.Time.Add(xdata[burst]);
                }
            }
            //nanならそのまま、nanしか入っていなければ、localが格納された時のダミーデータ
            if(intervalData.Time.Count <= 1)
            {
                intervalData.Time.Clear();
                intervalData.Time.Add(double.NaN);
            }
            return intervalData;
        }
    }
}
