/*
 * Gives a settings window where the user picks a trace number and a channel and edits five
 * burst-detection thresholds for the selected channel. Each threshold box only takes effect after
 * Return is pressed, and its value is written into the main form's per-channel DetectionParam
 * array. Trace and channel picks are pushed back to the main form, which redraws its charts and
 * the spike event form. The form also keeps the batch export folder path in step with the main
 * form's export manager and starts the export. InitializeComponent must run before any other
 * member, because every handler and setter reads the controls it creates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Burst_Analysis
{
    /// <summary>
    /// Holds no detection state of its own beyond the channel flags: parameters, trace data, the
    /// selected trace and the export settings are read from and written to the MainForm passed to
    /// the constructor.
    /// </summary>
    public class ParameterForm : System.Windows.Forms.Form
    {
        //This default setting is for small windows. Initialize method needs to be edited
		//in the case larger windows.

        //Baseplate
        MainForm _mainForm;//The main form instance that called this form
        /// <summary>
        /// Seeded from the constructor argument and then overwritten with the main form's
        /// SelectedChannel on every trace change, where -1 means no channel is picked.
        /// </summary>
        int _ch;//The number of channel that is selected by the user
        ChannelGraphic _channelGraphic;//ChannelGraphic instance of channel selection graphics
        /// <summary>
        /// One flag per channel in the channel graphic, indexed by channel number; after
        /// SelectedChannel runs exactly one entry is true.
        /// </summary>
        bool[] _onChannel;//Checking if any channel is checked in the channel selection graphics

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private TextBox _minIntervalBetweenBurstsTextBox;
        private Label _minIntervalBetweenBurstsLabel;
        private TextBox _minDurationOfABurstTextBox;
        private Label _minDurationOfABurstLabel;
        private TextBox _minNumberOfSpikesInABurstTextBox;
        private Label _minNumberOfSpikesInABurstLabel;
        private TextBox _maxIntervalToEndBurstTextBox;
        private Label _maxIntervalToEndBurstLabel;
        private TextBox _maxIntervalToStartBurstTextBox;
        private Label _maxIntervalToStartBurstLabel;
        private Button _executeButton;
        private Button _allParamResetButton;
        private Button _applyToAllButton;
        private Label _traceLabel;
        private Label _chLabel;
        private PictureBox _chPicBox;
        private Label _channelPositionLabel;
        private Label _exportFolderLabel;
        private Button _folderPathBtn;
        /// <summary>
        /// Public, like the trace box and folder path box, so code outside this form can reach
        /// these controls directly; the designer starts this button hidden.
        /// </summary>
        public Button _exportButton;
        /// <summary>
        /// Trace numbers shown here are 1-based and are turned into TraceDataList indexes by
        /// subtracting one.
        /// </summary>
        public NumericUpDown _traceNumBox;
        private FolderBrowserDialog _folderBrowserDialog;
        public TextBox _batchExportFolderPath;

        /// <summary>
        /// The order of steps matters: controls must exist before SetParam fills them, and the
        /// picture box must be sized before MakeChannels, because MakeChannels builds its bitmap
        /// from the box width.
        /// </summary>
        public ParameterForm(bool isSmallForm, BurstDetectionParameters param, MainForm frameForm, int ch)
        {
            this.InitializeComponent();

            this._mainForm = frameForm;

            this.Font = new Font("Arial", 9);

            this.SetParam(param);

            this._ch = ch;
            // Pushes the trace box's starting value (1, from the designer) to the main form so
            // both agree before any ValueChanged event fires.
            _mainForm.SelectedTraceNo = (int)(this._traceNumBox.Value);

            _chPicBox.Width = 165;
            _chPicBox.Height = 165;

            if (isSmallForm)
            {
                //Note that the location when isSmallForm is false is assigned in InitializeComponent()
                _chPicBox.Location = new Point(12, 0);
            }

            //Make channels
            this.MakeChannels();

            // update batch export folder path 
            _batchExportFolderPath.Text = frameForm.BatchExportManager.SaveFolderPath;
        }

        /// <summary>
        /// Each value is cast to int, which drops the fraction, and then padded to four digits, so
        /// 50.7 shows as "0050"; values of 10000 or more show all their digits.
        /// </summary>
        public void SetParam(BurstDetectionParameters detectionParam)
        {
            _maxIntervalToStartBurstTextBox.Text = ((int)detectionParam.MaxIntervalToStartBurst).ToString("D4");
            _maxIntervalToEndBurstTextBox.Text = ((int)detectionParam.MaxIntervalToEndBurst).ToString("D4");

            _minNumberOfSpikesInABurstTextBox.Text = ((int)detectionParam.MinNumberOfSpikesInABurst).ToString("D4");
            _minDurationOfABurstTextBox.Text = ((int)detectionParam.MinDurationOfABurst).ToString("D4");
            _minIntervalBetweenBurstsTextBox.Text = ((int)detectionParam.MinIntervalBetweenBurst).ToString("D4");
        }


        /// <summary>
        /// Turns all five boxes back to white, the background that the Enter handlers replace with
        /// MistyRose while a value is being edited.
        /// </summary>
        private void SetTextBoxColorToWhite()
        {
            _maxIntervalToStartBurstTextBox.BackColor = Color.White;
            _maxIntervalToEndBurstTextBox.BackColor = Color.White;
            _minNumberOfSpikesInABurstTextBox.BackColor = Color.White;
            _minDurationOfABurstTextBox.BackColor = Color.White;
            _minIntervalBetweenBurstsTextBox.BackColor = Color.White;
        }
        
        
        //Display channels with no channel checked
        private void MakeChannels()
        {
            // The bitmap is square and uses the picture box width for both sides; the constructor
            // makes the box 165 by 165.
            Bitmap flagImage = new Bitmap(_chPicBox.Width, _chPicBox.Width);
            Graphics graphics = Graphics.FromImage(flagImage);
            Rectangle rect = new Rectangle ( 0, 0, _chPicBox.Width, _chPicBox.Width);

            graphics.FillRectangle(Brushes.WhiteSmoke, rect);
            graphics.Dispose();
            
            _channelGraphic = new ChannelGraphic(flagImage);
            
            // Every flag starts false, so the first image has no channel highlighted.
            _onChannel = new bool[_channelGraphic.CHANNEL_COUNT];

            _chPicBox.Image = _channelGraphic.GetChannelImage(_onChannel, null);
        }


        //Get the current trace number index
        public int GetTrace()
        {
            return ((int)this._traceNumBox.Value);
        }

        /// <summary>
        /// Assigning Value outside the box's Minimum..Maximum range throws, and any real change
        /// raises ValueChanged, which updates the main form and its charts.
        /// </summary>
        public void SetTraceText(int currentTrace)
        {
            this._traceNumBox.Value = currentTrace;
        }

        public void SetMinMaxTraceNumber(int maxTraceNumber)
        {
            // The minimum allows 0, but the ValueChanged handler raises any value below 1 back to
            // 1.
            this._traceNumBox.Minimum = 0;

            this._traceNumBox.Maximum = maxTraceNumber;
        }

        public void SetTraceNumber(int number)
        {
            this._traceNumBox.Value = number;
        }

        #region Event process
        //Determine which trace number the user has selected and reflect the selected value to
        //the main window and the other form windows
        private void _traceNumBox_ValueChanged(object sender, EventArgs e)
        {
            // Setting Value to 1 raises ValueChanged again, so the nested call with 1 does the
            // chart update and this call just returns.
            if (this._traceNumBox.Value < 1)
            {
                this._traceNumBox.Value = 1;
                return;
            }

            // Refreshes the upper limit each time, so the box follows the main form's current
            // trace count.
            this._traceNumBox.Maximum = this._mainForm.MaxTraceNumber;

            _mainForm.SelectedTraceNo = (int)(this._traceNumBox.Value);

            _mainForm.UpdateCharts();

            _ch = _mainForm.SelectedChannel;

            // When no channel is picked the charts are still updated above, but the spike event
            // form is left alone.
            if (_ch == -1)
            {
                return;
            }

            TimeDateLabelMaker labelMaker = new TimeDateLabelMaker();

            // When the trace has spikes on this channel, the spike event form is moved to the
            // first spike, converted from milliseconds to an OLE Automation date by
            // TimeDateLabelMaker.
            var spikeCount = _mainForm.TraceDataList[(int)(this._traceNumBox.Value) - 1].ChannelData[_ch].SpikeData.Spikes.Count;
            if (spikeCount != 0)
                _mainForm.SpikeEventForm.UpdateTrace(1, labelMaker.ChangeMsToOADate(_mainForm.TraceDataList[(int)(this._traceNumBox.Value) - 1].ChannelData[_ch].SpikeData.Spikes[0]));

            _mainForm.SpikeEventForm.UpdateChart(_ch, _mainForm.ChartDisplayParams[0, 0, 0], _mainForm.SelectedTraceNo);

        }


        //Changes the chart if the selected channel is changed in the channel graphic
        public void SelectedChannel(int channel, int traceNo)
        {
            // Returns before touching the flags if the channel graphic is not built yet or no
            // trace data is loaded.
            if (_channelGraphic == null)
                return;

            if (_mainForm.TraceDataList.Count == 0)
                return;

            // Clearing every flag before setting one keeps a single channel highlighted.
            InitializeOnChannelFlags();
            
            _onChannel[channel] = true;

            _chPicBox.Image = _channelGraphic.GetChannelImage(_onChannel, null);
            // Shows the channel 1-based with two digits, so channel index 4 displays as "Ch.05".
            _chLabel.Text = "Ch." + (channel + 1).ToString("D2");

            _chLabel.Visible = true;

            GetAxisMax(channel, 2, traceNo);

            _mainForm.SpikeEventForm.UpdateChart(channel, _mainForm.ChartDisplayParams[0, 0, 0], (int)_traceNumBox.Value);

        }
        #endregion

        #region Implement
        //Get the selected channel number
        public int GetSelectedChannel()
        {
            // Returns the lowest flagged channel index, or -1 when no flag is set, for example
            // before any channel has been clicked.
            int checkedCh = -1;

            for (int ch = 0; ch < _onChannel.Length; ch++)
            {
                if (_onChannel[ch])
                {
                    checkedCh = ch;
                    break;
                }
            }

            return checkedCh;
        }

        /// <summary>
        /// Rounds the largest spike value to powerNum significant digits, a candidate axis maximum;
        /// with no channel or no spikes it returns 0. For example, max spike 12345 with powerNum 2:
        /// the string length is 5, 12345 / 10^3 = 12.345, which rounds to 12, and 12 * 10^3 gives
        /// 12000.
        /// </summary>
        public double GetAxisMax(int ch, int powerNum, int traceNo)
        {
            double range = 0;
            if (ch == -1)
                return range;

            // traceNo is 1-based, like the trace box value.
            Burst_Analysis.data.ChannelData channelData = _mainForm.TraceDataList[traceNo - 1].ChannelData[ch];

            if (channelData.SpikeData.Spikes.Count != 0)
            {
                int maxSpike = (int)Math.Round(channelData.SpikeData.Spikes.Max());
                double maxSpikeExponent = maxSpike.ToString().Length;

                range = maxSpike / Math.Pow(10.0, maxSpikeExponent - powerNum);
                // Math.Round with no mode rounds halves to the even neighbour, so 12.5 gives 12
                // while 13.5 gives 14.
                range = Math.Round(range) * Math.Pow(10.0, maxSpikeExponent - powerNum);
            }

            return range;

        }

        //Initialize _onChannel[ch] = false.
        private void InitializeOnChannelFlags()
        {
            for (int ch = 0; ch < this._channelGraphic.CHANNEL_COUNT; ch++)
            {
                this._onChannel[ch] = false;
            }
        }

        #endregion

        #region EventProcess
        //Occured when the user clicked a channel image
        private void _chPicBox_MouseClick(object sender, MouseEventArgs e)
        {
            if (_channelGraphic == null)
                return;

            // Read before the click is handled, so the burst check below looks at the channel that
            // was selected before this click.
            int previousChannel = _mainForm.SelectedChannel;

            int selectedTrace = _mainForm.SelectedTraceNo;

            if (_mainForm.TraceDataList.Count == 0)
                return;

            System.Drawing.Point clickPoint = new Point(e.X, e.Y);
            int ch;

            // ChannelGraphic hit-tests the click point; clicks that land on no channel change
            // nothing.
            if (this._channelGraphic.GetSelectedChannel(clickPoint, out ch))
            {

                this.SelectedChannel(ch, selectedTrace);

                this.SelectedChannel(ch, selectedTrace);

                    
                // When the previously selected channel had bursts in the current trace, the charts
                // are redrawn once before the new channel's parameters are loaded.
                if (previousChannel != -1 && _mainForm.TraceDataList[selectedTrace - 1].ChannelData[previousChannel].BurstData.BurstCount != 0)
                {
                    _mainForm.UpdateCharts();
                }

                // Has the main form load the clicked channel's parameters before the final chart
                // redraw.
                _mainForm.UpdateParam(ch);

                _mainForm.UpdateCharts();
            }

        }


        /// <summary>
        /// Executes detection Burst Detection program when _executeButton is clicked.
        /// </summary>
        ///
        private void _executeButton_Click(object sender, EventArgs e)
        {
            // Does nothing until the main form reports that an input file has been read.
            if (_mainForm.FileReaded)
                _mainForm.Execute();
        }
        
        // Resets the parameter settings
        private void _allParamResetButton_Click(object sender, EventArgs e)
        {
            // The box text is refilled from channel 0's parameters, whatever channel is selected.
            _mainForm.ResetDetectionParams();
            //Reflesh the parameters
            this.SetParam(_mainForm.DetectionParam[0]);
        }

        /// <summary>
        /// Executes when MaxIntervalToStartBurstTextBox is clicked
        /// </summary>
        private void _maxIntervalToStartBurstTextBox_Enter(object sender, EventArgs e)
        {
            // The box is highlighted only while a channel is selected; with none, entering the box
            // leaves it unchanged. The other four Enter handlers follow the same pattern.
            int ch = _mainForm.GetSelectedChannel();
            if (ch == -1)
                return;

            _maxIntervalToStartBurstTextBox.SelectAll();
            _maxIntervalToStartBurstTextBox.BackColor = Color.MistyRose;
        }


        /// <summary>
        /// Executes when MaxIntervalToEndBurstTextBox is clicked
        /// </summary>
        private void _maxIntervalToEndBurstTextBox_Enter(object sender, EventArgs e)
        {
            int ch = _mainForm.GetSelectedChannel();
            if (ch == -1)
                return;

            _maxIntervalToEndBurstTextBox.SelectAll();
            _maxIntervalToEndBurstTextBox.BackColor = Color.MistyRose;
        }



        /// <summary>
        /// Executes when MinNumberOfSpikeInABurstTextBox is clicked
        /// </summary>
        private void _minNumberOfSpikesInABurstTextBox_Enter(object sender, EventArgs e)
        {
            int ch = _mainForm.GetSelectedChannel();
            if (ch == -1)
                return;

            this._minNumberOfSpikesInABurstTextBox.SelectAll();

            this._minNumberOfSpikesInABurstTextBox.BackColor = System.Drawing.Color.MistyRose;
        }


        /// <summary>
        /// Executes when MinDurationOfABurstTextBox is clicked
        /// </summary>
        private void _minDurationOfABurstTextBox_Enter(object sender, EventArgs e)
        {
            int ch = _mainForm.GetSelectedChannel();
            if (ch == -1)
                return;

            this._minDurationOfABurstTextBox.SelectAll();

            this._minDurationOfABurstTextBox.BackColor = System.Drawing.Color.MistyRose;
        }


        /// <summary>
        /// Executes when MinIntervalBetweenBurstsTextBox is clicked
        /// </summary>
        private void _minIntervalBetweenBurstsTextBox_Enter(object sender, EventArgs e)
        {
            int ch = _mainForm.GetSelectedChannel();
            if (ch == -1)
                return;

            this._minIntervalBetweenBurstsTextBox.SelectAll();

            this._minIntervalBetweenBurstsTextBox.BackColor = System.Drawing.Color.MistyRose;
        }



        /// <summary>
        /// Executes when Entry key is pushed after the user set a parameter in MaxIntervalToStartBurstTextBox is clicked.
        /// </summary>
        private void _maxIntervalToStartBurstTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            int ch = _mainForm.GetSelectedChannel();
            if (ch == -1)
                return;

            // Read before the key check, so the previous value can be put back if the entry is
            // rejected.
            double previousSetting = _mainForm.DetectionParam[ch].MaxIntervalToStartBurst;

            if (e.KeyCode == Keys.Return)
            {
                try
                {
                    StringInfo info = new StringInfo(_maxIntervalToStartBurstTextBox.Text);
                    // Counts text elements rather than chars, so each combined character counts
                    // once; more than four is rejected and the stored value is shown again through
                    // double.ToString, without the four-digit padding.
                    if (info.LengthInTextElements > 4)
                    {
                        _maxIntervalToStartBurstTextBox.Text = previousSetting.ToString();
                        _maxIntervalToEndBurstLabel.Focus();
                        return;
                    }

                    // double.Parse uses the current culture; text it cannot read throws, and the
                    // catch puts the previous value back while the MistyRose background stays.
                    _mainForm.DetectionParam[ch].MaxIntervalToStartBurst = double.Parse(_maxIntervalToStartBurstTextBox.Text);

                    _maxIntervalToStartBurstTextBox.BackColor = System.Drawing.Color.White;
                    // Shows the saved value truncated and padded, so typing 25.9 stores 25.9 but
                    // displays "0025".
                    _maxIntervalToStartBurstTextBox.Text = ((int)(_mainForm.DetectionParam[ch].MaxIntervalToStartBurst)).ToString("d4");

                }
                catch 
                {
                    _maxIntervalToStartBurstTextBox.Text = previousSetting.ToString();
                    
                }


                // In this handler focus moves after both a successful entry and a parse failure;
                // in the four handlers below it moves only on success or on over-long input.
                _maxIntervalToEndBurstLabel.Focus();

            }
        }


        /// <summary>
        /// Executes when Entry key is pushed after the user set a parameter in MaxIntervalToEndBurstTextBox is clicked.
        /// </summary>
        private void _maxIntervalToEndBurstTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            int ch = _mainForm.GetSelectedChannel();
            if (ch == -1)
                return;

            // Same flow as the start-burst handler: only Return commits, input longer than four
            // text elements or unreadable input restores the previous value, and a success writes
            // the parameter for the selected channel and shows it padded.
            double previousSetting = _mainForm.DetectionParam[ch].MaxIntervalToEndBurst;

            try
            {
                if (e.KeyCode == Keys.Return)
                {

                    StringInfo info = new StringInfo(_maxIntervalToEndBurstTextBox.Text);
                    if (info.LengthInTextElements > 4)
                    {
                        _maxIntervalToEndBurstTextBox.Text = previousSetting.ToString();
                        _maxIntervalToEndBurstLabel.Focus();
                        return;
                    }
                    _mainForm.DetectionParam[ch].MaxIntervalToEndBurst = double.Parse(_maxIntervalToEndBurstTextBox.Text);

                    _maxIntervalToEndBurstTextBox.BackColor = System.Drawing.Color.White;
                    _maxIntervalToEndBurstTextBox.Text = ((int)(_mainForm.DetectionParam[ch].MaxIntervalToEndBurst)).ToString("d4");
                    _maxIntervalToEndBurstLabel.Focus();
                }
            }
            catch
            {
                _maxIntervalToEndBurstTextBox.Text = previousSetting.ToString();
            }
        }


        /// <summary>
        /// Executes when Entry key is pushed after the suser sets a parameter in MinNumberOfSpikesInABurstTextBox is clicked.
        /// </summary>
        private void _minNumberOfSpikesInABurstTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            int ch = _mainForm.GetSelectedChannel();
            if (ch == -1)
                return;

            // The spike count is held as a double, so a fractional entry is stored as typed but
            // displayed truncated to an int.
            double previousSetting = _mainForm.DetectionParam[ch].MinNumberOfSpikesInABurst;

            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    StringInfo info = new StringInfo(_minNumberOfSpikesInABurstTextBox.Text);
                    if (info.LengthInTextElements > 4)
                    {
                        _minNumberOfSpikesInABurstTextBox.Text = previousSetting.ToString();
                        _maxIntervalToEndBurstLabel.Focus();
                        return;
                    }

                    _mainForm.DetectionParam[ch].MinNumberOfSpikesInABurst = double.Parse(_minNumberOfSpikesInABurstTextBox.Text);

					_minNumberOfSpikesInABurstTextBox.BackColor = System.Drawing.Color.White;
					_minNumberOfSpikesInABurstTextBox.Text = ((int)(_mainForm.DetectionParam[ch].MinNumberOfSpikesInABurst)).ToString("d4");
					_maxIntervalToEndBurstLabel.Focus();
                }
			}
			catch
			{
                _minNumberOfSpikesInABurstTextBox.Text = previousSetting.ToString();
            }
		}


        /// <summary>
        /// Changes MinDurationOfABurstTextBox
        /// </summary>
        private void _minDurationOfABurstTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            int ch = _mainForm.GetSelectedChannel();
            if (ch == -1)
                return;

            // Follows the same Return, length check, parse and restore steps as the other
            // threshold boxes, for the minimum burst duration.
            double previousSetting = _mainForm.DetectionParam[ch].MinDurationOfABurst;
		    try
		    {
			    if (e.KeyCode == Keys.Return)
			    {

					StringInfo info = new StringInfo(_minDurationOfABurstTextBox.Text);
					if (info.LengthInTextElements > 4)
					{
						_minDurationOfABurstTextBox.Text = previousSetting.ToString();
						_maxIntervalToEndBurstLabel.Focus();
						return;
					}

					_mainForm.DetectionParam[ch].MinDurationOfABurst = double.Parse(_minDurationOfABurstTextBox.Text);

					_minDurationOfABurstTextBox.BackColor = System.Drawing.Color.White;
					_minDurationOfABurstTextBox.Text = ((int)(_mainForm.DetectionParam[ch].MinDurationOfABurst)).ToString("d4");
					_maxIntervalToEndBurstLabel.Focus();
			    }
		    }
		    catch
		    {
				_minDurationOfABurstTextBox.Text = previousSetting.ToString();
			}

		}


        /// <summary>
        /// Changes MInIntervalBetweenBurstTextBox
        /// </summary>
        private void _minIntervalBetweenBurstsTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            int ch = _mainForm.GetSelectedChannel();
            if (ch == -1)
                return;

            // Follows the same Return, length check, parse and restore steps as the other
            // threshold boxes, for the minimum gap between bursts.
            double previousSetting = _mainForm.DetectionParam[ch].MinIntervalBetweenBurst;

		    try
		    {
			    if (e.KeyCode == Keys.Return)
			    {

					StringInfo info = new StringInfo(_minIntervalBetweenBurstsTextBox.Text);
					if (info.LengthInTextElements > 4)
					{
						_minIntervalBetweenBurstsTextBox.Text = previousSetting.ToString();
						_maxIntervalToEndBurstLabel.Focus();
						return;
					}

					_mainForm.DetectionParam[ch].MinIntervalBetweenBurst = double.Parse(_minIntervalBetweenBurstsTextBox.Text);

					_minIntervalBetweenBurstsTextBox.BackColor = System.Drawing.Color.White;
					_minIntervalBetweenBurstsTextBox.Text = ((int)(_mainForm.DetectionParam[ch].MinIntervalBetweenBurst)).ToString("d4");
					_maxIntervalToEndBurstLabel.Focus();
			    }
		    }
		    catch
		    {
				_minIntervalBetweenBurstsTextBox.Text = previousSetting.ToString();
		    }
		}


        /// <summary>
        /// All parameters are copied into all of the channels
        /// </summary>
        private void _applyToAllButton_Click(object sender, EventArgs e)
        {
            double value;
            // Every box must parse before anything is written, so either all channels get the new
            // values or none do; the parsed value itself is thrown away.
            if (!double.TryParse(this._maxIntervalToStartBurstTextBox.Text, out value) || !double.TryParse(this._maxIntervalToEndBurstTextBox.Text, out value) ||
                !double.TryParse(this._minNumberOfSpikesInABurstTextBox.Text, out value) || !double.TryParse(this._minDurationOfABurstTextBox.Text, out value) ||
                !double.TryParse(this._minIntervalBetweenBurstsTextBox.Text, out value))
                return;

            // Uses the text currently in the boxes, including edits not yet committed with Return,
            // and writes it into every entry of DetectionParam.
            int count = _mainForm.DetectionParam.Length;
            for (int j = 0; j < count; j++)
            {
                _mainForm.DetectionParam[j].MaxIntervalToStartBurst = double.Parse(this._maxIntervalToStartBurstTextBox.Text);

                _mainForm.DetectionParam[j].MaxIntervalToEndBurst = double.Parse(this._maxIntervalToEndBurstTextBox.Text);

                _mainForm.DetectionParam[j].MinNumberOfSpikesInABurst = double.Parse(this._minNumberOfSpikesInABurstTextBox.Text);

                _mainForm.DetectionParam[j].MinDurationOfABurst = double.Parse(this._minDurationOfABurstTextBox.Text);

                _mainForm.DetectionParam[j].MinIntervalBetweenBurst = double.Parse(this._minIntervalBetweenBurstsTextBox.Text);
            }
		}

        #endregion

        /// <summary>
        /// Export button clicked
        /// 
        /// </summary>
        private void _exportButton_Click(object sender, EventArgs e)
        {
            // validate providing folder
            string folderPath = _batchExportFolderPath.Text;

            // Directory.Exists returns false for an empty or malformed path as well as a missing
            // folder, so all of these stop here with a warning.
            if (!Directory.Exists(folderPath))
            {
                string message = "The specified folder for the batch export does not exists. Press the [...] button below the [Export Folder] box, and set a proper folder.";
                MessageBox.Show(_mainForm, message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // check if at least one data type is selected to be exported
            BatchExportManager exporter = _mainForm.BatchExportManager;

            MainForm mForm = (MainForm)this.MdiParent;

            // When nothing is selected for export, the preferences panel is opened through
            // SetPreferences(1) after the warning.
            if (exporter.IsNoSelection)
            {
                string message = "There is no selection for the reults data to be exported. Please check appropriate boxes on the [Preferences] panel, and try the batch export again.";
                MessageBox.Show(_mainForm, message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                mForm.SetPreferences(1);
                return;
            }

            // get input file name
            string fileName = Path.GetFileNameWithoutExtension(mForm.InputFile.FileName);

            // check if exported fiels already exists or not at provided folder
            if (exporter.CheckIfFileExists(mForm, folderPath, fileName))
            {
                // if not exist, start export process
                exporter.SaveResults(mForm, folderPath, fileName);
            }

        }

        private void _folderPathBtn_Click(object sender, EventArgs e)
        {
            // Opens the dialog at the path already in the box.
            _folderBrowserDialog.SelectedPath = _batchExportFolderPath.Text;

            var result = _folderBrowserDialog.ShowDialog();
            if(result == DialogResult.OK)
            {
                // Writes the chosen path to both the box and the export manager; the Text
                // assignment also raises TextChanged, which writes the same path again. Cancel
                // leaves both unchanged.
                this._mainForm.BatchExportManager.SaveFolderPath = _batchExportFolderPath.Text = this._folderBrowserDialog.SelectedPath;
            }
        }

        private void _batchExportFolderPath_TextChanged(object sender, EventArgs e)
        {
            // Runs on every edit, so while the user types, the manager holds each partial path in
            // turn.
            this._mainForm.BatchExportManager.SaveFolderPath = this._batchExportFolderPath.Text;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container only during an explicit dispose;
            // base.Dispose handles the controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds and places every control and wires each event handler used in this form. The
        /// trace box starts disabled and the batch export button starts hidden, so other code has
        /// to turn them on.
        /// </summary>
        private void InitializeComponent()
        {
            this._minIntervalBetweenBurstsTextBox = new System.Windows.Forms.TextBox();
            this._minIntervalBetweenBurstsLabel = new System.Windows.Forms.Label();
            this._minDurationOfABurstTextBox = new System.Windows.Forms.TextBox();
            this._minDurationOfABurstLabel = new System.Windows.Forms.Label();
            this._minNumberOfSpikesInABurstTextBox = new System.Windows.Forms.TextBox();
            this._minNumberOfSpikesInABurstLabel = new System.Windows.Forms.Label();
            this._maxIntervalToEndBurstTextBox = new System.Windows.Forms.TextBox();
            this._maxIntervalToEndBurstLabel = new System.Windows.Forms.Label();
            this._maxIntervalToStartBurstTextBox = new System.Windows.Forms.TextBox();
            this._maxIntervalToStartBurstLabel = new System.Windows.Forms.Label();
            this._executeButton = new System.Windows.Forms.Button();
            this._allParamResetButton = new System.Windows.Forms.Button();
            this._applyToAllButton = new System.Windows.Forms.Button();
            this._traceLabel = new System.Windows.Forms.Label();
            this._traceNumBox = new System.Windows.Forms.NumericUpDown();
            this._chLabel = new System.Windows.Forms.Label();
            this._chPicBox = new System.Windows.Forms.PictureBox();
            this._channelPositionLabel = new System.Windows.Forms.Label();
            this._exportFolderLabel = new System.Windows.Forms.Label();
            this._folderPathBtn = new System.Windows.Forms.Button();
            this._batchExportFolderPath = new System.Windows.Forms.TextBox();
            this._exportButton = new System.Windows.Forms.Button();
            this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)(this._traceNumBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._chPicBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _minIntervalBetweenBurstsTextBox
            // 
            this._minIntervalBetweenBurstsTextBox.Location = new System.Drawing.Point(111, 456);
            this._minIntervalBetweenBurstsTextBox.Name = "_minIntervalBetweenBurstsTextBox";
            this._minIntervalBetweenBurstsTextBox.Size = new System.Drawing.Size(70, 19);
            this._minIntervalBetweenBurstsTextBox.TabIndex = 19;
            this._minIntervalBetweenBurstsTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._minIntervalBetweenBurstsTextBox.Enter += new System.EventHandler(this._minIntervalBetweenBurstsTextBox_Enter);
            this._minIntervalBetweenBurstsTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._minIntervalBetweenBurstsTextBox_PreviewKeyDown);
            // 
            // _minIntervalBetweenBurstsLabel
            // 
            this._minIntervalBetweenBurstsLabel.AutoSize = true;
            this._minIntervalBetweenBurstsLabel.Location = new System.Drawing.Point(9, 438);
            this._minIntervalBetweenBurstsLabel.Name = "_minIntervalBetweenBurstsLabel";
            this._minIntervalBetweenBurstsLabel.Size = new System.Drawing.Size(184, 12);
            this._minIntervalBetweenBurstsLabel.TabIndex = 18;
            this._minIntervalBetweenBurstsLabel.Text = "MIN. interval between bursts (ms): ";
            // 
            // _minDurationOfABurstTextBox
            // 
            this._minDurationOfABurstTextBox.Location = new System.Drawing.Point(111, 412);
            this._minDurationOfABurstTextBox.Name = "_minDurationOfABurstTextBox";
            this._minDurationOfABurstTextBox.Size = new System.Drawing.Size(70, 19);
            this._minDurationOfABurstTextBox.TabIndex = 17;
            this._minDurationOfABurstTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._minDurationOfABurstTextBox.Enter += new System.EventHandler(this._minDurationOfABurstTextBox_Enter);
            this._minDurationOfABurstTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._minDurationOfABurstTextBox_PreviewKeyDown);
            // 
            // _minDurationOfABurstLabel
            // 
            this._minDurationOfABurstLabel.AutoSize = true;
            this._minDurationOfABurstLabel.Location = new System.Drawing.Point(9, 394);
            this._minDurationOfABurstLabel.Name = "_minDurationOfABurstLabel";
            this._minDurationOfABurstLabel.Size = new System.Drawing.Size(159, 12);
            this._minDurationOfABurstLabel.TabIndex = 16;
            this._minDurationOfABurstLabel.Text = "MIN. duration of a burst (ms): ";
            // 
            // _minNumberOfSpikesInABurstTextBox
            // 
            this._minNumberOfSpikesInABurstTextBox.Location = new System.Drawing.Point(111, 368);
            this._minNumberOfSpikesInABurstTextBox.Name = "_minNumberOfSpikesInABurstTextBox";
            this._minNumberOfSpikesInABurstTextBox.Size = new System.Drawing.Size(70, 19);
            this._minNumberOfSpikesInABurstTextBox.TabIndex = 15;
            this._minNumberOfSpikesInABurstTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._minNumberOfSpikesInABurstTextBox.Enter += new System.EventHandler(this._minNumberOfSpikesInABurstTextBox_Enter);
            this._minNumberOfSpikesInABurstTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._minNumberOfSpikesInABurstTextBox_PreviewKeyDown);
            // 
            // _minNumberOfSpikesInABurstLabel
            // 
            this._minNumberOfSpikesInABurstLabel.AutoSize = true;
            this._minNumberOfSpikesInABurstLabel.Location = new System.Drawing.Point(9, 350);
            this._minNumberOfSpikesInABurstLabel.Name = "_minNumberOfSpikesInABurstLabel";
            this._minNumberOfSpikesInABurstLabel.Size = new System.Drawing.Size(178, 12);
            this._minNumberOfSpikesInABurstLabel.TabIndex = 14;
            this._minNumberOfSpikesInABurstLabel.Text = "MIN. number of spikes in a burst: ";
            // 
            // _maxIntervalToEndBurstTextBox
            // 
            this._maxIntervalToEndBurstTextBox.Location = new System.Drawing.Point(111, 324);
            this._maxIntervalToEndBurstTextBox.Name = "_maxIntervalToEndBurstTextBox";
            this._maxIntervalToEndBurstTextBox.Size = new System.Drawing.Size(70, 19);
            this._maxIntervalToEndBurstTextBox.TabIndex = 13;
            this._maxIntervalToEndBurstTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._maxIntervalToEndBurstTextBox.Enter += new System.EventHandler(this._maxIntervalToEndBurstTextBox_Enter);
            this._maxIntervalToEndBurstTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._maxIntervalToEndBurstTextBox_PreviewKeyDown);
            // 
            // _maxIntervalToEndBurstLabel
            // 
            this._maxIntervalToEndBurstLabel.AutoSize = true;
            this._maxIntervalToEndBurstLabel.Location = new System.Drawing.Point(9, 306);
            this._maxIntervalToEndBurstLabel.Name = "_maxIntervalToEndBurstLabel";
            this._maxIntervalToEndBurstLabel.Size = new System.Drawing.Size(172, 12);
            this._maxIntervalToEndBurstLabel.TabIndex = 12;
            this._maxIntervalToEndBurstLabel.Text = "MAX. interval to end burst (ms): ";
            // 
            // _maxIntervalToStartBurstTextBox
            // 
            this._maxIntervalToStartBurstTextBox.Location = new System.Drawing.Point(111, 280);
            this._maxIntervalToStartBurstTextBox.Name = "_maxIntervalToStartBurstTextBox";
            this._maxIntervalToStartBurstTextBox.Size = new System.Drawing.Size(70, 19);
            this._maxIntervalToStartBurstTextBox.TabIndex = 11;
            this._maxIntervalToStartBurstTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._maxIntervalToStartBurstTextBox.Enter += new System.EventHandler(this._maxIntervalToStartBurstTextBox_Enter);
            this._maxIntervalToStartBurstTextBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._maxIntervalToStartBurstTextBox_PreviewKeyDown);
            // 
            // _maxIntervalToStartBurstLabel
            // 
            this._maxIntervalToStartBurstLabel.AutoSize = true;
            this._maxIntervalToStartBurstLabel.Location = new System.Drawing.Point(9, 262);
            this._maxIntervalToStartBurstLabel.Name = "_maxIntervalToStartBurstLabel";
            this._maxIntervalToStartBurstLabel.Size = new System.Drawing.Size(178, 12);
            this._maxIntervalToStartBurstLabel.TabIndex = 10;
            this._maxIntervalToStartBurstLabel.Text = "MAX. interval to start burst (ms): ";
            // 
            // _executeButton
            // 
            this._executeButton.Location = new System.Drawing.Point(106, 512);
            this._executeButton.Name = "_executeButton";
            this._executeButton.Size = new System.Drawing.Size(75, 23);
            this._executeButton.TabIndex = 20;
            this._executeButton.Text = "&Execute";
            this._executeButton.UseVisualStyleBackColor = true;
            this._executeButton.Click += new System.EventHandler(this._executeButton_Click);
            // 
            // _allParamResetButton
            // 
            this._allParamResetButton.Location = new System.Drawing.Point(11, 481);
            this._allParamResetButton.Name = "_allParamResetButton";
            this._allParamResetButton.Size = new System.Drawing.Size(75, 23);
            this._allParamResetButton.TabIndex = 21;
            this._allParamResetButton.Text = "All Reset";
            this._allParamResetButton.UseVisualStyleBackColor = true;
            this._allParamResetButton.Click += new System.EventHandler(this._allParamResetButton_Click);
            // 
            // _applyToAllButton
            // 
            this._applyToAllButton.Location = new System.Drawing.Point(11, 512);
            this._applyToAllButton.Name = "_applyToAllButton";
            this._applyToAllButton.Size = new System.Drawing.Size(75, 23);
            this._applyToAllButton.TabIndex = 22;
            this._applyToAllButton.Text = "&Apply to All";
            this._applyToAllButton.UseVisualStyleBackColor = true;
            this._applyToAllButton.Click += new System.EventHandler(this._applyToAllButton_Click);
            // 
            // _traceLabel
            // 
            this._traceLabel.AutoSize = true;
            this._traceLabel.Location = new System.Drawing.Point(9, 10);
            this._traceLabel.Name = "_traceLabel";
            this._traceLabel.Size = new System.Drawing.Size(36, 12);
            this._traceLabel.TabIndex = 24;
            this._traceLabel.Text = "Trace:";
            // 
            // _traceNumBox
            // 
            this._traceNumBox.Enabled = false;
            this._traceNumBox.Location = new System.Drawing.Point(125, 28);
            this._traceNumBox.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this._traceNumBox.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this._traceNumBox.Name = "_traceNumBox";
            this._traceNumBox.Size = new System.Drawing.Size(55, 19);
            this._traceNumBox.TabIndex = 1;
            this._traceNumBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._traceNumBox.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._traceNumBox.ValueChanged += new System.EventHandler(this._traceNumBox_ValueChanged);
            // 
            // _chLabel
            // 
            this._chLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._chLabel.AutoSize = true;
            this._chLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._chLabel.ForeColor = System.Drawing.Color.Black;
            this._chLabel.Location = new System.Drawing.Point(130, 237);
            this._chLabel.Name = "_chLabel";
            this._chLabel.Size = new System.Drawing.Size(0, 18);
            this._chLabel.TabIndex = 26;
            // 
            // _chPicBox
            // 
            this._chPicBox.Location = new System.Drawing.Point(14, 71);
            this._chPicBox.Name = "_chPicBox";
            this._chPicBox.Size = new System.Drawing.Size(165, 165);
            this._chPicBox.TabIndex = 25;
            this._chPicBox.TabStop = false;
            this._chPicBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this._chPicBox_MouseClick);
            // 
            // _channelPositionLabel
            // 
            this._channelPositionLabel.AutoSize = true;
            this._channelPositionLabel.Location = new System.Drawing.Point(9, 54);
            this._channelPositionLabel.Name = "_channelPositionLabel";
            this._channelPositionLabel.Size = new System.Drawing.Size(92, 12);
            this._channelPositionLabel.TabIndex = 35;
            this._channelPositionLabel.Text = "Channel position:";
            // 
            // _exportFolderLabel
            // 
            this._exportFolderLabel.AutoSize = true;
            this._exportFolderLabel.Location = new System.Drawing.Point(9, 551);
            this._exportFolderLabel.Name = "_exportFolderLabel";
            this._exportFolderLabel.Size = new System.Drawing.Size(73, 12);
            this._exportFolderLabel.TabIndex = 39;
            this._exportFolderLabel.Text = "Export folder:";
            // 
            // _folderPathBtn
            // 
            this._folderPathBtn.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._folderPathBtn.Location = new System.Drawing.Point(11, 634);
            this._folderPathBtn.Name = "_folderPathBtn";
            this._folderPathBtn.Size = new System.Drawing.Size(30, 23);
            this._folderPathBtn.TabIndex = 25;
            this._folderPathBtn.Text = "...";
            this._folderPathBtn.UseVisualStyleBackColor = true;
            this._folderPathBtn.Click += new System.EventHandler(this._folderPathBtn_Click);
            // 
            // _batchExportFolderPath
            // 
            this._batchExportFolderPath.Location = new System.Drawing.Point(11, 566);
            this._batchExportFolderPath.Multiline = true;
            this._batchExportFolderPath.Name = "_batchExportFolderPath";
            this._batchExportFolderPath.Size = new System.Drawing.Size(169, 59);
            this._batchExportFolderPath.TabIndex = 24;
            this._batchExportFolderPath.TextChanged += new System.EventHandler(this._batchExportFolderPath_TextChanged);
            // 
            // _exportButton
            // 
            this._exportButton.Location = new System.Drawing.Point(85, 634);
            this._exportButton.Name = "_exportButton";
            this._exportButton.Size = new System.Drawing.Size(95, 23);
            this._exportButton.TabIndex = 26;
            this._exportButton.Text = "&Batch Export";
            this._exportButton.UseVisualStyleBackColor = true;
            this._exportButton.Visible = false;
            this._exportButton.Click += new System.EventHandler(this._exportButton_Click);
            // 
            // ParameterForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(194, 696);
            this.ControlBox = false;
            this.Controls.Add(this._exportFolderLabel);
            this.Controls.Add(this._folderPathBtn);
            this.Controls.Add(this._batchExportFolderPath);
            this.Controls.Add(this._exportButton);
            this.Controls.Add(this._channelPositionLabel);
            this.Controls.Add(this._chLabel);
            this.Controls.Add(this._chPicBox);
            this.Controls.Add(this._traceLabel);
            this.Controls.Add(this._traceNumBox);
            this.Controls.Add(this._applyToAllButton);
            this.Controls.Add(this._allParamResetButton);
            this.Controls.Add(this._executeButton);
            this.Controls.Add(this._minIntervalBetweenBurstsTextBox);
            this.Controls.Add(this._minIntervalBetweenBurstsLabel);
            this.Controls.Add(this._minDurationOfABurstTextBox);
            this.Controls.Add(this._minDurationOfABurstLabel);
            this.Controls.Add(this._minNumberOfSpikesInABurstTextBox);
            this.Controls.Add(this._minNumberOfSpikesInABurstLabel);
            this.Controls.Add(this._maxIntervalToEndBurstTextBox);
            this.Controls.Add(this._maxIntervalToEndBurstLabel);
            this.Controls.Add(this._maxIntervalToStartBurstTextBox);
            this.Controls.Add(this._maxIntervalToStartBurstLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(210, 712);
            this.Name = "ParameterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Settings";
            ((System.ComponentModel.ISupportInitialize)(this._traceNumBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._chPicBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
