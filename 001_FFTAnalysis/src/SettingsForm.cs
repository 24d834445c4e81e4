/*
 * Acts as the side panel that gathers short-time FFT settings, starts the analysis and picks which
 * trace and channel the PSD charts show. Control values are loaded from and written back to
 * AppSettings field by field, and on Execute they are checked, packed into SettingsFormParams and
 * passed to STFTExecutor on a worker task while the MDI parent is disabled and a progress form
 * counts steps. The result and its parameters are stored on DataManager, which the trace box, the
 * 8 × 8 channel grid and batch export then read. Numeric text boxes share one edit cycle: Enter
 * saves the text and tints the box, and pressing Enter clamps, pads and commits the value.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;
using TextBox = System.Windows.Forms.TextBox;
using HeaderInfo = FFTAnalysis.File.HeaderInfo;

namespace FFTAnalysis
{
    public partial class SettingsForm : Form
    {
        /// <summary>
        /// Setting the box's Value raises ValueChanged when the number differs, so assigning this
        /// also stores the number and redraws the PSD charts when data and a channel exist;
        /// NumericUpDown throws for values outside its 1 to 10000 range.
        /// </summary>
        public int TraceNumber { get { return m_traceNum; } set { m_traceNum = value;  _traceNumBox.Value = m_traceNum; } }
        /// <summary>
        /// Holds -1 until a channel is chosen, otherwise a 1-based channel number from 1 to 64.
        /// </summary>
        public int ActiveChannelNum { get { return m_activeChannelNum; } }

        /// <summary>
        /// Gives other forms direct access to the range boxes, so text they write skips the
        /// clamping done on Enter.
        /// </summary>
        public TextBox MinTraceTimeBox { get { return _minTraceTimeBox; } }
        public TextBox MaxTraceTimeBox { get { return _maxTraceTimeBox; } }
        public TextBox MinBandWidthBox { get { return _minBandWidthBox; } }
        public TextBox MaxBandWidthBox { get { return _maxBandWidthBox; } }

        /// <summary>
        /// Together with the column count this gives 64 channel boxes, laid out in row-major order.
        /// </summary>
        private const int NUM_CHANNEL_ROWS = 8;
        private const int NUM_CHANNEL_COLUMNS = 8;

        /// <summary>
        /// Gap in pixels between neighbouring channel boxes.
        /// </summary>
        private const int   BOX_UNIT_SIZE = 5;
        /// <summary>
        /// Window overlap entered on Enter is clamped to this range, so 70 becomes 50.
        /// </summary>
        private double MIN_OVERLAP_PERCENTAGE = 0.0;
        private double MAX_OVERLAP_PERCENTAGE = 50.0;
        
        private int m_traceNum = ConstProvider.DEFAULT_TRACE_NUM;
        /// <summary>
        /// Reset to -1 in the constructor, so 0 is never seen as an active channel.
        /// </summary>
        private int m_activeChannelNum = 0;

        /// <summary>
        /// Box index i is drawn for channel i + 1; filled once by SetChannelBoxPositions before any
        /// image is drawn or any click is tested.
        /// </summary>
        private Rectangle[] m_channelBoxPositions;
        /// <summary>
        /// Shared by all numeric boxes: written on Enter, restored on an unparsable Enter key,
        /// compared on Leave.
        /// </summary>
        private string m_previousTextBoxText;
        /// <summary>
        /// A new source is created for each run and handed to both the progress form and the
        /// executor.
        /// </summary>
        private CancellationTokenSource m_cancellationTokenSource;
        private FFTProgressForm m_progressForm;

        public SettingsForm(AppSettings appSettings)
        {
            InitializeComponent();

            // use standards font
            this.Font = new Font("Arial", 9);

            // Setting combo indices and radio buttons here fires their change handlers, so the
            // window-size label and the band-width layout already follow the loaded settings.
            LoadSettings(appSettings);

            _traceNumBox.Value = m_traceNum;
            // Must run before CreateChannelBoxImage, which iterates the rectangle array.
            SetChannelBoxPositions();
            // With -1 no box matches index activeChannelNum - 1, so the first image has no red
            // box.
            m_activeChannelNum = -1;
            _channelPictureBox.Image = CreateChannelBoxImage(m_activeChannelNum);
            // Assigning the text fires TextChanged, which writes the same path back to the batch
            // export manager.
            _batchExportFolderPath.Text = DataManager.Instance.BatchExportManager.SaveFolderPath;
        }

        private void LoadSettings(AppSettings appSettings)
        {
            _minTraceTimeBox.Text = appSettings.m_minTraceTimeBox;
            _maxTraceTimeBox.Text = appSettings.m_maxTraceTimeBox;
            _stepFrequencyComboBox.SelectedIndex = appSettings.m_stepFrequencyComboBox;
            _linearButton.Checked = appSettings.m_linearButton;
            _logButton.Checked = appSettings.m_logButton;
            _minBandWidthBox.Text = appSettings.m_minBandWidthBox;
            _maxBandWidthBox.Text = appSettings.m_maxBandWidthBox;
            _hannButton.Checked = appSettings.m_hannButton;
            _hammingButton.Checked = appSettings.m_hammingButton;
            _windowOverlapBox.Text = appSettings.m_windowOverlapBox;
            _humNoiseComboBox.SelectedIndex = appSettings.m_humNoiseComboBox;
            _meanButton.Checked = appSettings.m_meanButton;
            _peakButton.Checked = appSettings.m_peakButton;
        }

        /// <summary>
        /// Mirrors LoadSettings field for field, so a control added to one method needs the same
        /// line in the other to survive a save and reload.
        /// </summary>
        public void WriteSettings(AppSettings appSettings)
        {
            appSettings.m_minTraceTimeBox  = _minTraceTimeBox.Text;
            appSettings.m_maxTraceTimeBox  = _maxTraceTimeBox.Text;
            appSettings.m_stepFrequencyComboBox = _stepFrequencyComboBox.SelectedIndex;
            appSettings.m_linearButton     = _linearButton.Checked;
            appSettings.m_logButton        = _logButton.Checked;
            appSettings.m_minBandWidthBox  = _minBandWidthBox.Text;
            appSettings.m_maxBandWidthBox  = _maxBandWidthBox.Text;
            appSettings.m_hannButton       = _hannButton.Checked;
            appSettings.m_hammingButton    = _hammingButton.Checked;
            appSettings.m_windowOverlapBox = _windowOverlapBox.Text;
            appSettings.m_humNoiseComboBox = _humNoiseComboBox.SelectedIndex;
            appSettings.m_meanButton = _meanButton.Checked;
            appSettings.m_peakButton = _peakButton.Checked;
        }

        private void _traceNumBox_ValueChanged(object sender, EventArgs e)
        {
            // Reads the number first so the redraw below uses the new trace.
            StoreTraceNum();

            var stftData = DataManager.Instance.STFTAnalysisData;
            var mainForm = (MainForm)MdiParent;
            var activeChannelNum = mainForm.SettingsForm.ActiveChannelNum;

            // Charts are drawn only after an analysis exists and a channel is selected; otherwise
            // only the number is stored.
            if (stftData != null && activeChannelNum != -1)
            {
                ChartMaker chartMaker = new ChartMaker();
                chartMaker.DrawPSDCharts(m_traceNum, activeChannelNum, mainForm);
            }
        }

        private void _traceNumBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Marks the Enter key press as handled so it produces no KeyPress in the box.
            if (e.KeyCode == Keys.Enter) e.SuppressKeyPress = true;
        }

        private void StoreTraceNum()
        {
            // The box has whole-number values from 1 to 10000, so rounding only converts the
            // decimal to int.
            m_traceNum = (int)Math.Round(_traceNumBox.Value);
            _traceLabel.Focus();
        }

        private void _channelPictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            STFTData stftData = DataManager.Instance.STFTAnalysisData;
            if (stftData == null) return;

            int channelNum = CheckClickPoint(new Point(e.X, e.Y));
            // A click in a gap between boxes returns -1 and a click on the current channel changes
            // nothing, so neither redraws.
            if (channelNum != -1 && channelNum != m_activeChannelNum)
            {
                SetChannel(channelNum);

                var mainForm = (MainForm)MdiParent;
                int traceNumber = mainForm.SettingsForm.TraceNumber;

                ChartMaker chartMaker = new ChartMaker();
                chartMaker.DrawPSDCharts(traceNumber, channelNum, mainForm);
            }
        }

        /// <summary>
        /// Replaces the grid image with one that highlights the given channel and shows it as "Ch."
        /// plus two digits, so channel 5 reads "Ch.05".
        /// </summary>
        public void SetChannel(int channelNum)
        {
            m_activeChannelNum = channelNum;
            // The old bitmap is disposed before being replaced so each redraw does not keep an
            // extra GDI image alive.
            if (_channelPictureBox.Image != null) _channelPictureBox.Image.Dispose();
            _channelPictureBox.Image = CreateChannelBoxImage(m_activeChannelNum);
            _channelLabel.Text = "Ch." + m_activeChannelNum.ToString("D2");
            _channelLabel.Visible = true;
        }

        // Set positions of channel boxes
        private void SetChannelBoxPositions()
        {
            // Boxes are 15 px squares on a 20 px pitch starting at (5, 5), so channel 1 covers x 5
            // to 19 and the last column starts at x 145, ending at 160 inside the 165 px picture
            // box.
            m_channelBoxPositions = new Rectangle[NUM_CHANNEL_ROWS * NUM_CHANNEL_COLUMNS];
            Size boxSize = new Size(15, 15);

            Point boxPoint = new Point(5, 5);

            int count = 0;
            for (int row = 0; row < NUM_CHANNEL_ROWS; row++)
            {
                for (int col = 0; col < NUM_CHANNEL_COLUMNS; col++)
                {
                    m_channelBoxPositions[count] = new Rectangle(boxPoint, boxSize);
                    boxPoint.X += boxSize.Width + BOX_UNIT_SIZE;
                    count++;
                }
                // Resetting X returns to the left edge, and Y moves down one 20 px row.
                boxPoint.X = 5;
                boxPoint.Y += boxSize.Height + BOX_UNIT_SIZE;
            }
        }

        // Draw boxes of channel position and set color of active channel
        private Bitmap CreateChannelBoxImage(int activeChannelNum)
        {
            // The width is used for both sides, so the image is square.
            Bitmap bmp = new Bitmap(_channelPictureBox.Width, _channelPictureBox.Width);
            Graphics g = Graphics.FromImage(bmp);
            var rect = new Rectangle(0, 0, _channelPictureBox.Width, _channelPictureBox.Width);
            g.FillRectangle(Brushes.WhiteSmoke, rect);

            Pen p = new Pen(Color.Black, 2);
            for (int i = 0; i < m_channelBoxPositions.Length; i++)
            {
                // Channel numbers are 1-based while the array is 0-based, so channel 10 fills
                // index 9, the second box of the second row.
                if (i == activeChannelNum - 1)
                {
                    g.FillRectangle(Brushes.Red, m_channelBoxPositions[i]);
                }
                g.DrawRectangle(p, m_channelBoxPositions[i]);
            }
            g.Dispose();
            p.Dispose();

            return bmp;
        }

        /// <summary>
        /// Returns the 1-based channel under the point or -1; Rectangle.Contains includes the left
        /// and top edges but not the right and bottom, so (20, 5) falls in the gap after channel 1.
        /// A click at (30, 50) hits column 1 of row 2, index 17, channel 18.
        /// </summary>
        private int CheckClickPoint(Point clickPoint)
        {
            if (m_channelBoxPositions == null) return -1;

            int channelNum = -1;
            for (int i = 0; i < m_channelBoxPositions.Length; i++)
            {
                if (m_channelBoxPositions[i].Contains(clickPoint)) channelNum = i + 1;
            }
            return channelNum;
        }

        private async void _fftAnalysisButton_Click(object sender, EventArgs e)
        {
            if (DataManager.Instance.HeaderInfo == null)
            {
                Utilities.ShowWariningMessage("Load input data.");
                return;
            }

            try
            {
                // CheckFFTParams and the parsing throw on bad input; the catch shows the message
                // and finally re-enables the main form.
                CheckFFTParams();
                var settingsFormParams = StoreFFTParams();

                var mainForm = (MainForm)MdiParent;
                mainForm.Enabled = false; // disable the main form to avoid unexpected inputs
                m_cancellationTokenSource = new CancellationTokenSource();

                HeaderInfo headerInfo = DataManager.Instance.HeaderInfo;
                // The progress total is the number of trace and channel pairs, so 100 traces with
                // 32 active channels give 3200 steps.
                ShowProgressForm(headerInfo.TraceCount * headerInfo.ActiveChannelCount, m_cancellationTokenSource);
                // Progress<int> is created on the UI thread, so UpdateProgressForm runs there even
                // though the executor reports from a worker.
                var progress = new Progress<int>(UpdateProgressForm);

                // Task.Run unwraps the async lambda's task, so the await yields the STFTData
                // itself while the UI stays responsive.
                STFTData stftData = await Task.Run(() => STFTExecutor.ExecuteSTFTAsync(settingsFormParams, progress, m_cancellationTokenSource));

                // A null result leaves the previous parameters and data on DataManager unchanged
                // and hides the export button.
                if (stftData != null)
                {
                    DataManager.Instance.SettingsFormParams = settingsFormParams;
                    DataManager.Instance.STFTAnalysisData = stftData;

                    int traceNum   = mainForm.SettingsForm.TraceNumber;
                    int channelNum = GetChannelNum(mainForm);

                    // NaN thresholds mark that power limits must be derived anew from the new data
                    // in auto mode.
                    if (DataManager.Instance.SpectrogramDisplayParams.IsAutoQuantization)
                    {
                        DataManager.Instance.SpectrogramDisplayParams.MinPowerThreshold = Double.NaN;
                        DataManager.Instance.SpectrogramDisplayParams.MaxPowerThreshold = Double.NaN;
                    }

                    ChartMaker chartMaker = new ChartMaker();
                    chartMaker.DrawPSDCharts(traceNum, channelNum, mainForm);
                    _exportButton.Visible = true;
                }
                else
                {
                    _exportButton.Visible = false;
                }
            }
            catch (Exception ex)
            {
                Utilities.ShowExceptionMessage(ex);
            }
            finally
            {
                // Runs on success, failure and null results alike, so the main form is never left
                // disabled.
                var mainForm = (MainForm)MdiParent;
                mainForm.Enabled = true;
                mainForm.BringToFront();
                if (m_progressForm != null) m_progressForm.Close();
            }
        }

        /// <summary>
        /// Throws FAException on the first rule broken. The trace span must be at least one window:
        /// with a 10000 Hz sampling rate and 39.06 Hz step, the window is 256 points of 0.1 ms
        /// each, so the span must reach 25.6 ms.
        /// </summary>
        private void CheckFFTParams()
        {
            double startTraceTime = Double.Parse(_minTraceTimeBox.Text);
            double endTraceTime = Double.Parse(_maxTraceTimeBox.Text);

            double stepFrequency = ConstProvider.STEP_FREQUENCY_LIST[_stepFrequencyComboBox.SelectedIndex];
            // Casting truncates, so 10000 / 39.06 = 256.02 becomes 256 points.
            int fftPointsPerWindow = (int)(DataManager.Instance.HeaderInfo.SamplingFrequency / stepFrequency);

            double inputSamplingFrequency = DataManager.Instance.HeaderInfo.SamplingFrequency;
            double minTraceWindowTime = fftPointsPerWindow * (1 / inputSamplingFrequency * 1000); // in millisecond

            if (startTraceTime > endTraceTime)
            {
                throw new FAException("Invalid trace time.");
            }

            else if (endTraceTime - startTraceTime < minTraceWindowTime)
            {
                throw new FAException("The trace time setting must be longer than a single window time, " + minTraceWindowTime + " msec.");
            }

            startTraceTime = Double.Parse(_minBandWidthBox.Text);
            endTraceTime = Double.Parse(_maxBandWidthBox.Text);

            if (startTraceTime >= endTraceTime)
            {
                throw new FAException("Invalid band width.");
            }

            // Indices 0 to 2 are the combo's first three entries, 625.0, 312.5 and 156.3 Hz; any
            // hum mode other than "none" is refused for them.
            if (_humNoiseComboBox.SelectedIndex != 0 && _stepFrequencyComboBox.SelectedIndex <= 2)
            {
                throw new FAException("The hum noise removal cannot be applied to this step frequency setting.");
            }
        }

        /// <summary>
        /// Reads the controls after CheckFFTParams has passed, so a value that cannot be parsed
        /// here has already thrown there.
        /// </summary>
        private SettingsFormParams StoreFFTParams()
        {
            SettingsFormParams settingsFormParams = new SettingsFormParams();
            settingsFormParams.AnalysisStartTime = Utilities.ConvertStringToDouble(_minTraceTimeBox.Text);
            settingsFormParams.AnalysisEndTime   = Utilities.ConvertStringToDouble(_maxTraceTimeBox.Text);

            double stepFrequency = ConstProvider.STEP_FREQUENCY_LIST[_stepFrequencyComboBox.SelectedIndex];
            // Uses the same truncating division as CheckFFTParams, so the validated window and the
            // executed one match.
            settingsFormParams.NumPointsWindow = (int)(DataManager.Instance.HeaderInfo.SamplingFrequency / stepFrequency);

            if (_linearButton.Checked)
            {
                settingsFormParams.IsYAxisLog = false;
            }
            else
            {
                settingsFormParams.IsYAxisLog = true;
            }
            settingsFormParams.MinBandFrequency = Double.Parse(_minBandWidthBox.Text);
            settingsFormParams.MaxBandFrequency = Double.Parse(_maxBandWidthBox.Text);

            // If neither window radio button is checked, WindowFunctionType keeps whatever a new
            // SettingsFormParams holds.
            if (_hannButton.Checked)
            {
                settingsFormParams.WindowFunctionType = WindowFunctionType.Hann;
            }
            else if (_hammingButton.Checked)
            {
                settingsFormParams.WindowFunctionType = WindowFunctionType.Hamming;
            }
            settingsFormParams.WindowOverlap = Double.Parse(_windowOverlapBox.Text);
            // The combo index is cast straight to the enum, so the order "none", "50 Hz", "60 Hz"
            // must stay aligned with the enum's numeric values.
            settingsFormParams.HumNoiseRemovalMode = (HumNoiseRemovalMode)_humNoiseComboBox.SelectedIndex;

            // Peak PSD is implied whenever Mean is not checked.
            settingsFormParams.IsMeanPSD = _meanButton.Checked;

            return settingsFormParams;
        }

        private void ShowProgressForm(int count, CancellationTokenSource cancellationTokenSource)
        {
            m_progressForm = new FFTProgressForm(count, cancellationTokenSource);
            m_progressForm.Show();
        }

        /// <summary>
        /// The reported value is ignored; each report advances the bar by one step.
        /// </summary>
        private void UpdateProgressForm(int val)
        {
            m_progressForm.FFTProgressBar.PerformStep();
        }

        /// <summary>
        /// When no channel was picked, the default channel is selected and highlighted so the grid
        /// matches the drawn charts.
        /// </summary>
        private int GetChannelNum(MainForm mainForm)
        {
            int channelNum = mainForm.SettingsForm.ActiveChannelNum;
            if (channelNum == -1)
            {
                channelNum = ConstProvider.DEFAULT_CHANNEL_NUM;
                mainForm.SettingsForm.SetChannel(channelNum);
            }
            return channelNum;
        }

        private void _exportButton_Click(object sender, EventArgs e)
        {
            string saveFolderPath = _batchExportFolderPath.Text;
            // Checked before anything else so that a typed but missing folder stops export with a
            // message.
            if (!Directory.Exists(saveFolderPath))
            {
                Utilities.ShowWariningMessage("The specified folder for the batch export does not exists. Press the [...] button below the [Export Folder] box, and set a proper folder.");
                return;
            }

            BatchExportManager batchExportManager = DataManager.Instance.BatchExportManager;
            var mainForm = (MainForm)MdiParent;

            // Check if no box is checked
            if (batchExportManager.IsNoSelection)
            {
                Utilities.ShowWariningMessage("There is no selection for the reults data to be exported. Please check appropriate boxes on the [Preferences] panel, and try the batch export again.");
                mainForm.SetPreferences(2);
                return;
            }

            // Input "run1.dat" gives the base name "run1" for the exported files.
            string baseFileName = Path.GetFileNameWithoutExtension(DataManager.Instance.InputFilePath);

            // Check if there are files that might be overwritten
            if (batchExportManager.CheckIfFileExists(mainForm, saveFolderPath, baseFileName))
            {
                batchExportManager.SaveResults(mainForm, saveFolderPath, baseFileName);
            }
        }

        private void _folderPathBtn_Click(object sender, EventArgs e)
        {
            _folderBrowserDialog.SelectedPath = _batchExportFolderPath.Text;
            if (_folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                // The chained assignment sets both values; the TextChanged handler then writes the
                // same path again.
                DataManager.Instance.BatchExportManager.SaveFolderPath = _batchExportFolderPath.Text = _folderBrowserDialog.SelectedPath;
            }
        }

        private void _batchExportFolderPath_TextChanged(object sender, EventArgs e)
        {
            DataManager.Instance.BatchExportManager.SaveFolderPath = _batchExportFolderPath.Text;
        }

        // Enter only number or back space
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and backspace (0x08) get through, so a minus sign or decimal point
            // cannot be typed.
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 0x08)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter commits the typed value: a number is clamped and formatted, anything unparsable
        /// (such as an empty box) is replaced by the text saved on Enter, and either way the tint
        /// is cleared.
        /// </summary>
        private void TextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                TextBox textBox = (TextBox)sender;
                double val;
                if (Double.TryParse(textBox.Text, out val))
                {
                    CheckAndFormatTextValue(textBox, val);
                }
                else
                {
                    textBox.Text = m_previousTextBoxText;
                }

                textBox.BackColor = Color.White;
            }
        }

        private void TextBox_Enter(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            m_previousTextBoxText = textBox.Text;
            textBox.SelectAll();
            // The tint marks a box being edited until Enter commits or Leave finds it unchanged.
            textBox.BackColor = Color.MistyRose;
        }

        // Keep the original value and background color
        private void Text_Leave(object sender, EventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // A box left with changed but uncommitted text keeps its MistyRose tint.
            if (m_previousTextBoxText == textBox.Text)
            {
                textBox.BackColor = Color.White;
            }
        }

        // Check the upper and lower limits and fill the too short digit with '0'
        private void CheckAndFormatTextValue(TextBox textBox, double val)
        {
            // Selects limits by the control's Name string, so renaming a box in the designer
            // removes its clamping silently.
            switch (textBox.Name)
            {
                case "_minTraceTimeBox":
                case "_maxTraceTimeBox":
                    {
                        // Check the upper and lower limits
                        if (DataManager.Instance.HeaderInfo != null)
                        {
                            HeaderInfo headerInfo = DataManager.Instance.HeaderInfo;
                            int traceNum = ((MainForm)MdiParent).SettingsForm.TraceNumber;
                            // The last sample's time in ms; 1001 samples at 10000 Hz give 100 ms,
                            // so 150 becomes 100.
                            double endTime = (DataManager.Instance.FirstTraceSize - 1) / headerInfo.SamplingFrequency * 1000; // in millisecond
                            if (val < 0.0)
                            {
                                val = 0.0;
                            }
                            else if (val > endTime)
                            {
                                val = endTime;
                            }
                        }

                        textBox.Text = val.ToString();
                        _traceTimeLabel.Focus();
                    }
                    break;
                case "_minBandWidthBox":
                case "_maxBandWidthBox":
                    {
                        // Check the upper and lower limits
                        if (DataManager.Instance.HeaderInfo != null)
                        {
                            HeaderInfo headerInfo = DataManager.Instance.HeaderInfo;
                            // Limits the band to half the sampling rate, so with 10000 Hz, 8000
                            // becomes 5000.
                            double maxFrequency = headerInfo.SamplingFrequency * 0.5; // in hertz
                            if (val < 0.0)
                            {
                                val = 0.0;
                            }
                            else if (val > maxFrequency)
                            {
                                val = maxFrequency;
                            }
                        }

                        // Pads to five characters, so 50 becomes "00050"; longer values are kept
                        // as they are.
                        textBox.Text = val.ToString().PadLeft(5, '0');
                        _bandWidthLabel.Focus();
                    }
                    break;
                case "_windowOverlapBox":
                    {
                        // Check the upper and lower limits
                        if (val < MIN_OVERLAP_PERCENTAGE)
                        {
                            val = MIN_OVERLAP_PERCENTAGE;
                        }
                        else if (val > MAX_OVERLAP_PERCENTAGE)
                        {
                            val = MAX_OVERLAP_PERCENTAGE;
                        }

                        // Pads to three characters, so 5 becomes "005".
                        textBox.Text = val.ToString().PadLeft(3, '0');
                        _windowOverlapLabel.Focus();
                    }
                    break;
            }
        }

        private void _stepFrequencyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Before data is loaded the point count is unknown, so the label is cleared instead.
            if (DataManager.Instance.HeaderInfo == null)
            {
                _windowSizeLabel.Text = "";
                return;
            }

            ShowNumPointsWindow();
        }

        /// <summary>
        /// Reads HeaderInfo without a null check, so callers must ensure input data is loaded. It
        /// rounds to nearest, unlike the truncation in StoreFFTParams, so 10000 / 156.3 = 63.98
        /// shows 64 while 63 points are used.
        /// </summary>
        public void ShowNumPointsWindow()
        {
            double sf = ConstProvider.STEP_FREQUENCY_LIST[_stepFrequencyComboBox.SelectedIndex];
            double fs = DataManager.Instance.HeaderInfo.SamplingFrequency;
            int n = (int)Math.Round(fs / sf);

            _windowSizeLabel.Text = "(" + n.ToString() + " pt)";
        }

        private void _linearButton_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both radio buttons on a switch, so each handler acts only
            // for the button that became checked.
            if (_linearButton.Checked)
            {
                _bandWidthLabel.Text = "Band width (Hz):";
                _minBandWidthBox.Visible = true;
                _toLabel2.Visible = true;
                _maxBandWidthBox.Location = new System.Drawing.Point(121, 456);
            }
        }

        private void _logButton_CheckedChanged(object sender, EventArgs e)
        {
            if (_logButton.Checked)
            {
                _bandWidthLabel.Text = "Maximum band width (Hz):";
                // In log mode only the maximum is shown; StoreFFTParams still parses the hidden
                // minimum box.
                _minBandWidthBox.Visible = false;
                _toLabel2.Visible = false;
                _maxBandWidthBox.Location = new System.Drawing.Point(121, 456);
            }
        }

        void debugTable()
        {
        }

        void saveAsCSV()
        {
        }

        private void _debugButton_Click(object sender, EventArgs e)
        {
            saveAsCSV();
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {

        }
    }

}
