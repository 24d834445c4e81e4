/*
 * Holds the analysis parameters for the main window: trace number, bin width, smoothing bins,
 * detection method, high and low thresholds and median multiple. Each parameter is kept in a field
 * and shown zero-padded in a text box. A typed value is committed only when Enter is pressed: a
 * PreviewKeyDown handler parses it, a CheckAndFormat method clamps and redisplays it, and the
 * charts are redrawn through the MainForm that is this form's MdiParent. Leave handlers restore a
 * box's text when it cannot be parsed. The detect button runs DetectBurst over every trace on a
 * background task, with a progress form and cancellation, then fills the result tables and records
 * the run's parameters in the shared DataManager.Instance.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// 各種パラメータを設定するためのフォーム。ウィンドウサイズと、各種の閾値、パラメータを設定する。
    /// </summary>
    ///
    public partial class SettingsForm : Form
    {
        // binサイズ。単位は[ms]
        // 
        private int MIN_BIN_WIDTH = 1;
        /// <summary>
        /// Bin width range in ms. CheckAndFormatWindowSize clamps input to it, so 0 becomes 1 and
        /// 1500 becomes 1000.
        /// </summary>
        private int MAX_BIN_WIDTH = 1000; 

        // smoothing binサイズ（１つのbinの両サイドのデータ数）
        private int MIN_NUM_BINS = 0;
        /// <summary>
        /// Upper limit for smoothing bins that applies only while no firing rate data exists. Once
        /// data exists, CheckAndFormatSmoothingBins uses a limit derived from the current trace
        /// length instead.
        /// </summary>
        private int MAX_NUM_BINS = 9999;

        // threshold
        private double MIN_THRESHOLD = 1.0;
        /// <summary>
        /// Clamp range for the high threshold in spikes/s. The low threshold uses the same lower
        /// bound, but its upper bound is the current high threshold.
        /// </summary>
        private double MAX_THRESHOLD = 9999;

        // median threshold
        private int MIN_MEDIAN_MULTIPLE = 50;
        /// <summary>
        /// Median multiple is a percentage, so this range is 50% to 9500% of the median-derived
        /// value.
        /// </summary>
        private int MAX_MEDIAN_MULTIPLE = 9500;
        /// <summary>
        /// The Enter handler truncates typed values down to a multiple of this step before
        /// clamping, e.g. 1234 becomes 1200.
        /// </summary>
        private int MEDIAN_MULTIPLE_STEP = 50;

        // trace numbe
        private int m_traceNum = 1;

        // binサイズ。単位は[ms]。以下同様。
        private int m_binWidth = 1000;
        /// <summary>
        /// The setter writes the field before the NumericUpDown. When the new value differs, the
        /// box raises ValueChanged, which rereads it and redraws the chart for that trace. Values
        /// outside the box's 1..10000 range make the NumericUpDown setter throw.
        /// </summary>
        public int TraceNumber
        {
            get { return this.m_traceNum; }

            set
            {
                this.m_traceNum = value;
                this._traceNumBox.Value = this.m_traceNum;
            }
        }
        /// <summary>
        /// Read-only; the bin width changes only through CheckAndFormatWindowSize.
        /// </summary>
        public int BinWidth
        {
            get { return this.m_binWidth; }
        }

        /// <summary>
        /// Defaults to 0 until a value is committed or assigned.
        /// </summary>
        private int m_numBinsForSmoothing;
        /// <summary>
        /// The setter stores the value unclamped and shows it in four digits, e.g. 5 becomes
        /// "0005".
        /// </summary>
        public int NumBinsForSmoothing
        {
            get { return this.m_numBinsForSmoothing; }
            set
            {
                this.m_numBinsForSmoothing = value;
                this._smoothingBox.Text = this.m_numBinsForSmoothing.ToString("d4");
            }
        }

        // バースト検出方法。通常法に設定しておく。
        private DetectionMethod m_detectionMethod;
        /// <summary>
        /// Checking a radio button in the shared panel unchecks the other, so either branch can
        /// raise the Schmitt button's CheckedChanged. That handler sets the field again, toggles
        /// the low threshold box and redraws the threshold lines.
        /// </summary>
        public DetectionMethod DetectionMethod
        {
            get { return this.m_detectionMethod; }
            set
            {
                this.m_detectionMethod = value;

                if (this.m_detectionMethod == DetectionMethod.SchmittTrigger)
                {
                    this._SchmittDetectorButton.Checked = true;
                }
                else
                {
                    this._normalDetectorButton.Checked = true;
                }
            }
        }

        // Schmittトリガー法の閾値（high）
        private double m_highThreshold = 1000.0;
        /// <summary>
        /// The setter does no clamping. The box shows only the integer part, e.g. 148.3 is shown as
        /// "0148" while the field keeps 148.3.
        /// </summary>
        public double HighThreshold
        {
            get { return this.m_highThreshold; }
            set {
                this.m_highThreshold = value;
                this._thresholdBox.Text = ((int)this.m_highThreshold).ToString("d4");
            }
        }

        // Schmittトリガー法の閾値（low）
        private double m_lowThreshold = 500.0;
        /// <summary>
        /// Same as HighThreshold: stored unclamped, shown truncated to an integer in four digits.
        /// </summary>
        public double LowThreshold
        {
            get { return this.m_lowThreshold; }
            set {
                this.m_lowThreshold = value;
                this._lowThresholdBox.Text = ((int)this.m_lowThreshold).ToString("d4");
            }
        }

        // 閾値を算出するための「倍数」を％で表すもの。
        private int m_medianMultiple = 500;
        /// <summary>
        /// Read-only; changed only by CheckAndFormatMedianMultiple.
        /// </summary>
        public int MedianMultiple
        {
            get { return this.m_medianMultiple; }
        }

        /// <summary>
        /// Set by TextBox_Enter and written back by the Enter-key handlers when the box text cannot
        /// be parsed.
        /// </summary>
        private string m_previousTextBoxText;

        //スレッド処理のキャンセルをリクエストする場合に作成する
        private CancellationTokenSource m_cancellationTokenSource;

        // プログレスフォーム用のフィールド
        private ProgressForm m_progressForm;

        /// <summary>
        /// Fills every box from the field defaults. Normal is checked first, and the low threshold
        /// box stays disabled until the Schmitt button is checked. The export folder is read from
        /// BatchExportManager, so it carries over between uses.
        /// </summary>
        public SettingsForm()
        {
            this.InitializeComponent();

            // soulutionのプロパティページで指定した"Arialフォント"を使用するための処理。
            this.Font = new Font("Arial", 9);

            // 各種パネ: traceCount, binWidth, smoothingWidth
            //
            this._traceNumBox.Value = this.m_traceNum;
            // "d4" zero-pads to at least four digits: 1000 stays "1000" and 0 becomes "0000".
            this._windowSizeBox.Text = this.m_binWidth.ToString("d4");
            this._smoothingBox.Text = this.m_numBinsForSmoothing.ToString("d4");

            // 各種パネル： detectionMethod, HighThreshold, LowThreshold
            //
            this._normalDetectorButton.Checked = true;
            this._thresholdBox.Text = ((int)this.m_highThreshold).ToString("d4");
            this._lowThresholdBox.Text = ((int)this.m_lowThreshold).ToString("d4");
            this._lowThresholdBox.Enabled = false;  // 通常法の閾値が最初の起動時に選ばれているため

            // median threshold
            this._medianThresholdBox.Text = this.m_medianMultiple.ToString();

            // maitain the save folder path specified in the last call
            this._batchExportFolderPath.Text =
                DataManager.Instance.BatchExportManager.SaveFolderPath;
        }

        // trace number
        //
        private void _traceNumBox_ValueChanged(object sender, EventArgs e)
        {
            // Copies the box value into m_traceNum before anything below uses it.
            this.GetTraceNum();

            // Without loaded input data, only the trace number is stored and nothing is drawn.
            if (DataManager.Instance.InputData != null)
            {
                try
                {
                    MainForm mainForm = (MainForm)this.MdiParent;
                    // Recomputes the firing rate for the newly chosen trace with the current bin
                    // width and smoothing, passing false as the trace-duration flag.
                    FiringRateCalculator.GetFiringRate(this.m_traceNum, mainForm.SettingsForm.BinWidth, false,
                        mainForm.SettingsForm.NumBinsForSmoothing);

                    // 最初に実験データを読み込んでプロットするときは、ラスタープロットのフォームがない状態なので、作成する。
                    // 
                    if (mainForm.RasterAndFiringRateForm == null)
                    {
                        mainForm.MakeRasterAndFiringRateForm();
                    }

                    ChartMaker chartMaker = new ChartMaker();
                    SettingsForm settingsForm = mainForm.SettingsForm;
                    // Redraws the raster and firing rate chart for the new trace with the current
                    // thresholds and method.
                    chartMaker.DrawRasterPlotAndFiringRateChart(mainForm.RasterAndFiringRateForm,
                        this.m_traceNum, settingsForm.BinWidth,
                        settingsForm.DetectionMethod, settingsForm.HighThreshold, settingsForm.LowThreshold);
                }
                catch (Exception ex)
                {
                    // Errors are shown to the user and not rethrown, because this runs from a UI
                    // event.
                    Utilities.ShowErrorMessage(ex);
                }
            }
        }
        private void _traceNumBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)  // return key
            {
                // ディングディン音がしないようにしてくれる.
                // 
                e.SuppressKeyPress = true;
            }
        }

        // バースト検出
        //
        private async void detectionButton_Click(object sender, EventArgs e)
        {
            // The async handler keeps the UI thread free while DetectBurst runs. The main form is
            // disabled during the await and re-enabled in finally, and the progress form is closed
            // there on success, cancel or error.
            MainForm mainForm = (MainForm)this.MdiParent;

            // DataManagerのFiringRateData, BurstData は、マルチトレースモードのもの。
            // DataManager.FiringRateData and DataManager.BurstData are those concerning the firing rate and burts data
            // in the multi trace mode, respectively.

            if (DataManager.Instance.InputData != null)
            {
                try
                {
                    // The event chart, result handling and save menu below all use
                    // RasterAndFiringRateForm, so it is created first if missing.
                    if (mainForm.RasterAndFiringRateForm == null)
                    {
                        this.DrawFiringRateChart(false);
                    }

                    mainForm.Enabled = false; // 処理中はメインウインドウを無効化しておく

                    // プログレスフォーム関係
                    //
                    this.m_cancellationTokenSource = new CancellationTokenSource();
                    // The progress form gets the trace count, and each progress report advances it
                    // by one step.
                    this.ShowProgressForm(DataManager.Instance.InputData.DataParameters.NumTraces,
                        this.m_cancellationTokenSource
                        );
                    // Progress<int> created on the UI thread posts UpdateProgressForm back to that
                    // thread, so the worker never touches the form directly.
                    var progress = new Progress<int>(this.UpdateProgressForm);

                    // Normal passes the high threshold as both start and end threshold, while
                    // Schmitt passes high then low. If the method is neither, isDetected stays
                    // false and the cancel branch runs.
                    bool isDetected = false;

                    // バースト検出法の場合
                    //
                    if (this.m_detectionMethod == DetectionMethod.Normal)
                    {
                        // バースト検出
                        //
                        isDetected = await Task.Run(() =>
                            this.DetectBurst(DataManager.Instance.InputData.DataParameters.NumTraces,
                                m_binWidth, m_numBinsForSmoothing, this.m_highThreshold, this.m_highThreshold,
                                progress, this.m_cancellationTokenSource
                                )
                            );
                    }
                    else if (this.m_detectionMethod == DetectionMethod.SchmittTrigger)
                    {
                        // Schmittトリガー法によるバースト検出
                        //
                        isDetected = await Task.Run(() =>
                            this.DetectBurst(DataManager.Instance.InputData.DataParameters.NumTraces,
                                m_binWidth, m_numBinsForSmoothing, this.m_highThreshold, this.m_lowThreshold,
                                progress, this.m_cancellationTokenSource
                                )
                            );
                    }

                    // バースト検出が成功した場合
                    //
                    if (isDetected)
                    {
                        // Success path: draws burst events for the displayed trace, opens or
                        // refreshes the tables, shows Batch Export and enables the burst save
                        // menu.
                        ChartMaker chartMaker = new ChartMaker();
                        chartMaker.DrawEventChart(mainForm.RasterAndFiringRateForm._rasterAndFiringRateChart,
                            mainForm.SettingsForm.TraceNumber);

                        // バーストの結果を表示する表をつくって当該の結果を表示する。
                        this.ShowResultsInTables();

                        // exportボタンを表示する。
                        this._exportButton.Visible = true;

                        // バースト（スパイク）波形の保存メニューを有効にする
                        //
                        mainForm.RasterAndFiringRateForm.saveBurstAsCSVMenu.Enabled = true;

                        // DataManagerの各part of data に記述しておく。
                        //
                        DataManager.Instance.BatchExportManager.BinWidth = this.m_binWidth;
                        // 通常法かどうかを判定するために。
                        DataManager.Instance.BatchExportManager.DetectionMethod = this.m_detectionMethod;
                        // Stores the exact parameters of this run on BatchExportManager alongside
                        // bin width and method.
                        DataManager.Instance.BatchExportManager.HighThreshold = this.m_highThreshold;
                        DataManager.Instance.BatchExportManager.LowThreshold = this.m_lowThreshold;
                    }
                    else // バースト検出が失敗した場合（キャンセルをクリックした場合）
                    {
                        // 以前にバーストの結果を示すフォームを開けていたなら閉じる。
                        // 
                        if (mainForm.SummaryResultsTable != null)
                        {
                            // Cancel path: closes result tables left from a previous run.
                            mainForm.SummaryResultsTable.Close();
                        }
                        // 
                        // 以前にバーストの結果を示すフォームを開けていたなら閉じる。
                        // 
                        if (mainForm.IndividualResultsTable != null)
                        {
                            mainForm.IndividualResultsTable.Close();
                        }

                        // event チャートの要素を消去する。
                        //
                        var series = mainForm.RasterAndFiringRateForm._rasterAndFiringRateChart.Series.FindByName(ConstProvider.EVENT_CHART_NAME);
                        // Clears the event series so no old burst marks stay on the chart.
                        series.Points.Clear();

                        // 関連データを消去しておく。
                        //
                        DataManager.Instance.FiringRateData = null;
                        // With FiringRateData null, the Apply button recomputes it and
                        // CheckAndFormatSmoothingBins falls back to MAX_NUM_BINS.
                        DataManager.Instance.BurstData = null;
                        DataManager.Instance.SummaryData = null;


                        // exportボタンを非表示にする。
                        this._exportButton.Visible = false;

                        // バースト（スパイク）波形の保存メニューを無効にする
                        mainForm.RasterAndFiringRateForm.saveBurstAsCSVMenu.Enabled = false;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is reported; finally still restores the main form.
                    Utilities.ShowErrorMessage(ex);
                }
                finally
                {
                    // Runs whether detection finished, was cancelled or threw.
                    mainForm.Enabled = true;
                    mainForm.BringToFront(); // メインフォームを再び最前列に持ってくる

                    // プログレスフォームを閉じる
                    this.m_progressForm.Close();
                }
            }
            else
            {
                // Nothing is computed or shown until input data has been loaded.
                Utilities.ShowWariningMessage("Load input data.");
            }
        }

        /// <summary>
        /// Order of checks: the folder must exist, at least one result type must be selected, and
        /// CheckIfFileExists must return true before SaveResults runs.
        /// </summary>
        private void _exportButton_Click(object sender, EventArgs e)
        {
            string batchExportFolderPath = this._batchExportFolderPath.Text;

            // If the folder does not exist, abort tha batch expotr
            if(!System.IO.Directory.Exists( batchExportFolderPath ))
            {
                Utilities.ShowWariningMessage(
                    "The specified folder for the batch export does not exists. "
                    + "Press the [...] button below the [Export Folder] box, and set a proper folder.");
                return;
            }

            var batchExport = DataManager.Instance.BatchExportManager;
            MainForm mainForm = (MainForm)this.MdiParent;

            // With nothing selected, a warning is shown and the preferences are opened with
            // argument 2 instead of exporting.
            if (batchExport.IsNoSelection)
            {
                Utilities.ShowWariningMessage("There is no selection for the reults data to be exported. Please check appropriate boxes on the [Preferences] panel, "
                    + "and try the batch export again.");
                mainForm.SetPreferences(2);
                return;
            }

            // Output files are named after the input file without its extension, e.g. "run01.csv"
            // gives "run01".
            string fileName = System.IO.Path.GetFileNameWithoutExtension(DataManager.Instance.InputData.FilePath);

            // 選択肢と保存フォルダをＭＣＢＡメインフォームに登録済み

            // If an output file with the same name exists, check if it can be overwritten
            if (batchExport.CheckIfFileExists(mainForm, batchExportFolderPath, fileName))
            {
                // Save errors are shown to the user rather than propagated.
                try
                {
                    batchExport.SaveResults(mainForm, batchExportFolderPath, fileName);
                }
                catch (Exception ex)
                {
                    Utilities.ShowErrorMessage(ex);
                }
            }
        }


        // This method clicked if you change the expoting folder.
        //
        private void _folderPathBtn_Click(object sender, EventArgs e)
        {
            // The dialog starts at the path currently in the box.
            this._folderBrowserDialog.SelectedPath = this._batchExportFolderPath.Text;
            if (this._folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // The chained assignment updates the box and BatchExportManager. Setting the box
                // text also raises TextChanged, which writes the same path again.
                DataManager.Instance.BatchExportManager.SaveFolderPath = this._batchExportFolderPath.Text
                    = this._folderBrowserDialog.SelectedPath;
            }
        }

        private void _batchExportFolderPath_TextChanged(object sender, EventArgs e)
        {
            // Runs on every edit, so the stored path can name a folder that does not exist;
            // _exportButton_Click checks this before exporting.
            DataManager.Instance.BatchExportManager.SaveFolderPath = this._batchExportFolderPath.Text;
        }

        private void TextBox_Enter(object sender, EventArgs e)
        {
            // Shared Enter handler for all five parameter text boxes.
            TextBox textBox = (TextBox)sender;

            // Snapshot used to undo an unparsable entry when Enter is pressed.
            this.m_previousTextBoxText = textBox.Text;

            textBox.SelectAll();
            // Selecting all text lets typing replace the value. MistyRose marks an uncommitted
            // edit, and the commit or Leave paths set it back to white.
            textBox.BackColor = Color.MistyRose;
        }

        // window, threshold, 移動平均用bin数
        //
        private void AWSDRParamBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Wired to the bin width and smoothing boxes; only the Return key acts.
            TextBox textBox = (TextBox)sender;

            if (e.KeyCode == Keys.Return)   // return key
            {
                int inputValue;
                // KeyPress blocks everything but digits and backspace, so failures here are mainly
                // empty text or numbers too large for int. The box then reverts to its text from
                // focus entry.
                if (!Int32.TryParse(textBox.Text, out inputValue))
                {
                    textBox.Text = this.m_previousTextBoxText;
                    textBox.BackColor = Color.White;

                    return;
                }

                // Chooses the clamping routine by control Name, so renaming a box in the designer
                // breaks this dispatch.
                if (textBox.Name == "_windowSizeBox")
                {
                    this.CheckAndFormatWindowSize(inputValue);
                }
                else if (textBox.Name == "_smoothingBox")
                {
                    this.CheckAndFormatSmoothingBins(inputValue);
                }


                // After a committed change with data loaded, the firing rate chart is rebuilt with
                // the trace-duration check turned on.
                if (DataManager.Instance.InputData != null)
                {
                    this.DrawFiringRateChart(true);

                    // The chart now reflects the new parameters, so saving bursts is disabled
                    // until detection runs again.
                    MainForm mainForm = (MainForm)this.MdiParent;
                    // 
                    if (mainForm.RasterAndFiringRateForm != null)
                    {
                        // リザルトを表示している状態
                        mainForm.RasterAndFiringRateForm.saveBurstAsCSVMenu.Enabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Clamps to MIN_BIN_WIDTH..MAX_BIN_WIDTH, e.g. 0 becomes 1 and 2000 becomes 1000. It then
        /// redisplays the value in four digits and resets the colour.
        /// </summary>
        public void CheckAndFormatWindowSize(int binWidth)
        {
            if (binWidth >= this.MIN_BIN_WIDTH && binWidth <= this.MAX_BIN_WIDTH)
            {
                this.m_binWidth = binWidth;
            }
            else if (binWidth < this.MIN_BIN_WIDTH)
            {
                this.m_binWidth = this.MIN_BIN_WIDTH;
            }
            else if (binWidth > this.MAX_BIN_WIDTH)
            {
                this.m_binWidth = this.MAX_BIN_WIDTH;
            }
            else
            {
                throw new MCBAException("Invalid input value.");
            }

            // The text written here equals the stored value, so when focus moves to the label the
            // Leave handler finds them equal and leaves the box white.
            this._windowSizeBox.Text = this.m_binWidth.ToString("d4");
            this._windowSizeBox.BackColor = Color.White;

            // focusを外す
            this._windowSizeLabel.Focus();
        }

        /// <summary>
        /// Clamps the smoothing bin count to 0..max. It then redisplays the count in four digits
        /// and moves focus off the box.
        /// </summary>
        public void CheckAndFormatSmoothingBins(int numBinsForSmoothing)
        {
            int maxNumBins;

            // The upper limit depends on whether firing rate data exists, for example after a
            // cancelled detection clears it.
            DataManager dataManager = DataManager.Instance;
            MainForm mainForm = (MainForm)this.MdiParent;

            // データが開かれていない場合はここに入ってくる
            if (dataManager.FiringRateData == null)
            {
                maxNumBins = this.MAX_NUM_BINS;
            }
            else
            {
                // 現在のトレースのデータを取得
                double[] firingRateList =
                    dataManager.FiringRateData.TotalChFiringRateList[mainForm.SettingsForm.TraceNumber - 1];

                // Caps the bins on each side so the window 2n+1 fits the trace: 101 rate values
                // give (100*0.5) = 50, and 100 values give (int)49.5 = 49.
                maxNumBins = (int)((firingRateList.Length - 1) * 0.5);
            }


            // Example with max 50: input 70 becomes 50, and input 20 is kept.
            if (numBinsForSmoothing >= this.MIN_NUM_BINS && numBinsForSmoothing <= maxNumBins)
            {
                this.m_numBinsForSmoothing = numBinsForSmoothing;
            }
            else if (numBinsForSmoothing < this.MIN_NUM_BINS)
            {
                this.m_numBinsForSmoothing = this.MIN_NUM_BINS;
            }
            else if (numBinsForSmoothing > maxNumBins)
            {
                this.m_numBinsForSmoothing = maxNumBins;
            }
            else
            {
                throw new MCBAException("Invalid input value.");
            }

            // Four-digit display, e.g. 7 becomes "0007".
            this._smoothingBox.Text = this.m_numBinsForSmoothing.ToString("d4");
            this._smoothingBox.BackColor = Color.White;
            // フォーカスを外す
            this._smoothingLabel.Focus();
        }






        // window, threshold, 移動平均用bin数 共通メソッド
        //
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Drops every key except '0'-'9' and backspace, so minus signs and decimal points
            // cannot be typed, even in the threshold boxes.
            if ((e.KeyChar < '0' || '9' < e.KeyChar) && e.KeyChar != '\b')
            {
                e.Handled = true;
                return;
            }
        }
        /// <summary>
        /// On leaving a bin width, smoothing or median box, the text is compared with the stored
        /// value. If they match, the box turns white. If the text parses to a different number, the
        /// uncommitted text and its colour stay. If it does not parse, the stored value is
        /// restored.
        /// </summary>
        private void AWSDRParamBox_Leave(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            int currentValue = 0;

            // window size 
            if (textBox.Name == "_windowSizeBox")
            {
                currentValue = this.m_binWidth;
            }
            else if (textBox.Name == "_smoothingBox")
            {
                currentValue = this.m_numBinsForSmoothing;
            }
            else if (textBox.Name == "_medianThresholdBox")
            {
                currentValue = this.m_medianMultiple;
            }

            try
            {
                // Int32.Parse throws on empty or out-of-range text. The catch then restores the
                // stored value, e.g. empty bin width text becomes "1000".
                if (currentValue == Int32.Parse(textBox.Text))
                    {
                        textBox.BackColor = Color.White; 
                    }
            }
            catch(Exception)
            {
                // 元の値に戻しておく。
                //
                textBox.Text = currentValue.ToString("d4");
                textBox.BackColor = Color.White;
            }
        }


        // 各種パネル : burst detector, high threshold, low threshold
        //
        private void _SchmittDetectorButton_CheckedChanged(object sender, EventArgs e)
        {
            // SchmittボタンのチェックONで、low thresholdは動作可能
            //
            if (this._SchmittDetectorButton.Checked == true)
            {
                // On switching to Schmitt, the low threshold box text is re-validated against the
                // current high. For example, if the high was lowered to 300 while in Normal, a low
                // of "0500" is clamped to 300.
                this.m_detectionMethod = DetectionMethod.SchmittTrigger;

                // low thresholdの調整パネルに表示する
                this._lowThresholdBox.Enabled = true;

                // low thresholdの計算処理
                this.CheckAndFormatLowThreshold(double.Parse(this._lowThresholdBox.Text));
            }
            else
            {
                this.m_detectionMethod = DetectionMethod.Normal;
                // 動作不可能
                this._lowThresholdBox.Enabled = false;
            }

            // Redraws the lines for the new method; this does nothing when no chart form exists.
            this.DrawThresholdLine();
        }

        // threshold, low threshold
        private void _thresholdBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Enter-key commit for the high and low threshold boxes, dispatched by control Name.
            TextBox textBox = (TextBox)sender;

            if (e.KeyCode == Keys.Return)   // return key
            {
                double threshold;

                // An unparsable entry, such as empty text, reverts to the text saved on focus
                // entry.
                if (!double.TryParse(textBox.Text, out threshold))
                {
                    textBox.Text = this.m_previousTextBoxText;
                    textBox.BackColor = Color.White;

                    return;
                }

                if (textBox.Name == "_thresholdBox")
                {
                    this.CheckAndFormatThreshold(threshold);
                }
                else if (textBox.Name == "_lowThresholdBox")
                {
                    this.CheckAndFormatLowThreshold(threshold);
                }


                // プロットするファイルが開いている場合
                //
                MainForm mainForm = (MainForm)this.MdiParent;
                // With the chart already open, only the threshold lines are redrawn. With data but
                // no chart yet, the whole chart is built, which also draws the lines.
                if (DataManager.Instance.InputData != null && mainForm.RasterAndFiringRateForm != null)
                {
                    this.DrawThresholdLine();
                }
                // プロットするファイルが開いていない場合。
                else if (DataManager.Instance.InputData != null && mainForm.RasterAndFiringRateForm == null)
                {
                    this.DrawFiringRateChart(false);
                }

            }
        }

        /// <summary>
        /// Clamps the high threshold to 1..9999 and shows its integer part in four digits.
        /// </summary>
        public void CheckAndFormatThreshold(double threshold)
        {
            if (threshold >= this.MIN_THRESHOLD && threshold <= this.MAX_THRESHOLD)
            {
                this.m_highThreshold = threshold;
            }
            else if (threshold < this.MIN_THRESHOLD)
            {
                this.m_highThreshold = this.MIN_THRESHOLD;
            }
            else if (threshold > this.MAX_THRESHOLD)
            {
                this.m_highThreshold = this.MAX_THRESHOLD;
            }
            else
            {
                throw new MCBAException("Invalid input value.");
            }

            // Truncation shows the integer part only; a value of 1234.9 would display as "1234".
            this._thresholdBox.Text = ((int)this.m_highThreshold).ToString("d4");
            this._thresholdBox.BackColor = Color.White;

            // フォーカスを外

            this._highThresholdLabel.Focus();

            // In Schmitt mode every committed high resets the low to half of it, overwriting any
            // earlier low, e.g. high 800 gives low 400.
            if(this.m_detectionMethod == DetectionMethod.SchmittTrigger)
            {
                this.CheckAndFormatLowThreshold(this.m_highThreshold * 0.5);
            }
        }

        /// <summary>
        /// Keeps low within [MIN_THRESHOLD, high], e.g. with high 1000, input 1200 becomes 1000 and
        /// input 0 becomes 1.
        /// </summary>
        public void CheckAndFormatLowThreshold(double threshold)
        {
            if (threshold >= this.MIN_THRESHOLD && threshold <= this.m_highThreshold)
            {
                this.m_lowThreshold = threshold;
            }
            else if (threshold < this.MIN_THRESHOLD)
            {
                this.m_lowThreshold = this.MIN_THRESHOLD;
            }
            else if (threshold > this.m_highThreshold)
            {
                this.m_lowThreshold = this.m_highThreshold;
            }
            else
            {
                throw new MCBAException("Invalid input value.");
            }

            this._lowThresholdBox.Text = ((int)this.m_lowThreshold).ToString("d4");
            this._lowThresholdBox.BackColor = Color.White;

            // フォーカスを外
            this._lowThresholdLabel.Focus();
        }

        /// <summary>
        /// Leave handler for both threshold boxes, with the same keep, leave or restore rules as
        /// AWSDRParamBox_Leave but using double values.
        /// </summary>
        private void _thresholdBox_Leave(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;

            // 処理をキャンセルする前の値
            //
            double currentValue = 0.0;
            if (textBox.Name == "_thresholdBox")
            {
                currentValue = this.m_highThreshold;
            }
            else if (textBox.Name == "_lowThresholdBox")
            {
                currentValue = this.m_lowThreshold;
            }

            try
            {
                // && binds tighter than ||, so empty text counts as unchanged only when the stored
                // value is NaN. Otherwise the parsed text is compared, and empty text makes
                // double.Parse throw into the restore path.
                if (double.IsNaN(currentValue) && textBox.Text == "" || currentValue == double.Parse(textBox.Text))
                    {
                        textBox.BackColor = Color.White;
                    }
            }
            catch(Exception)
            {
                // 元の値に戻しておく。
                //
                textBox.Text = ((int)currentValue).ToString("d4");
                textBox.BackColor = Color.White;
            }
        }


        // 各種パネル : median threshold
        private void _medianThresholdBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Commits the median multiple on Enter: parse, truncate to the step, then clamp. No
            // chart is redrawn until Apply is clicked.
            TextBox textBox = (TextBox)sender;

            if (e.KeyCode == Keys.Return)   // return key
            {
                int medianMultiple;
                if (!Int32.TryParse(textBox.Text, out medianMultiple))
                {
                    textBox.Text = this.m_previousTextBoxText;
                    textBox.BackColor = Color.White;

                    return;
                }

                //50 の倍数に切り捨て
                medianMultiple = medianMultiple / MEDIAN_MULTIPLE_STEP * MEDIAN_MULTIPLE_STEP;
                // Examples: 1234 gives 1200 and is kept; 30 truncates to 0 and is clamped to 50;
                // 9990 gives 9950 and is clamped to 9500.
                this.CheckAndFormatMedianMultiple(medianMultiple);
            }
        }

        /// <summary>
        /// Clamps to 50..9500 and shows four digits, so 500 becomes "0500" and 50 becomes "0050".
        /// </summary>
        public void CheckAndFormatMedianMultiple(int medianMultiple)
        {
            if (medianMultiple >= this.MIN_MEDIAN_MULTIPLE && medianMultiple <= this.MAX_MEDIAN_MULTIPLE)
            {
                this.m_medianMultiple = medianMultiple;
            }
            else if (medianMultiple < this.MIN_MEDIAN_MULTIPLE)
            {
                this.m_medianMultiple = this.MIN_MEDIAN_MULTIPLE;
            }
            else if (medianMultiple > this.MAX_MEDIAN_MULTIPLE)
            {
                this.m_medianMultiple = this.MAX_MEDIAN_MULTIPLE;
            }
            else
            {
                throw new MCBAException("Invalid input value.");
            }

            this._medianThresholdBox.Text = this.m_medianMultiple.ToString("d4");
            this._medianThresholdBox.BackColor = Color.White;

            // フォーカスを外す
            this._medianThresholdLabel.Focus();
        }
  
        /// <summary>
        /// Sets the high threshold from the current trace's smoothed total firing rate, then
        /// redraws the threshold lines.
        /// </summary>
        private void _medianThresholdApplyButton_Click(object sender, EventArgs e)
        {
            if (DataManager.Instance.InputData != null)
            {
                MainForm mainForm = (MainForm)this.MdiParent;
                if (DataManager.Instance.FiringRateData == null)   // a cancelled detection clears it
                {
                    FiringRateCalculator.GetFiringRate(this.m_traceNum, this.m_binWidth, false, this.m_numBinsForSmoothing);
                }
                double[] firingRateList =
                    DataManager.Instance.FiringRateData.SmoothedTotalChFiringRateList[mainForm.SettingsForm.TraceNumber - 1];

                // Reads the box text, not m_medianMultiple, so an entry not yet committed with
                // Enter is used without rounding or clamping. The property setter does not clamp
                // either. Example: median 20 and "0500" give 20 / 0.6745 * 500 * 0.01 ≈ 148.3,
                // shown as "0148".
                this.HighThreshold = Utilities.GetMedian(firingRateList) / 0.6745 * int.Parse(this._medianThresholdBox.Text) * 0.01;

                // In Schmitt mode the low threshold follows at half the new high, matching
                // CheckAndFormatThreshold.
                if (m_detectionMethod == DetectionMethod.SchmittTrigger)
                {
                    this.LowThreshold = this.m_highThreshold * 0.5;
                }

                this.DrawThresholdLine();

            }
        }




        // The followings are pivate methods

        private void GetTraceNum()
        {
            // The NumericUpDown holds a decimal, so it is rounded to an int here. Focus then moves
            // to the label so the box stops taking keystrokes.
            this.m_traceNum = (int)Math.Round(this._traceNumBox.Value);

            // フォーカスを外す
            this._traceLabel.Focus();
        }

        // Draw firing rate chart
        //
        private void DrawFiringRateChart(bool traceDurationCheck)
        {
            // Recomputes the firing rate for the shown trace and draws the raster, firing rate and
            // threshold lines. It creates the chart form first if needed, and shows errors instead
            // of throwing them.
            try
            {
                MainForm mainForm = (MainForm)this.MdiParent;

                FiringRateCalculator.GetFiringRate(mainForm.SettingsForm.TraceNumber, mainForm.SettingsForm.BinWidth, traceDurationCheck,
                    mainForm.SettingsForm.NumBinsForSmoothing);

                // 最初に実験データを読み込んでプロットするときは、ラスタープロットのフォームがない状態なので、作成する。
                // データを保存するときも。
                // 
                if (mainForm.RasterAndFiringRateForm == null)
                {
                    mainForm.MakeRasterAndFiringRateForm();
                }
                
                ChartMaker chartMaker = new ChartMaker();
                chartMaker.DrawRasterPlotAndFiringRateChart(mainForm.RasterAndFiringRateForm,
                    mainForm.SettingsForm.TraceNumber, m_binWidth,
                    this.m_detectionMethod,
                    this.m_highThreshold, this.m_lowThreshold);
             }
            catch (Exception ex)
            {
                Utilities.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Does nothing until a chart form exists; otherwise redraws the lines for the current
        /// method and thresholds.
        /// </summary>
        private void DrawThresholdLine()
        {
            MainForm mainForm = (MainForm)this.MdiParent;
            if (mainForm.RasterAndFiringRateForm == null)
            {
                return;
            }

            ChartMaker chartMaker = new ChartMaker();
            chartMaker.DrawThresholdLines( mainForm.RasterAndFiringRateForm._rasterAndFiringRateChart, mainForm.SettingsForm.TraceNumber,
                this.m_detectionMethod, this.m_highThreshold, this.m_lowThreshold);

        }


        /// <summary>
        /// バースト検出する。ここではnormal法とSchnitt trigger法。
        /// </summary>
        /// <param name="numTraces">トレース数</param>
        /// <param name="binWidth">binの幅。</param>
        /// <param name="numBinsForSmoothing">移動平均の際に使用するbinの数</param>
        /// <param name="startThreshold">normal法ではスレッショルド（high）、Schnitt法ではスレッショルド（high）を入れる。</param>
        /// <param name="endThreshold">normal法はスレッショルド（high）を入れ、Schnitt法ではスレッショルド（low）を入れる。</param>
        /// <param name="progress"></param>
        /// <param name="cancellationTokenSource"></param>
        /// <returns></returns>
        private bool DetectBurst(int numTraces, int binWidth, int numBinsForSmoothing, double startThreshold, double endThreshold,
            IProgress<int> progress, CancellationTokenSource cancellationTokenSource)
        {
            // Runs on a thread-pool thread via Task.Run. For each trace 1..numTraces it computes
            // the firing rate, then burst data with the method from m_detectionMethod, then
            // reports progress. Cancellation is checked before each trace.
            try
            {
                for (int traceNum = 1; traceNum <= numTraces; traceNum++)
                {
                    // prepare for cancellation
                    //
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        // Throws OperationCanceledException, which the catch below turns into
                        // false.
                        cancellationTokenSource.Token.ThrowIfCancellationRequested();
                    }

                    // Firing rateを算出
                    FiringRateCalculator.GetFiringRate(traceNum, binWidth, false, numBinsForSmoothing);
                

                    // バースト検出
                    BurstDetector.GetBurstData(traceNum, this.m_detectionMethod, startThreshold, endThreshold);
                
                    // 進捗報告
                    progress.Report(traceNum);
                }
            }
            catch (Exception)
            {
                // キャンセル時はここに入る。
                return false;
            }
            // Reached only when every trace finished. Any exception, not only a cancel, makes the
            // method return false and sends the caller down the cancel path.
            return true;
        }

        /// <summary>
        /// 進捗状況を示すプログレスフォームを開く
        /// </summary>
        private void ShowProgressForm(int count, CancellationTokenSource cancellationTokenSource)
        {
            // The progress form is given the shared token source together with the step count.
            this.m_progressForm = new ProgressForm(count, cancellationTokenSource);
            this.m_progressForm.Show();
        }

        /// <summary>
        /// 進捗状況を更新する
        /// </summary>
        private void UpdateProgressForm(int val)
        {
            // The reported value is ignored; each report advances the bar by one step, so
            // NumTraces reports fill it.
            this.m_progressForm.ProgressBar.PerformStep();
        }

        /// <summary>
        /// 各チャンネルのデータくオリティを調べて、バーストのデータを表示する表を表示する。
        /// </summary>
        private void ShowResultsInTables()
        {
            // Creates each result form on first use, or brings the existing one forward. It then
            // rebuilds SummaryData for all traces and writes it into both forms.
            MainForm mainForm = (MainForm)this.MdiParent;

            // まだ開いていない場合
            if (mainForm.IndividualResultsTable == null)
            {
                mainForm.IndividualResultsTable = this.MakeIndividualResultsTable();
            }
            else // 表を表示するばあい
            {
                mainForm.IndividualResultsTable.Show();
                mainForm.IndividualResultsTable.BringToFront();
            }


            // まだ開いていない場合
            if (mainForm.SummaryResultsTable == null)
            {
                mainForm.SummaryResultsTable = this.MakeSummaryResultsTable();
            }
            else // 表を表示するばあい
            {
                // The existing summary table is cleared before new results are written; the
                // individual table is not cleared here.
                mainForm.SummaryResultsTable._summaryResultsTable.Clear();
                mainForm.SummaryResultsTable.Show();
                mainForm.SummaryResultsTable.BringToFront();
            }

            // SummaryData is bound to the summary form. The trace list covers every trace, e.g.
            // NumTraces 3 gives {1, 2, 3}.
            SummaryData summaryData = new SummaryData(mainForm.SummaryResultsTable);
            int[] traceNumList = new Int32[DataManager.Instance.InputData.DataParameters.NumTraces];
            for (int i = 0; i < traceNumList.Length; i++)
            {
                traceNumList[i] = i + 1;
            }

            // "All"と"Total"をout put resultから除外します。
            summaryData.CreateSummaryResultsTable(summaryData.SummaryResultsTable, traceNumList, false);
            summaryData.CreateIndividualResultsTable(summaryData.IndividualResultsTable, traceNumList, false);

            // Kept in DataManager for later use; the cancel path in detectionButton_Click sets it
            // back to null.
            DataManager.Instance.SummaryData = summaryData;

            mainForm.SummaryResultsTable.WriteResultsToTable(summaryData);
            mainForm.IndividualResultsTable.WriteResultsToTable(summaryData);


        }


        /// <summary>
        /// 各チャンネルの計算結果を保存するための表を用意する。
        /// </summary>
        /// <returns></returns>
        private SummaryResultsTable MakeSummaryResultsTable()
        {
            // Position and size come from entry 2 of MainForm.FormLocationAndSizeList, and the
            // table is shown as an MDI child.
            SummaryResultsTable resultsTable = new SummaryResultsTable();

            MainForm mainForm = (MainForm)this.MdiParent;

            FormLocationAndSize[] formLocationAndSizeList = mainForm.FormLocationAndSizeList;
            resultsTable.Location = formLocationAndSizeList[2].FormLocation;
            resultsTable.Size = formLocationAndSizeList[2].FormSize;
            mainForm.ShowAsChildForm(resultsTable);

            return resultsTable;
        }

        private IndividualResultsTable MakeIndividualResultsTable()
        {
            // Same as MakeSummaryResultsTable but placed from entry 3 of the list.
            IndividualResultsTable resultsTable = new IndividualResultsTable();

            MainForm mainForm = (MainForm)this.MdiParent;

            FormLocationAndSize[] formLocationAndSizeList = mainForm.FormLocationAndSizeList;
            resultsTable.Location = formLocationAndSizeList[3].FormLocation;
            resultsTable.Size = formLocationAndSizeList[3].FormSize;
            mainForm.ShowAsChildForm(resultsTable);

            return resultsTable;
        }
    }
}
