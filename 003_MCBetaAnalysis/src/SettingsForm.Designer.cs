namespace MultiChBurstAnalysis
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
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this._windowSizeLabel = new System.Windows.Forms.Label();
            this._highThresholdLabel = new System.Windows.Forms.Label();
            this._detectionButton = new System.Windows.Forms.Button();
            this._windowSizeBox = new System.Windows.Forms.TextBox();
            this._thresholdBox = new System.Windows.Forms.TextBox();
            this._exportButton = new System.Windows.Forms.Button();
            this._burstDetectorPanel = new System.Windows.Forms.Panel();
            this._SchmittDetectorButton = new System.Windows.Forms.RadioButton();
            this._normalDetectorButton = new System.Windows.Forms.RadioButton();
            this._burstDetectorLabel = new System.Windows.Forms.Label();
            this._smoothingBox = new System.Windows.Forms.TextBox();
            this._smoothingLabel = new System.Windows.Forms.Label();
            this._lowThresholdBox = new System.Windows.Forms.TextBox();
            this._lowThresholdLabel = new System.Windows.Forms.Label();
            this._medianThresholdBox = new System.Windows.Forms.TextBox();
            this._medianThresholdLabel = new System.Windows.Forms.Label();
            this._medianThresholdApplyButton = new System.Windows.Forms.Button();
            this._traceLabel = new System.Windows.Forms.Label();
            this._traceNumBox = new System.Windows.Forms.NumericUpDown();
            this._batchExportFolderPath = new System.Windows.Forms.TextBox();
            this._folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this._folderPathBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._burstDetectorPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._traceNumBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _windowSizeLabel
            // 
            this._windowSizeLabel.AutoSize = true;
            this._windowSizeLabel.Location = new System.Drawing.Point(10, 54);
            this._windowSizeLabel.Name = "_windowSizeLabel";
            this._windowSizeLabel.Size = new System.Drawing.Size(75, 12);
            this._windowSizeLabel.TabIndex = 1;
            this._windowSizeLabel.Text = "Bin size (ms):";
            // 
            // _highThresholdLabel
            // 
            this._highThresholdLabel.AutoSize = true;
            this._highThresholdLabel.Location = new System.Drawing.Point(10, 208);
            this._highThresholdLabel.Name = "_highThresholdLabel";
            this._highThresholdLabel.Size = new System.Drawing.Size(149, 12);
            this._highThresholdLabel.TabIndex = 3;
            this._highThresholdLabel.Text = "Threshold - high (spikes/s):";
            // 
            // _detectionButton
            // 
            this._detectionButton.Location = new System.Drawing.Point(86, 381);
            this._detectionButton.Name = "_detectionButton";
            this._detectionButton.Size = new System.Drawing.Size(95, 23);
            this._detectionButton.TabIndex = 9;
            this._detectionButton.Text = "&Detect Bursts";
            this._detectionButton.UseVisualStyleBackColor = true;
            this._detectionButton.Click += new System.EventHandler(this.detectionButton_Click);
            // 
            // _windowSizeBox
            // 
            this._windowSizeBox.Location = new System.Drawing.Point(111, 72);
            this._windowSizeBox.Name = "_windowSizeBox";
            this._windowSizeBox.Size = new System.Drawing.Size(70, 19);
            this._windowSizeBox.TabIndex = 2;
            this._windowSizeBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._windowSizeBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this._windowSizeBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this._windowSizeBox.Leave += new System.EventHandler(this.AWSDRParamBox_Leave);
            this._windowSizeBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.AWSDRParamBox_PreviewKeyDown);
            // 
            // _thresholdBox
            // 
            this._thresholdBox.Location = new System.Drawing.Point(111, 226);
            this._thresholdBox.Name = "_thresholdBox";
            this._thresholdBox.Size = new System.Drawing.Size(70, 19);
            this._thresholdBox.TabIndex = 5;
            this._thresholdBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._thresholdBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this._thresholdBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this._thresholdBox.Leave += new System.EventHandler(this._thresholdBox_Leave);
            this._thresholdBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._thresholdBox_PreviewKeyDown);
            // 
            // _exportButton
            // 
            this._exportButton.Location = new System.Drawing.Point(86, 502);
            this._exportButton.Name = "_exportButton";
            this._exportButton.Size = new System.Drawing.Size(95, 23);
            this._exportButton.TabIndex = 12;
            this._exportButton.Text = "&Batch Export";
            this._exportButton.UseVisualStyleBackColor = true;
            this._exportButton.Visible = false;
            this._exportButton.Click += new System.EventHandler(this._exportButton_Click);
            // 
            // _burstDetectorPanel
            // 
            this._burstDetectorPanel.Controls.Add(this._SchmittDetectorButton);
            this._burstDetectorPanel.Controls.Add(this._normalDetectorButton);
            this._burstDetectorPanel.Location = new System.Drawing.Point(75, 162);
            this._burstDetectorPanel.Name = "_burstDetectorPanel";
            this._burstDetectorPanel.Size = new System.Drawing.Size(121, 43);
            this._burstDetectorPanel.TabIndex = 4;
            this._burstDetectorPanel.TabStop = true;
            // 
            // _SchmittDetectorButton
            // 
            this._SchmittDetectorButton.AutoSize = true;
            this._SchmittDetectorButton.Location = new System.Drawing.Point(9, 23);
            this._SchmittDetectorButton.Name = "_SchmittDetectorButton";
            this._SchmittDetectorButton.Size = new System.Drawing.Size(99, 16);
            this._SchmittDetectorButton.TabIndex = 6;
            this._SchmittDetectorButton.Text = "Schmitt trigger";
            this._SchmittDetectorButton.UseVisualStyleBackColor = true;
            this._SchmittDetectorButton.CheckedChanged += new System.EventHandler(this._SchmittDetectorButton_CheckedChanged);
            // 
            // _normalDetectorButton
            // 
            this._normalDetectorButton.AutoSize = true;
            this._normalDetectorButton.Location = new System.Drawing.Point(9, 3);
            this._normalDetectorButton.Name = "_normalDetectorButton";
            this._normalDetectorButton.Size = new System.Drawing.Size(59, 16);
            this._normalDetectorButton.TabIndex = 5;
            this._normalDetectorButton.Text = "Normal";
            this._normalDetectorButton.UseVisualStyleBackColor = true;
            // 
            // _burstDetectorLabel
            // 
            this._burstDetectorLabel.AutoSize = true;
            this._burstDetectorLabel.Location = new System.Drawing.Point(10, 142);
            this._burstDetectorLabel.Name = "_burstDetectorLabel";
            this._burstDetectorLabel.Size = new System.Drawing.Size(81, 12);
            this._burstDetectorLabel.TabIndex = 10;
            this._burstDetectorLabel.Text = "Burst detector:";
            // 
            // _smoothingBox
            // 
            this._smoothingBox.Location = new System.Drawing.Point(111, 116);
            this._smoothingBox.Name = "_smoothingBox";
            this._smoothingBox.Size = new System.Drawing.Size(70, 19);
            this._smoothingBox.TabIndex = 3;
            this._smoothingBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._smoothingBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this._smoothingBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this._smoothingBox.Leave += new System.EventHandler(this.AWSDRParamBox_Leave);
            this._smoothingBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.AWSDRParamBox_PreviewKeyDown);
            // 
            // _smoothingLabel
            // 
            this._smoothingLabel.AutoSize = true;
            this._smoothingLabel.Location = new System.Drawing.Point(10, 98);
            this._smoothingLabel.Name = "_smoothingLabel";
            this._smoothingLabel.Size = new System.Drawing.Size(87, 12);
            this._smoothingLabel.TabIndex = 11;
            this._smoothingLabel.Text = "Smoothing (bin):";
            // 
            // _lowThresholdBox
            // 
            this._lowThresholdBox.Location = new System.Drawing.Point(111, 270);
            this._lowThresholdBox.Name = "_lowThresholdBox";
            this._lowThresholdBox.Size = new System.Drawing.Size(70, 19);
            this._lowThresholdBox.TabIndex = 6;
            this._lowThresholdBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._lowThresholdBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this._lowThresholdBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this._lowThresholdBox.Leave += new System.EventHandler(this._thresholdBox_Leave);
            this._lowThresholdBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._thresholdBox_PreviewKeyDown);
            // 
            // _lowThresholdLabel
            // 
            this._lowThresholdLabel.AutoSize = true;
            this._lowThresholdLabel.Location = new System.Drawing.Point(10, 252);
            this._lowThresholdLabel.Name = "_lowThresholdLabel";
            this._lowThresholdLabel.Size = new System.Drawing.Size(145, 12);
            this._lowThresholdLabel.TabIndex = 13;
            this._lowThresholdLabel.Text = "Threshold - low (spikes/s):";
            // 
            // _medianThresholdBox
            // 
            this._medianThresholdBox.Location = new System.Drawing.Point(111, 314);
            this._medianThresholdBox.Name = "_medianThresholdBox";
            this._medianThresholdBox.Size = new System.Drawing.Size(70, 19);
            this._medianThresholdBox.TabIndex = 7;
            this._medianThresholdBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._medianThresholdBox.Enter += new System.EventHandler(this.TextBox_Enter);
            this._medianThresholdBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox_KeyPress);
            this._medianThresholdBox.Leave += new System.EventHandler(this.AWSDRParamBox_Leave);
            this._medianThresholdBox.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this._medianThresholdBox_PreviewKeyDown);
            // 
            // _medianThresholdLabel
            // 
            this._medianThresholdLabel.AutoSize = true;
            this._medianThresholdLabel.Location = new System.Drawing.Point(10, 296);
            this._medianThresholdLabel.Name = "_medianThresholdLabel";
            this._medianThresholdLabel.Size = new System.Drawing.Size(112, 12);
            this._medianThresholdLabel.TabIndex = 15;
            this._medianThresholdLabel.Text = "Median threshold (%):";
            // 
            // _medianThresholdApplyButton
            // 
            this._medianThresholdApplyButton.Location = new System.Drawing.Point(111, 341);
            this._medianThresholdApplyButton.Name = "_medianThresholdApplyButton";
            this._medianThresholdApplyButton.Size = new System.Drawing.Size(70, 23);
            this._medianThresholdApplyButton.TabIndex = 8;
            this._medianThresholdApplyButton.Text = "&Apply";
            this._medianThresholdApplyButton.UseVisualStyleBackColor = true;
            this._medianThresholdApplyButton.Click += new System.EventHandler(this._medianThresholdApplyButton_Click);
            // 
            // _traceLabel
            // 
            this._traceLabel.AutoSize = true;
            this._traceLabel.Location = new System.Drawing.Point(10, 10);
            this._traceLabel.Name = "_traceLabel";
            this._traceLabel.Size = new System.Drawing.Size(36, 12);
            this._traceLabel.TabIndex = 18;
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
            // _batchExportFolderPath
            // 
            this._batchExportFolderPath.Location = new System.Drawing.Point(12, 434);
            this._batchExportFolderPath.Multiline = true;
            this._batchExportFolderPath.Name = "_batchExportFolderPath";
            this._batchExportFolderPath.Size = new System.Drawing.Size(169, 59);
            this._batchExportFolderPath.TabIndex = 10;
            this._batchExportFolderPath.TextChanged += new System.EventHandler(this._batchExportFolderPath_TextChanged);
            // 
            // _folderPathBtn
            // 
            this._folderPathBtn.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this._folderPathBtn.Location = new System.Drawing.Point(12, 502);
            this._folderPathBtn.Name = "_folderPathBtn";
            this._folderPathBtn.Size = new System.Drawing.Size(30, 23);
            this._folderPathBtn.TabIndex = 11;
            this._folderPathBtn.Text = "...";
            this._folderPathBtn.UseVisualStyleBackColor = true;
            this._folderPathBtn.Click += new System.EventHandler(this._folderPathBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 419);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 12);
            this.label1.TabIndex = 22;
            this.label1.Text = "Export folder:";
            // 
            // SettingsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(194, 543);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._folderPathBtn);
            this.Controls.Add(this._batchExportFolderPath);
            this.Controls.Add(this._traceLabel);
            this.Controls.Add(this._traceNumBox);
            this.Controls.Add(this._medianThresholdApplyButton);
            this.Controls.Add(this._medianThresholdBox);
            this.Controls.Add(this._medianThresholdLabel);
            this.Controls.Add(this._lowThresholdBox);
            this.Controls.Add(this._lowThresholdLabel);
            this.Controls.Add(this._smoothingBox);
            this.Controls.Add(this._smoothingLabel);
            this.Controls.Add(this._burstDetectorPanel);
            this.Controls.Add(this._burstDetectorLabel);
            this.Controls.Add(this._exportButton);
            this.Controls.Add(this._thresholdBox);
            this.Controls.Add(this._windowSizeBox);
            this.Controls.Add(this._detectionButton);
            this.Controls.Add(this._highThresholdLabel);
            this.Controls.Add(this._windowSizeLabel);
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Settings";
            this._burstDetectorPanel.ResumeLayout(false);
            this._burstDetectorPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._traceNumBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label _windowSizeLabel;
        private System.Windows.Forms.Label _highThresholdLabel;
        private System.Windows.Forms.Button _detectionButton;
        public System.Windows.Forms.TextBox _thresholdBox;
        public System.Windows.Forms.Button _exportButton;
        public System.Windows.Forms.TextBox _windowSizeBox;
        private System.Windows.Forms.Panel _burstDetectorPanel;
        private System.Windows.Forms.RadioButton _SchmittDetectorButton;
        private System.Windows.Forms.RadioButton _normalDetectorButton;
        private System.Windows.Forms.Label _burstDetectorLabel;
        public System.Windows.Forms.TextBox _smoothingBox; 
        private System.Windows.Forms.Label _smoothingLabel;
        public System.Windows.Forms.TextBox _lowThresholdBox;
        private System.Windows.Forms.Label _lowThresholdLabel;
        public System.Windows.Forms.TextBox _medianThresholdBox;
        private System.Windows.Forms.Label _medianThresholdLabel;
        private System.Windows.Forms.Button _medianThresholdApplyButton;
        private System.Windows.Forms.Label _traceLabel;
        public System.Windows.Forms.NumericUpDown _traceNumBox;
        private System.Windows.Forms.FolderBrowserDialog _folderBrowserDialog;
        private System.Windows.Forms.Button _folderPathBtn;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox _batchExportFolderPath;
    }
}
