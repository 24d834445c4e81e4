/*
 * Finds bursts in one channel's spike times and keeps them as parallel lists indexed by burst,
 * plus arrays for charts. GetBurst clears old results, turns spike times into gaps, and opens and
 * closes bursts with the two gap thresholds. It then drops bursts by spike count, by duration and
 * by start-to-start spacing, in that order. Each stage gets the lists by ref and removes an entry
 * from all of them at once, so index i keeps naming the same burst. AddLists copies the survivors
 * into the fields, and GetChartData builds ChartItemData from those fields.
 */
using System.Collections.Generic;
using System.Linq;

namespace Burst_Analysis.data
{
    /// <summary>
    /// バーストデータをまとめたクラス、Clone関数でコピーを行う
    /// GetBurst関数でバースト検出を行う
    /// </summary>
    public class BurstData//==============================================20181121
    {
        /// <summary>
        /// Gap from each spike to the next; _interSpikeIntervalTime holds the earlier spike's time,
        /// so both lists have one entry fewer than there are spikes.
        /// </summary>
        private List<double>    _interSpikeInterval;
        private List<double>    _interSpikeIntervalTime;
        /// <summary>
        /// Set from _burstStartTime.Count in AddLists; GetChartData loops up to it and indexes the
        /// burst lists, so it must not exceed their length.
        /// </summary>
        private int             _burstCount;
        /// <summary>
        /// These lists share one index per burst; _burstInterval carries one extra trailing NaN, so
        /// it is as long as the others whenever at least one burst exists.
        /// </summary>
        private List<double>    _burstStartTime;
        private List<double>    _burstEndTime;
        private List<int>       _spikeCountInABurst;
        private List<double>    _burstDuration;
        private List<double>    _burstInterval;

        //background-task==============================================20181120
        private List<double>    _burstPerMiniteX;
        /// <summary>
        /// Together with _burstPerMiniteX: bin midpoints and burst counts written by
        /// GetBurstCountPerMinite; Clone hands the same lists to the copy.
        /// </summary>
        private List<double>    _burstPerMiniteY;
        /// <summary>
        /// Trace numbers from 1 and one channel's burst count per trace, set by
        /// GetBurstCountPerTrace; the constructor leaves both null.
        /// </summary>
        private double[]        _burstCountPerTraceX;
        private double[]        _burstCountPerTraceY;

        //chart to draw==============================================20181120
        private ChartItemData _chartItemData;

        /// <summary>
        /// 古いコードでは ChannelData のコンストラクタから呼び出されていたので
        /// internalで呼び出しを制限、ただparentの型はinternalのため
        /// internalをいれてうまいぐあいに呼び出せる言語ならBurstDataのClone関数の呼び出しの時だけinternalを入れる必要ないかも
        /// </summary>
        internal BurstData()
        {
            // Every list starts empty rather than null, because ClearMembers, ListClone and
            // AddLists call methods on them directly.
            _interSpikeInterval     = new List<double>();
            _interSpikeIntervalTime = new List<double>();
            _burstCount     = 0;
            _burstStartTime = new List<double>();
            _burstEndTime   = new List<double>();
            _spikeCountInABurst  = new List<int>();
            _burstDuration  = new List<double>();
            _burstInterval  = new List<double>();

            _burstPerMiniteX = new List<double>();
            _burstPerMiniteY = new List<double>();

            _chartItemData = new ChartItemData();
        }
        #region properties
        #region グラフで使う
        internal List<double> InterSpikeInterval
        {
            get { return _interSpikeInterval; }
            set { _interSpikeInterval = value; }
        }

        internal List<double> BurstStartTime
        {
            get { return _burstStartTime; }
            set { _burstStartTime = value; }
        }
        internal int BurstCount
        {
            get { return _burstCount; }
            set { _burstCount = value; }
        }

        internal List<double> BurstEndTime
        {
            get { return _burstEndTime; }
            set { _burstEndTime = value; }
        }

        internal List<int> NumberOfSpikeInABurst
        {
            get { return _spikeCountInABurst; }
            set { _spikeCountInABurst = value; }
        }

        internal List<double> DurationOfABurst
        {
            get { return _burstDuration; }
            set { _burstDuration = value; }
        }

        internal List<double> IntervalBetweenBursts
        {
            get { return _burstInterval; }
            set { _burstInterval = value; }
        }
        #endregion

        /// <summary>
        /// ClearMembers swaps in a new ChartItemData on each GetBurst, so a reference obtained
        /// earlier keeps the old arrays.
        /// </summary>
        internal ChartItemData ChartData
        {
            get { return _chartItemData; }
            set { _chartItemData = value; }
        }
        #endregion

        /// <summary>
        /// バーストデータをまとめたBurstData型のコピーを作る
        /// </summary>
        /// <returns></returns>
        public BurstData Clone()//==============20181121
        {
            // The new object's lists come empty from the constructor and ListClone appends into
            // them, so the copy's result lists are independent of this one.
            BurstData dest          = new BurstData();
            dest._burstCount        = this._burstCount;
            // The per-trace arrays are assigned by reference, so both objects share them.
            dest._burstCountPerTraceX  = this._burstCountPerTraceX;
            dest._burstCountPerTraceY  = this._burstCountPerTraceY;
            ListClone(_burstDuration, ref dest._burstDuration);
            ListClone(_burstEndTime, ref dest._burstEndTime);
            ListClone(_burstInterval, ref dest._burstInterval);
            ListClone(_burstStartTime, ref dest._burstStartTime);

            ListClone(_interSpikeInterval, ref dest._interSpikeInterval);
            ListClone(_interSpikeIntervalTime, ref dest._interSpikeIntervalTime);
            ListClone(_spikeCountInABurst, ref dest._spikeCountInABurst);

            dest._burstPerMiniteX      = _burstPerMiniteX;
            dest._burstPerMiniteY      = _burstPerMiniteY;

            // ChartItemData.Clone makes a new holder over the same arrays, so the chart data stays
            // shared with the source.
            dest._chartItemData     = this._chartItemData.Clone();
            return dest;
        }

        /// <summary>
        /// メンバ削除
        /// </summary>
        private void ClearMembers() {
            // Runs at the start of every GetBurst, so a rejected input leaves empty results
            // instead of the previous run's.
            this._burstCount = 0;
            this._burstDuration.Clear();
            this._burstEndTime.Clear();
            this._burstInterval.Clear();
            this._burstStartTime.Clear();
            this._interSpikeInterval.Clear();
            this._interSpikeIntervalTime.Clear();
            this._spikeCountInABurst.Clear();
            this._chartItemData = new ChartItemData();
        }

        /// <summary>
        /// Appends without clearing, so the target must start empty to become an exact copy.
        /// </summary>
        private void ListClone(List<double> srcList, ref List<double> outputList) {
            for(int i = 0,end = srcList.Count();i < end; i++) {
                outputList.Add(srcList[i]);
            }
        }

        private void ListClone(List<int> srcList, ref List<int> outputList) {
            for( int i = 0, end = srcList.Count(); i < end; i++) {
                outputList.Add(srcList[i]);
            }
        }

        /// <summary>
        /// バースト検出メイン関数
        /// </summary>
        /// <param name="spikeTime"></param>
        /// <param name="param"></param>
        public void GetBurst(List<double> spikeTime,BurstDetectionParameters param)
        {
            ClearMembers();
            {//引数の中身が不正だったらでてく
                // On these early returns the lists stay empty and the chart arrays stay null,
                // since GetChartData is not reached.
                if ( spikeTime == null ) {
                    return;
                }
                if ( param == null ) {
                    return;
                }
                if ( spikeTime.Count == 0) {
                    return;
                }
            }

            int                 burstCount              =   0;
            List<double>        interSpikeInterval      =   null;//もとバーストモジュールではspikeTimeを引数に追加していた
            List<double>        interSpikeIntervalTime  =   null;
            List<double>        burstStartTime          =   null;
            List<double>        burstEndTime            =   null;
            List<int>           spikeCountInABurst      =   null;
            List<double>        burstDuration           =   null;
            List<double>        burstInterval           =   null;

            // n spikes give n - 1 gaps; a single spike gives none, so no burst can start.
            interSpikeInterval = GetInterSpikeInterval(spikeTime, out interSpikeIntervalTime);
            GetBurstList(param, interSpikeInterval, interSpikeIntervalTime, out burstStartTime, out burstEndTime, out burstCount, spikeTime);
            // The spike-count filter sees the raw bursts first; later stages see only what earlier
            // ones kept, because the pruned lists and count come back by ref.
            GetSpikeCountWithinBurst(spikeTime, param, ref burstCount, ref burstStartTime, ref burstEndTime, out spikeCountInABurst);
            GetBurstDuration(param, ref burstCount, ref burstStartTime, ref burstEndTime, ref spikeCountInABurst, out burstDuration);
            // Spacing is checked last, so it is measured only between bursts that already passed
            // the count and duration checks.
            GetBurstInterval(param, ref burstCount, ref burstStartTime, ref burstEndTime, ref spikeCountInABurst, ref burstDuration, out burstInterval);

            AddLists(interSpikeInterval, interSpikeIntervalTime, burstStartTime, burstEndTime, burstCount, spikeCountInABurst, burstDuration, burstInterval);
            // Must follow AddLists, since it reads the fields rather than the local lists.
            GetChartData(spikeTime);
        }

        private void AddLists(List<double> interSpikeInterval,
            List<double> interSpikeIntervalTime,
            List<double> burstStartTime, 
            List<double> burstEndTime, 
            int burstCount, 
            List<int> spikeCountInABurst,
            List<double> burstDuration,
            List<double> burstInterval) {

            this._interSpikeInterval.Clear();
            this._interSpikeIntervalTime.Clear();
            this._burstStartTime.Clear();
            this._burstEndTime.Clear();
            this._spikeCountInABurst.Clear();
            this._burstDuration.Clear();
            this._burstInterval.Clear();

            this._interSpikeInterval.AddRange(interSpikeInterval);
            this._interSpikeIntervalTime.AddRange(interSpikeIntervalTime);
            this._burstStartTime.AddRange(burstStartTime);
            this._burstEndTime.AddRange(burstEndTime);
            this._burstCount = burstStartTime.Count;
            this._spikeCountInABurst.AddRange(spikeCountInABurst);
            this._burstDuration.AddRange(burstDuration);
            this._burstInterval.AddRange(burstInterval);
            // The last burst has no successor, so NaN pads the list: three bursts give two
            // intervals plus NaN, three entries, matching the start times used as chart X.
            this._burstInterval.Add(double.NaN);
        }

        /// <summary>
        /// 各点間の時間を取得
        /// </summary>
        /// <param name="spikeTime"></param>
        /// <param name="interSpikeIntervalTime"></param>
        /// <returns></returns>
        private List<double> GetInterSpikeInterval(List<double> spikeTime, out List<double> interSpikeIntervalTime)
        {
            List<double> interSpikeIntervalValue    =    new List<double>();
            interSpikeIntervalTime  =   new List<double>();
            for(int i = 0; i < spikeTime.Count - 1; i++)
            {
                interSpikeIntervalValue.Add(spikeTime[i + 1] - spikeTime[i]);
                interSpikeIntervalTime.Add( spikeTime[i]);
            }
            return interSpikeIntervalValue;
        }

        /// <summary>
        /// バーストの開始終了時間を割り出す
        /// </summary>
        /// <param name="thresholds"></param>
        /// <param name="interSpikeInterval"></param>
        /// <param name="interSpikeIntervalTime"></param>
        /// <param name="burstStartTime"></param>
        /// <param name="burstEndTime"></param>
        /// <param name="burstCount"></param>
        /// <param name="spikeTime"></param>
        private void GetBurstList(BurstDetectionParameters thresholds,List<double> interSpikeInterval, List<double> interSpikeIntervalTime, out List<double> burstStartTime, out List<double> burstEndTime,out int burstCount, List<double> spikeTime)
        {
            // Walks the gaps as a two-state machine. Example: spikes 0, 10, 20, 100, 110 with
            // start threshold 15 and end threshold 50 give gaps 10, 10, 80, 10 at times 0, 10, 20,
            // 100. Gap 0 opens a burst at 0, gap 80 closes it at 20, gap 10 opens one at 100, and
            // the loop ends still inside it.
            bool isOnBurst      =   false;
            burstStartTime      =   new List<double>();
            burstEndTime        =   new List<double>();
            for (int i = 0; i < interSpikeInterval.Count; i++)
            {
                if( isOnBurst == false)
                {
                    // The start is the earlier spike of the first gap short enough; the gap that
                    // opens a burst is not tested against the end threshold in the same step.
                    if (interSpikeInterval[i] <= thresholds.MaxIntervalToStartBurst)
                    {
                        burstStartTime.Add(interSpikeIntervalTime[i]);
                        isOnBurst    =   true;
                    }

                }
                else if (interSpikeInterval[i] >= thresholds.MaxIntervalToEndBurst)
                {
                    // The end is the last spike before the long gap; gaps lying between the two
                    // thresholds neither open nor close a burst.
                    burstEndTime.Add(interSpikeIntervalTime[i]);
                    isOnBurst = false;
                }
            }

            //スパイク終了時バーストが終了していなかったら
            if (isOnBurst)
            {
                // A burst still open after the last gap ends at the final spike, so in the example
                // the second burst spans 100 to 110.
                burstEndTime.Add(spikeTime[spikeTime.Count - 1]);
                isOnBurst=false;
            }
            burstCount = burstStartTime.Count;
        }

        /// <summary>
        /// バースト内に何個のスパイクがあるか
        /// </summary>
        /// <param name="spikeTime"></param>
        /// <param name="threshold"></param>
        /// <param name="burstCount"></param>
        /// <param name="burstStartTime"></param>
        /// <param name="burstEndTime"></param>
        /// <param name="spikeCountInABurst"></param>
        private void GetSpikeCountWithinBurst(List<double> spikeTime, BurstDetectionParameters threshold, ref int burstCount,ref List<double> burstStartTime, ref List< double> burstEndTime, out List<int> spikeCountInABurst)
        {
            spikeCountInABurst  =   new List<int>();
            // Counts, for each burst, every spike between its start and end inclusive by scanning
            // the whole spike list; in the example, 0 to 20 holds 3 spikes and 100 to 110 holds 2.
            for (int i = 0; i < burstCount; i++)
            {
                int spikeNum = 0;
                for(int j = 0; j < spikeTime.Count; j++)
                {
                    if(burstStartTime[i] <= spikeTime[j]&& spikeTime[j] <= burstEndTime[i])
                    {
                        spikeNum++;
                    }
                }
                if(threshold.MinNumberOfSpikesInABurst<=spikeNum)
                {
                    spikeCountInABurst.Add(spikeNum);
                }
                else
                {
                    // Removing shifts the next burst into slot i, so i steps back to check that
                    // slot again; with a minimum of 3, the 100 to 110 burst is dropped here.
                    burstStartTime.RemoveAt(i);
                    burstEndTime.RemoveAt(i);
                    burstCount  -=  1;
                    i--;
                }
            }
        }

        /// <summary>
        /// バーストの時間を求める
        /// </summary>
        /// <param name="threshold"></param>
        /// <param name="burstCount"></param>
        /// <param name="burstStartTime"></param>
        /// <param name="burstEndTime"></param>
        /// <param name="spikeCountInABurst"></param>
        /// <param name="burstDuration"></param>
        private void GetBurstDuration(BurstDetectionParameters threshold, ref int burstCount, ref List<double> burstStartTime, ref List<double> burstEndTime, ref List<int> spikeCountInABurst, out List<double> burstDuration)
        {
            burstDuration = new List<double>();
            for (int i = 0; i < burstCount; i++)
            {
                // Example: the 0 to 20 burst has duration 20 and is kept when the minimum is 20 or
                // less, since the test is inclusive.
                double duration = burstEndTime[i] - burstStartTime[i];
                if (threshold.MinDurationOfABurst <= duration)
                {
                    burstDuration.Add(burstEndTime[i] - burstStartTime[i]);
                }
                else
                {
                    // All three lists drop index i together and i steps back, as in the
                    // spike-count stage, keeping them aligned.
                    burstStartTime.RemoveAt(i);
                    burstEndTime.RemoveAt(i);
                    spikeCountInABurst.RemoveAt(i);
                    burstCount  -=  1;
                    i--;
                }
            }
        }

        /// <summary>
        /// バースト間の間隔をもとめる
        /// </summary>
        /// <param name="thresholds"></param>
        /// <param name="burstCount"></param>
        /// <param name="burstStartTime"></param>
        /// <param name="burstEndTime"></param>
        /// <param name="spikeCountInABurst"></param>
        /// <param name="burstDuration"></param>
        /// <param name="burstInterval"></param>
        private void GetBurstInterval(BurstDetectionParameters thresholds ,ref int burstCount, ref List<double> burstStartTime, ref List<double> burstEndTime, ref List<int> spikeCountInABurst,ref List<double> burstDuration,out List<double> burstInterval)
        {
            burstInterval = new List<double>();
            // Loops to burstCount - 1, so no bursts or a single burst give an empty list.
            for (int i = 0; i < burstCount-1; i++)
            {
                // Spacing runs from start to next start, not from end to next start.
                double interval = burstStartTime[i + 1] - burstStartTime[i];
                if (thresholds.MinIntervalBetweenBurst <= interval)
                {
                    burstInterval.Add(interval);
                }
                else
                {
                    // The later burst is dropped and i steps back, so the same earlier burst is
                    // compared with the new next one. Example: starts 0, 500, 3000 with minimum
                    // 1000 drop 500, then keep 3000 with interval 3000.
                    burstStartTime.RemoveAt(i + 1);
                    burstEndTime.RemoveAt(i + 1);
                    spikeCountInABurst.RemoveAt(i + 1);
                    burstDuration.RemoveAt(i + 1);
                    burstCount  -=  1;
                    i--;
                }
            }
        }

        /// <summary>
        /// バーストの数と時間をだす
        /// </summary>
        private void GetBurstCountPerMinite()
        {
            // Counts burst starts in consecutive bins 60000 units wide from 0, taking the start
            // times in list order.
            double interval = 60000;

            double gIntervalStepTime    = 0;
            int    gBurstCount      = 0;
            for( int i = 0;i < _burstCount; i++)
            {
                if( gIntervalStepTime <= _burstStartTime[i] && _burstStartTime[i] < gIntervalStepTime + interval)
                {
                    gBurstCount++;
                }
                else
                {
                    // Example: starts 1000, 50000 and 130000 give (30000, 2), then an empty bin
                    // (90000, 0), and (150000, 1) from the final check.
                    _burstPerMiniteX.Add( gIntervalStepTime + interval /2);
                    _burstPerMiniteY.Add(gBurstCount);
                    gBurstCount = 0;
                    gIntervalStepTime   +=  interval;
                    // Retries the same burst against the next bin, so every bin up to the last
                    // burst gets a point even when it is empty.
                    i--;
                }
            }

            // Only the bin being filled when the loop ends is left to add; it is non-zero whenever
            // any burst exists.
            if( gBurstCount != 0)
            {
                _burstPerMiniteX.Add(gIntervalStepTime + interval / 2);
                _burstPerMiniteY.Add(gBurstCount);
            }
        }

        private void GetBurstCountPerTrace(List<TraceData> traceDataList, int ch)
        {
            _burstCountPerTraceX = new double[traceDataList.Count];
            _burstCountPerTraceY = new double[traceDataList.Count];
            for ( int i = 0; i < _burstCountPerTraceX.Length; i++) {
                _burstCountPerTraceX[ i ] = i + 1;
            }

            for(int i = 0; i < _burstCountPerTraceY.Length; i++) {
                // Reads each trace's burst start count for channel ch directly from that trace's
                // BurstData, so it reflects whatever detection each of those last ran.
                _burstCountPerTraceY[i] = traceDataList[i].ChannelData[ch].BurstData._burstStartTime.Count;
            }
        }

        private void GetChartData(List<double> spikeTime)
        {
            // Collects spikes burst by burst with the same inclusive test as the spike-count
            // stage.
            List<double> spikeEventInBurst  =   new List<double>();
            int burstIndex,spikeIndex;

            #region "抽出する点を検出"
            for (burstIndex = 0; burstIndex < _burstCount; burstIndex++)
            {
                for (spikeIndex = 0; spikeIndex < spikeTime.Count; spikeIndex++)
                {
                    if (_burstStartTime[burstIndex] <= spikeTime[spikeIndex] && spikeTime[spikeIndex] <= _burstEndTime[burstIndex])
                    {
                        spikeEventInBurst.Add(spikeTime[spikeIndex]);
                    }
                }
            }
            #endregion
            #region "グラフ用データに格納"
            _chartItemData.ChartOfSpikeEvent_X = spikeEventInBurst.ToArray();

            // Spike counts are widened to double for the chart array.
            _chartItemData.ChartOfNumberOfSpikesInABurst_Y = new double[_burstCount];
            _chartItemData.ChartOfNumberOfSpikesInABurst_X = this._burstStartTime.ToArray();
            for (burstIndex = 0; burstIndex < _burstCount; burstIndex++)
            {
                _chartItemData.ChartOfNumberOfSpikesInABurst_Y[burstIndex] = this._spikeCountInABurst[burstIndex];
            }

            _chartItemData.ChartDurationOfABurst_X = this._burstStartTime.ToArray();
            _chartItemData.ChartDurationOfABurst_Y = this._burstDuration.ToArray();

            List<double> chartXVal      = new List<double>();
            for (int i = 0; i < _burstStartTime.Count; i++)
            {
                chartXVal.Add(_burstStartTime[i]);
            }
            // With fewer than two bursts both arrays are empty; otherwise Y carries the trailing
            // NaN and matches X in length.
            if(_burstStartTime.Count > 1) {
                _chartItemData.ChartInterBurstInterval_X = chartXVal.ToArray();
                _chartItemData.ChartInterBurstInterval_Y = _burstInterval.ToArray();
            } else {
                _chartItemData.ChartInterBurstInterval_X = new double[0];
                _chartItemData.ChartInterBurstInterval_Y = new double[0];
            }

            // Assigned by reference, and null until GetBurstCountPerTrace has run on this object.
            _chartItemData.ChartNumberOfBurstInATrace_X = _burstCountPerTraceX;
            _chartItemData.ChartNumberOfBurstInATrace_Y = _burstCountPerTraceY;

            #endregion
        }
    }
}
