namespace FFTAnalysis
{
    partial class SettingsForm
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this._traceTimeLabel = new System.Windows.Forms.Label();
            this._stepFrequencyLabel = new System.Windows.Forms.Label();
            this._fftAnalysisButton = new System.Windows.Forms.Button();
            this._minTraceTimeBox = new System.Windows.Forms.TextBox();
            this._maxTraceTimeBox = new System.Windows.Forms.TextBox();
            this._bandWidthLabel = new System.Windows.Forms.Label();
            this._windowFunctionLabel = new System.Windows.Forms.Label();
            this._hannButton = new System.Windows.Forms.RadioButton();
            this._hammingButton = new System.Windows.Forms.RadioButton();
            this._windowOverlapLabel = new System.Windows.Forms.Label();
            this._scaleLabel = new System.Windows.Forms.Label();
            this._logButton = new System.Windows.Forms.RadioButton();
            this._linearButton = new System.Windows.Forms.RadioButton();
            this._toLabel = new System.Windows.Forms.Label();
            this._toLabel2 = new System.Windows.Forms.Label();
            this._windowOverlapBox = new System.Windows.Forms.TextBox();
            this._maxBandWidthBox = new System.Windows.Forms.TextBox();
            this._minBandWidthBox = new System.Windows.Forms.TextBox();
            this._stepFrequencyComboBox = new System.Windows.Forms.ComboBox();
            this._windowFunctionPanel = new System.Windows.Forms.Panel();
            this._scalePanel = new System.Windows.Forms.Panel();
            this._humNoiseComboBox = new System.Windows.Forms.ComboBox();
            this._humNoiseLabel = new System.Windows.Forms.Label();
            this._windowSizeLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._psdChartPanel = new System.Windows.Forms.Panel();
            this._peakButton = new System.Windows.Forms.RadioButton();
            this._meanButton = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this._folderPathBtn = new System.Windows.Forms.Button();
            this._batchExportFolderPath = new System.Windows.Forms.TextBox();
            this._exportButton = new System.Windows.Forms.Button();
            this._traceLabel = new System.Windows.Forms.Label();
            this._traceNumBox = new System.Windows.Forms.NumericUpDown();
            this._channelPictureBox = new System.Windows.Forms.PictureBox();
            this._channelPositionLabel = new System.Windows.Forms.Label();
            this._channelLabel = new System.Windows.Forms.Label();
            this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this._windowFunctionPanel.SuspendLayout();
            this._scalePanel.SuspendLayout();
            this._psdChartPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._traceNumBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._channelPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _traceTimeLabel
            // 
            this._traceTimeLabel.AutoSize = true;
            this._traceTimeLabel.Location = new System.Drawing.Point(10, 262);
            this._traceTimeLabel.Name = "_traceTimeLabel";
            this._traceTimeLabel.Size = new System.Drawing.Size(89, 12);
            this._traceTimeLabel.TabIndex = 0;
            this._traceTimeLabel.Text = "Trace time (ms):";
            // 
            // _stepFrequencyLabel
            // 
            this._stepFrequencyLabel.AutoSize = true;
            this._stepFrequencyLabel.Location = new System.Drawing.Point(10, 350);
            this._stepFrequencyLabel.Name = "_stepFrequencyLabel";
            this._stepFrequencyLabel.Size = new System.Drawing.Size(109, 12);
            this._stepFrequencyLabel.TabIndex = 5;
            this._stepFrequencyLabel.Text = "Step frequency (Hz):";
            // 
            // _fftAnalysisButton
            // 
            this._fftAnalysisButton.Location = new System.Drawing.Point(101, 628);
            this._fftAnalysisButton.Name = "_fftAnalysisButton";
            this._fftAnalysisButton.Size = new System.Drawing.Size(80, 23);
            this._fftAnalysisButton.TabIndex = 12;
            this._fftAnalysisButton.Text = "&Execute";
            this._fftAnalysisButton.UseVisualStyleBackColor = true;
            this._fftAnalysisButton.Click += new System.EventHandler(this._fftAnalysisButton_Click);
            // 
            // _minTraceTimeBox
            // 
            this._minTraceTimeBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._minTraceTimeBox.Location = new System.Drawing.Point(35, 280);
            this._minTraceTimeBox.Name = "_minTraceTimeBox";
            this._minTraceTimeBox.Size = new System.Drawing.Size(60, 19);
            this._minTraceTimeBox.TabIndex = 2;
            this._minTraceTimeBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._minTraceTimeBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this._minTraceTimeBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this._minTraceTimeBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this._minTraceTimeBox.Leave += new System.EventHandler(this.Text_Leave);
            // 
            // _maxTraceTimeBox
            // 
            this._maxTraceTimeBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._maxTraceTimeBox.Location = new System.Drawing.Point(121, 280);
            this._maxTraceTimeBox.Name = "_maxTraceTimeBox";
            this._maxTraceTimeBox.Size = new System.Drawing.Size(60, 19);
            this._maxTraceTimeBox.TabIndex = 3;
            this._maxTraceTimeBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._maxTraceTimeBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this._maxTraceTimeBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this._maxTraceTimeBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this._maxTraceTimeBox.Leave += new System.EventHandler(this.Text_Leave);
            // 
            // _bandWidthLabel
            // 
            this._bandWidthLabel.AutoSize = true;
            this._bandWidthLabel.Location = new System.Drawing.Point(10, 438);
            this._bandWidthLabel.Name = "_bandWidthLabel";
            this._bandWidthLabel.Size = new System.Drawing.Size(89, 12);
            this._bandWidthLabel.TabIndex = 12;
            this._bandWidthLabel.Text = "Band width (Hz):";
            // 
            // _windowFunctionLabel
            // 
            this._windowFunctionLabel.AutoSize = true;
            this._windowFunctionLabel.Location = new System.Drawing.Point(10, 484);
            this._windowFunctionLabel.Name = "_windowFunctionLabel";
            this._windowFunctionLabel.Size = new System.Drawing.Size(90, 12);
            this._windowFunctionLabel.TabIndex = 16;
            this._windowFunctionLabel.Text = "Window function:";
            // 
            // _hannButton
            // 
            this._hannButton.AutoSize = true;
            this._hannButton.Location = new System.Drawing.Point(3, 3);
            this._hannButton.Name = "_hannButton";
            this._hannButton.Size = new System.Drawing.Size(49, 16);
            this._hannButton.TabIndex = 11;
            this._hannButton.Text = "Hann";
            this._hannButton.UseVisualStyleBackColor = true;
            // 
            // _hammingButton
            // 
            this._hammingButton.AutoSize = true;
            this._hammingButton.Location = new System.Drawing.Point(63, 3);
            this._hammingButton.Name = "_hammingButton";
            this._hammingButton.Size = new System.Drawing.Size(70, 16);
            this._hammingButton.TabIndex = 12;
            this._hammingButton.Text = "Hamming";
            this._hammingButton.UseVisualStyleBackColor = true;
            // 
            // _windowOverlapLabel
            // 
            this._windowOverlapLabel.AutoSize = true;
            this._windowOverlapLabel.Location = new System.Drawing.Point(10, 526);
            this._windowOverlapLabel.Name = "_windowOverlapLabel";
            this._windowOverlapLabel.Size = new System.Drawing.Size(104, 12);
            this._windowOverlapLabel.TabIndex = 20;
            this._windowOverlapLabel.Text = "Window overlap (%):";
            // 
            // _scaleLabel
            // 
            this._scaleLabel.AutoSize = true;
            this._scaleLabel.Location = new System.Drawing.Point(10, 397);
            this._scaleLabel.Name = "_scaleLabel";
            this._scaleLabel.Size = new System.Drawing.Size(35, 12);
            this._scaleLabel.TabIndex = 8;
            this._scaleLabel.Text = "Scale:";
            // 
            // _logButton
            // 
            this._logButton.AutoSize = true;
            this._logButton.Location = new System.Drawing.Point(68, 3);
            this._logButton.Name = "_logButton";
            this._logButton.Size = new System.Drawing.Size(41, 16);
            this._logButton.TabIndex = 8;
            this._logButton.Text = "Log";
            this._logButton.UseVisualStyleBackColor = true;
            this._logButton.CheckedChanged += new System.EventHandler(this._logButton_CheckedChanged);
            // 
            // _linearButton
            // 
            this._linearButton.AutoSize = true;
            this._linearButton.Location = new System.Drawing.Point(2, 3);
            this._linearButton.Name = "_linearButton";
            this._linearButton.Size = new System.Drawing.Size(54, 16);
            this._linearButton.TabIndex = 7;
            this._linearButton.Text = "Linear";
            this._linearButton.UseVisualStyleBackColor = true;
            this._linearButton.CheckedChanged += new System.EventHandler(this._linearButton_CheckedChanged);
            // 
            // _toLabel
            // 
            this._toLabel.AutoSize = true;
            this._toLabel.Location = new System.Drawing.Point(101, 283);
            this._toLabel.Name = "_toLabel";
            this._toLabel.Size = new System.Drawing.Size(15, 12);
            this._toLabel.TabIndex = 3;
            this._toLabel.Text = "to";
            // 
            // _toLabel2
            // 
            this._toLabel2.AutoSize = true;
            this._toLabel2.Location = new System.Drawing.Point(100, 459);
            this._toLabel2.Name = "_toLabel2";
            this._toLabel2.Size = new System.Drawing.Size(15, 12);
            this._toLabel2.TabIndex = 5;
            this._toLabel2.Text = "to";
            // 
            // _windowOverlapBox
            // 
            this._windowOverlapBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._windowOverlapBox.Location = new System.Drawing.Point(121, 544);
            this._windowOverlapBox.Name = "_windowOverlapBox";
            this._windowOverlapBox.Size = new System.Drawing.Size(60, 19);
            this._windowOverlapBox.TabIndex = 10;
            this._windowOverlapBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._windowOverlapBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this._windowOverlapBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this._windowOverlapBox.Leave += new System.EventHandler(this.Text_Leave);
            this._windowOverlapBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            // 
            // _maxBandWidthBox
            // 
            this._maxBandWidthBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._maxBandWidthBox.Location = new System.Drawing.Point(121, 456);
            this._maxBandWidthBox.Name = "_maxBandWidthBox";
            this._maxBandWidthBox.Size = new System.Drawing.Size(60, 19);
            this._maxBandWidthBox.TabIndex = 8;
            this._maxBandWidthBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._maxBandWidthBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this._maxBandWidthBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this._maxBandWidthBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this._maxBandWidthBox.Leave += new System.EventHandler(this.Text_Leave);
            // 
            // _minBandWidthBox
            // 
            this._minBandWidthBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this._minBandWidthBox.Location = new System.Drawing.Point(34, 456);
            this._minBandWidthBox.Name = "_minBandWidthBox";
            this._minBandWidthBox.Size = new System.Drawing.Size(60, 19);
            this._minBandWidthBox.TabIndex = 7;
            this._minBandWidthBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._minBandWidthBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this._minBandWidthBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.TextBox_PreviewKeyDown);
            this._minBandWidthBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this._minBandWidthBox.Leave += new System.EventHandler(this.Text_Leave);
            // 
            // _stepFrequencyComboBox
            // 
            this._stepFrequencyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._stepFrequencyComboBox.FormattingEnabled = true;
            this._stepFrequencyComboBox.Items.AddRange(new object[] {
            "625.0",
            "312.5",
            "156.3",
            "78.13",
            "39.06",
            "19.53",
            "9.766",
            "4.883",
            "2.441",
            "1.221",
            "0.610",
            "0.3052",
            "0.1526",
            "0.07629"});
            this._stepFrequencyComboBox.Location = new System.Drawing.Point(42, 368);
            this._stepFrequencyComboBox.Name = "_stepFrequencyComboBox";
            this._stepFrequencyComboBox.Size = new System.Drawing.Size(74, 20);
            this._stepFrequencyComboBox.TabIndex = 5;
            this._stepFrequencyComboBox.SelectedIndexChanged += new System.EventHandler(this._stepFrequencyComboBox_SelectedIndexChanged);
            // 
            // _windowFunctionPanel
            // 
            this._windowFunctionPanel.Controls.Add(this._hannButton);
            this._windowFunctionPanel.Controls.Add(this._hammingButton);
            this._windowFunctionPanel.Location = new System.Drawing.Point(43, 498);
            this._windowFunctionPanel.Name = "_windowFunctionPanel";
            this._windowFunctionPanel.Size = new System.Drawing.Size(140, 23);
            this._windowFunctionPanel.TabIndex = 9;
            // 
            // _scalePanel
            // 
            this._scalePanel.Controls.Add(this._logButton);
            this._scalePanel.Controls.Add(this._linearButton);
            this._scalePanel.Location = new System.Drawing.Point(64, 412);
            this._scalePanel.Name = "_scalePanel";
            this._scalePanel.Size = new System.Drawing.Size(120, 21);
            this._scalePanel.TabIndex = 6;
            // 
            // _humNoiseComboBox
            // 
            this._humNoiseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._humNoiseComboBox.FormattingEnabled = true;
            this._humNoiseComboBox.Items.AddRange(new object[] {
            "none",
            "50 Hz",
            "60 Hz"});
            this._humNoiseComboBox.Location = new System.Drawing.Point(108, 588);
            this._humNoiseComboBox.Name = "_humNoiseComboBox";
            this._humNoiseComboBox.Size = new System.Drawing.Size(73, 20);
            this._humNoiseComboBox.TabIndex = 11;
            // 
            // _humNoiseLabel
            // 
            this._humNoiseLabel.AutoSize = true;
            this._humNoiseLabel.Location = new System.Drawing.Point(10, 570);
            this._humNoiseLabel.Name = "_humNoiseLabel";
            this._humNoiseLabel.Size = new System.Drawing.Size(105, 12);
            this._humNoiseLabel.TabIndex = 22;
            this._humNoiseLabel.Text = "Hum noise removal:";
            // 
            // _windowSizeLabel
            // 
            this._windowSizeLabel.AutoSize = true;
            this._windowSizeLabel.Location = new System.Drawing.Point(122, 372);
            this._windowSizeLabel.Name = "_windowSizeLabel";
            this._windowSizeLabel.Size = new System.Drawing.Size(63, 12);
            this._windowSizeLabel.TabIndex = 7;
            this._windowSizeLabel.Text = "(262144 pt)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 308);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 26;
            this.label1.Text = "PSD chart:";
            // 
            // _psdChartPanel
            // 
            this._psdChartPanel.Controls.Add(this._peakButton);
            this._psdChartPanel.Controls.Add(this._meanButton);
            this._psdChartPanel.Location = new System.Drawing.Point(64, 323);
            this._psdChartPanel.Name = "_psdChartPanel";
            this._psdChartPanel.Size = new System.Drawing.Size(120, 21);
            this._psdChartPanel.TabIndex = 4;
            // 
            // _peakButton
            // 
            this._peakButton.AutoSize = true;
            this._peakButton.Location = new System.Drawing.Point(68, 3);
            this._peakButton.Name = "_peakButton";
            this._peakButton.Size = new System.Drawing.Size(48, 16);
            this._peakButton.TabIndex = 5;
            this._peakButton.Text = "Peak";
            this._peakButton.UseVisualStyleBackColor = true;
            // 
            // _meanButton
            // 
            this._meanButton.AutoSize = true;
            this._meanButton.Location = new System.Drawing.Point(3, 3);
            this._meanButton.Name = "_meanButton";
            this._meanButton.Size = new System.Drawing.Size(50, 16);
            this._meanButton.TabIndex = 4;
            this._meanButton.Text = "Mean";
            this._meanButton.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 661);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 12);
            this.label2.TabIndex = 30;
            this.label2.Text = "Export folder:";
            // 
            // _folderPathBtn
            // 
            this._folderPathBtn.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._folderPathBtn.Location = new System.Drawing.Point(12, 744);
            this._folderPathBtn.Name = "_folderPathBtn";
            this._folderPathBtn.Size = new System.Drawing.Size(30, 23);
            this._folderPathBtn.TabIndex = 14;
            this._folderPathBtn.Text = "...";
            this._folderPathBtn.UseVisualStyleBackColor = true;
            this._folderPathBtn.Click += new System.EventHandler(this._folderPathBtn_Click);
            // 
            // _batchExportFolderPath
            // 
            this._batchExportFolderPath.Location = new System.Drawing.Point(12, 676);
            this._batchExportFolderPath.Multiline = true;
            this._batchExportFolderPath.Name = "_batchExportFolderPath";
            this._batchExportFolderPath.Size = new System.Drawing.Size(169, 59);
            this._batchExportFolderPath.TabIndex = 13;
            this._batchExportFolderPath.TextChanged += new System.EventHandler(this._batchExportFolderPath_TextChanged);
            // 
            // _exportButton
            // 
            this._exportButton.Location = new System.Drawing.Point(86, 744);
            this._exportButton.Name = "_exportButton";
            this._exportButton.Size = new System.Drawing.Size(95, 23);
            this._exportButton.TabIndex = 15;
            this._exportButton.Text = "&Batch Export";
            this._exportButton.UseVisualStyleBackColor = true;
            this._exportButton.Visible = false;
            this._exportButton.Click += new System.EventHandler(this._exportButton_Click);
            // 
            // _traceLabel
            // 
            this._traceLabel.AutoSize = true;
            this._traceLabel.Location = new System.Drawing.Point(10, 10);
            this._traceLabel.Name = "_traceLabel";
            this._traceLabel.Size = new System.Drawing.Size(36, 12);
            this._traceLabel.TabIndex = 31;
            this._traceLabel.Text = "Trace:";
            // 
            // _traceNumBox
            // 
            this._traceNumBox.Location = new System.Drawing.Point(126, 28);
            this._traceNumBox.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this._traceNumBox.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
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
            this._traceNumBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._traceNumBox_KeyDown);
            // 
            // _channelPictureBox
            // 
            this._channelPictureBox.Location = new System.Drawing.Point(15, 71);
            this._channelPictureBox.Name = "_channelPictureBox";
            this._channelPictureBox.Size = new System.Drawing.Size(165, 165);
            this._channelPictureBox.TabIndex = 33;
            this._channelPictureBox.TabStop = false;
            this._channelPictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this._channelPictureBox_MouseClick);
            // 
            // _channelPositionLabel
            // 
            this._channelPositionLabel.AutoSize = true;
            this._channelPositionLabel.Location = new System.Drawing.Point(10, 54);
            this._channelPositionLabel.Name = "_channelPositionLabel";
            this._channelPositionLabel.Size = new System.Drawing.Size(92, 12);
            this._channelPositionLabel.TabIndex = 34;
            this._channelPositionLabel.Text = "Channel position:";
            // 
            // _channelLabel
            // 
            this._channelLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._channelLabel.AutoSize = true;
            this._channelLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._channelLabel.ForeColor = System.Drawing.Color.Black;
            this._channelLabel.Location = new System.Drawing.Point(130, 237);
            this._channelLabel.Name = "_channelLabel";
            this._channelLabel.Size = new System.Drawing.Size(0, 18);
            this._channelLabel.TabIndex = 35;
            // 
            // SettingsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(194, 783);
            this.ControlBox = false;
            this.Controls.Add(this._channelLabel);
            this.Controls.Add(this._channelPositionLabel);
            this.Controls.Add(this._channelPictureBox);
            this.Controls.Add(this._traceLabel);
            this.Controls.Add(this._traceNumBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._folderPathBtn);
            this.Controls.Add(this._batchExportFolderPath);
            this.Controls.Add(this._exportButton);
            this.Controls.Add(this._psdChartPanel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._windowSizeLabel);
            this.Controls.Add(this._humNoiseLabel);
            this.Controls.Add(this._humNoiseComboBox);
            this.Controls.Add(this._scalePanel);
            this.Controls.Add(this._windowFunctionPanel);
            this.Controls.Add(this._stepFrequencyComboBox);
            this.Controls.Add(this._maxBandWidthBox);
            this.Controls.Add(this._minBandWidthBox);
            this.Controls.Add(this._windowOverlapBox);
            this.Controls.Add(this._toLabel2);
            this.Controls.Add(this._toLabel);
            this.Controls.Add(this._scaleLabel);
            this.Controls.Add(this._windowOverlapLabel);
            this.Controls.Add(this._windowFunctionLabel);
            this.Controls.Add(this._bandWidthLabel);
            this.Controls.Add(this._maxTraceTimeBox);
            this.Controls.Add(this._minTraceTimeBox);
            this.Controls.Add(this._fftAnalysisButton);
            this.Controls.Add(this._stepFrequencyLabel);
            this.Controls.Add(this._traceTimeLabel);
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this._windowFunctionPanel.ResumeLayout(false);
            this._windowFunctionPanel.PerformLayout();
            this._scalePanel.ResumeLayout(false);
            this._scalePanel.PerformLayout();
            this._psdChartPanel.ResumeLayout(false);
            this._psdChartPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._traceNumBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._channelPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label _traceTimeLabel;
        private System.Windows.Forms.Label _stepFrequencyLabel;
        private System.Windows.Forms.Button _fftAnalysisButton;
        private System.Windows.Forms.Label _bandWidthLabel;
        private System.Windows.Forms.Label _windowFunctionLabel;
        private System.Windows.Forms.Label _windowOverlapLabel;
        private System.Windows.Forms.Label _scaleLabel;
        private System.Windows.Forms.Label _toLabel;
        private System.Windows.Forms.Label _toLabel2;
        private System.Windows.Forms.Panel _windowFunctionPanel;
        private System.Windows.Forms.Panel _scalePanel;
        private System.Windows.Forms.Label _humNoiseLabel;
        private System.Windows.Forms.Label _windowSizeLabel;
        private System.Windows.Forms.TextBox _maxTraceTimeBox;
        private System.Windows.Forms.TextBox _minTraceTimeBox;
        private System.Windows.Forms.TextBox _maxBandWidthBox;
        private System.Windows.Forms.TextBox _minBandWidthBox;
        private System.Windows.Forms.RadioButton _hannButton;
        private System.Windows.Forms.RadioButton _hammingButton;
        private System.Windows.Forms.RadioButton _logButton;
        private System.Windows.Forms.RadioButton _linearButton;
        private System.Windows.Forms.ComboBox _stepFrequencyComboBox;
        private System.Windows.Forms.TextBox _windowOverlapBox;
        private System.Windows.Forms.ComboBox _humNoiseComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel _psdChartPanel;
        private System.Windows.Forms.RadioButton _peakButton;
        private System.Windows.Forms.RadioButton _meanButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button _folderPathBtn;
        public  System.Windows.Forms.Button _exportButton;
        private System.Windows.Forms.Label _traceLabel;
        public  System.Windows.Forms.NumericUpDown _traceNumBox;
        private System.Windows.Forms.PictureBox _channelPictureBox;
        private System.Windows.Forms.Label _channelPositionLabel;
        private System.Windows.Forms.Label _channelLabel;
        private System.Windows.Forms.FolderBrowserDialog _folderBrowserDialog;
        public  System.Windows.Forms.TextBox _batchExportFolderPath;
    }
}
