namespace Burst_Analysis
{
    partial class BatchExportForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxFolder = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxFolderName = new System.Windows.Forms.TextBox();
            this.btnFolder = new System.Windows.Forms.Button();
            this.groupBoxExportTrace = new System.Windows.Forms.GroupBox();
            this.RadioButton_ExportTraceMode_SingleTrace = new System.Windows.Forms.RadioButton();
            this.RadioButton_ExportTraceMode_AllInEach = new System.Windows.Forms.RadioButton();
            this.RadioButton_ExportTraceMode_AllInOne = new System.Windows.Forms.RadioButton();
            this.groupBoxImage = new System.Windows.Forms.GroupBox();
            this.labelImageFormat = new System.Windows.Forms.Label();
            this.comboBoxImageFormat = new System.Windows.Forms.ComboBox();
            this.checkBoxSpikesImageSave = new System.Windows.Forms.CheckBox();
            this.numericTextBox_spikesImagePostfix = new Burst_Analysis.NumericTextBox();
            this.checkBoxNumBurstsImageSave = new System.Windows.Forms.CheckBox();
            this.numericTextBox_numBurstsImagePostfix = new Burst_Analysis.NumericTextBox();
            this.checkBoxNumSpikesImageSave = new System.Windows.Forms.CheckBox();
            this.numericTextBox_numSpikesImagePostfix = new Burst_Analysis.NumericTextBox();
            this.checkBoxIBIImageSave = new System.Windows.Forms.CheckBox();
            this.numericTextBox_ibiImagePostfix = new Burst_Analysis.NumericTextBox();
            this.checkBoxDurationImageSave = new System.Windows.Forms.CheckBox();
            this.numericTextBox_durationImagePostfix = new Burst_Analysis.NumericTextBox();
            this.groupBoxCSV = new System.Windows.Forms.GroupBox();
            this.checkBoxNumBurstsSaveAsCSV = new System.Windows.Forms.CheckBox();
            this.numericTextBox_numBurstsPostfix = new Burst_Analysis.NumericTextBox();
            this.checkBoxNumSpikesSaveAsCSV = new System.Windows.Forms.CheckBox();
            this.numericTextBox_numSpikesPostfix = new Burst_Analysis.NumericTextBox();
            this.checkBoxIBISaveAsCSV = new System.Windows.Forms.CheckBox();
            this.numericTextBox_ibiPostfix = new Burst_Analysis.NumericTextBox();
            this.checkBoxDurationSaveAsCSV = new System.Windows.Forms.CheckBox();
            this.numericTextBox_durationPostfix = new Burst_Analysis.NumericTextBox();
            this.checkBoxInformationSave = new System.Windows.Forms.CheckBox();
            this.numericTextBox_informationPostfix = new Burst_Analysis.NumericTextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxFolder.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.groupBoxExportTrace.SuspendLayout();
            this.groupBoxImage.SuspendLayout();
            this.groupBoxCSV.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxFolder
            // 
            this.groupBoxFolder.Controls.Add(this.tableLayoutPanel6);
            this.groupBoxFolder.Location = new System.Drawing.Point(12, 12);
            this.groupBoxFolder.Name = "groupBoxFolder";
            this.groupBoxFolder.Size = new System.Drawing.Size(440, 50);
            this.groupBoxFolder.TabIndex = 0;
            this.groupBoxFolder.TabStop = false;
            this.groupBoxFolder.Text = "Export Folder";
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel6.Controls.Add(this.textBoxFolderName, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.btnFolder, 1, 0);
            this.tableLayoutPanel6.Location = new System.Drawing.Point(8, 18);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(424, 25);
            this.tableLayoutPanel6.TabIndex = 0;
            this.tableLayoutPanel6.Resize += new System.EventHandler(this.TableLayoutPanel6_Resize);
            // 
            // textBoxFolderName
            // 
            this.textBoxFolderName.Location = new System.Drawing.Point(0, 1);
            this.textBoxFolderName.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.textBoxFolderName.Name = "textBoxFolderName";
            this.textBoxFolderName.ReadOnly = true;
            this.textBoxFolderName.Size = new System.Drawing.Size(392, 24);
            this.textBoxFolderName.TabIndex = 0;
            // 
            // btnFolder
            // 
            this.btnFolder.Location = new System.Drawing.Point(394, 0);
            this.btnFolder.Margin = new System.Windows.Forms.Padding(0);
            this.btnFolder.Name = "btnFolder";
            this.btnFolder.Size = new System.Drawing.Size(30, 23);
            this.btnFolder.TabIndex = 1;
            this.btnFolder.Text = "...";
            this.btnFolder.UseVisualStyleBackColor = true;
            this.btnFolder.Click += new System.EventHandler(this.BtnFolder_Click);
            // 
            // groupBoxExportTrace
            // 
            this.groupBoxExportTrace.Controls.Add(this.RadioButton_ExportTraceMode_SingleTrace);
            this.groupBoxExportTrace.Controls.Add(this.RadioButton_ExportTraceMode_AllInEach);
            this.groupBoxExportTrace.Controls.Add(this.RadioButton_ExportTraceMode_AllInOne);
            this.groupBoxExportTrace.Location = new System.Drawing.Point(12, 68);
            this.groupBoxExportTrace.Name = "groupBoxExportTrace";
            this.groupBoxExportTrace.Size = new System.Drawing.Size(440, 44);
            this.groupBoxExportTrace.TabIndex = 1;
            this.groupBoxExportTrace.TabStop = false;
            this.groupBoxExportTrace.Text = "Export Trace";
            // 
            // RadioButton_ExportTraceMode_SingleTrace
            // 
            this.RadioButton_ExportTraceMode_SingleTrace.AutoSize = true;
            this.RadioButton_ExportTraceMode_SingleTrace.Location = new System.Drawing.Point(8, 18);
            this.RadioButton_ExportTraceMode_SingleTrace.Name = "RadioButton_ExportTraceMode_SingleTrace";
            this.RadioButton_ExportTraceMode_SingleTrace.Size = new System.Drawing.Size(100, 16);
            this.RadioButton_ExportTraceMode_SingleTrace.TabIndex = 0;
            this.RadioButton_ExportTraceMode_SingleTrace.TabStop = true;
            this.RadioButton_ExportTraceMode_SingleTrace.Text = "Single trace";
            this.RadioButton_ExportTraceMode_SingleTrace.UseVisualStyleBackColor = true;
            // 
            // RadioButton_ExportTraceMode_AllInEach
            // 
            this.RadioButton_ExportTraceMode_AllInEach.AutoSize = true;
            this.RadioButton_ExportTraceMode_AllInEach.Location = new System.Drawing.Point(130, 18);
            this.RadioButton_ExportTraceMode_AllInEach.Name = "RadioButton_ExportTraceMode_AllInEach";
            this.RadioButton_ExportTraceMode_AllInEach.Size = new System.Drawing.Size(100, 16);
            this.RadioButton_ExportTraceMode_AllInEach.TabIndex = 1;
            this.RadioButton_ExportTraceMode_AllInEach.TabStop = true;
            this.RadioButton_ExportTraceMode_AllInEach.Text = "All (in each)";
            this.RadioButton_ExportTraceMode_AllInEach.UseVisualStyleBackColor = true;
            // 
            // RadioButton_ExportTraceMode_AllInOne
            // 
            this.RadioButton_ExportTraceMode_AllInOne.AutoSize = true;
            this.RadioButton_ExportTraceMode_AllInOne.Location = new System.Drawing.Point(252, 18);
            this.RadioButton_ExportTraceMode_AllInOne.Name = "RadioButton_ExportTraceMode_AllInOne";
            this.RadioButton_ExportTraceMode_AllInOne.Size = new System.Drawing.Size(100, 16);
            this.RadioButton_ExportTraceMode_AllInOne.TabIndex = 2;
            this.RadioButton_ExportTraceMode_AllInOne.TabStop = true;
            this.RadioButton_ExportTraceMode_AllInOne.Text = "All (in one)";
            this.RadioButton_ExportTraceMode_AllInOne.UseVisualStyleBackColor = true;
            // 
            // groupBoxImage
            // 
            this.groupBoxImage.Controls.Add(this.labelImageFormat);
            this.groupBoxImage.Controls.Add(this.comboBoxImageFormat);
            this.groupBoxImage.Controls.Add(this.checkBoxSpikesImageSave);
            this.groupBoxImage.Controls.Add(this.numericTextBox_spikesImagePostfix);
            this.groupBoxImage.Controls.Add(this.checkBoxNumBurstsImageSave);
            this.groupBoxImage.Controls.Add(this.numericTextBox_numBurstsImagePostfix);
            this.groupBoxImage.Controls.Add(this.checkBoxNumSpikesImageSave);
            this.groupBoxImage.Controls.Add(this.numericTextBox_numSpikesImagePostfix);
            this.groupBoxImage.Controls.Add(this.checkBoxIBIImageSave);
            this.groupBoxImage.Controls.Add(this.numericTextBox_ibiImagePostfix);
            this.groupBoxImage.Controls.Add(this.checkBoxDurationImageSave);
            this.groupBoxImage.Controls.Add(this.numericTextBox_durationImagePostfix);
            this.groupBoxImage.Location = new System.Drawing.Point(12, 118);
            this.groupBoxImage.Name = "groupBoxImage";
            this.groupBoxImage.Size = new System.Drawing.Size(440, 172);
            this.groupBoxImage.TabIndex = 2;
            this.groupBoxImage.TabStop = false;
            this.groupBoxImage.Text = "Chart Image";
            // 
            // labelImageFormat
            // 
            this.labelImageFormat.AutoSize = true;
            this.labelImageFormat.Location = new System.Drawing.Point(8, 21);
            this.labelImageFormat.Name = "labelImageFormat";
            this.labelImageFormat.Size = new System.Drawing.Size(47, 12);
            this.labelImageFormat.TabIndex = 0;
            this.labelImageFormat.Text = "Format: ";
            // 
            // comboBoxImageFormat
            // 
            this.comboBoxImageFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImageFormat.FormattingEnabled = true;
            this.comboBoxImageFormat.Items.AddRange(new object[] {
            "emf",
            "bmp",
            "png"});
            this.comboBoxImageFormat.Location = new System.Drawing.Point(60, 17);
            this.comboBoxImageFormat.Name = "comboBoxImageFormat";
            this.comboBoxImageFormat.Size = new System.Drawing.Size(80, 20);
            this.comboBoxImageFormat.TabIndex = 1;
            this.comboBoxImageFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxImageFormat_SelectedIndexChanged);
            // 
            // checkBoxSpikesImageSave
            // 
            this.checkBoxSpikesImageSave.AutoSize = true;
            this.checkBoxSpikesImageSave.Location = new System.Drawing.Point(8, 45);
            this.checkBoxSpikesImageSave.Name = "checkBoxSpikesImageSave";
            this.checkBoxSpikesImageSave.Size = new System.Drawing.Size(180, 16);
            this.checkBoxSpikesImageSave.TabIndex = 2;
            this.checkBoxSpikesImageSave.Text = "Spike events";
            this.checkBoxSpikesImageSave.UseVisualStyleBackColor = true;
            // 
            // numericTextBox_spikesImagePostfix
            // 
            this.numericTextBox_spikesImagePostfix.Location = new System.Drawing.Point(220, 42);
            this.numericTextBox_spikesImagePostfix.Name = "numericTextBox_spikesImagePostfix";
            this.numericTextBox_spikesImagePostfix.Size = new System.Drawing.Size(208, 19);
            this.numericTextBox_spikesImagePostfix.TabIndex = 3;
            this.numericTextBox_spikesImagePostfix.Text = "Spike events";
            // 
            // checkBoxNumBurstsImageSave
            // 
            this.checkBoxNumBurstsImageSave.AutoSize = true;
            this.checkBoxNumBurstsImageSave.Location = new System.Drawing.Point(8, 71);
            this.checkBoxNumBurstsImageSave.Name = "checkBoxNumBurstsImageSave";
            this.checkBoxNumBurstsImageSave.Size = new System.Drawing.Size(180, 16);
            this.checkBoxNumBurstsImageSave.TabIndex = 4;
            this.checkBoxNumBurstsImageSave.Text = "Number of bursts in a trace";
            this.checkBoxNumBurstsImageSave.UseVisualStyleBackColor = true;
            this.checkBoxNumBurstsImageSave.CheckedChanged += new System.EventHandler(this.checkBoxNumBurstsImageSave_CheckedChanged);
            // 
            // numericTextBox_numBurstsImagePostfix
            // 
            this.numericTextBox_numBurstsImagePostfix.Location = new System.Drawing.Point(220, 68);
            this.numericTextBox_numBurstsImagePostfix.Name = "numericTextBox_numBurstsImagePostfix";
            this.numericTextBox_numBurstsImagePostfix.ReadOnly = true;
            this.numericTextBox_numBurstsImagePostfix.Size = new System.Drawing.Size(208, 19);
            this.numericTextBox_numBurstsImagePostfix.TabIndex = 5;
            this.numericTextBox_numBurstsImagePostfix.Text = "Number of bursts in a trace";
            // 
            // checkBoxNumSpikesImageSave
            // 
            this.checkBoxNumSpikesImageSave.AutoSize = true;
            this.checkBoxNumSpikesImageSave.Location = new System.Drawing.Point(8, 97);
            this.checkBoxNumSpikesImageSave.Name = "checkBoxNumSpikesImageSave";
            this.checkBoxNumSpikesImageSave.Size = new System.Drawing.Size(180, 16);
            this.checkBoxNumSpikesImageSave.TabIndex = 6;
            this.checkBoxNumSpikesImageSave.Text = "Number of spikes in a burst";
            this.checkBoxNumSpikesImageSave.UseVisualStyleBackColor = true;
            this.checkBoxNumSpikesImageSave.CheckedChanged += new System.EventHandler(this.checkBoxNumSpikesImageSave_CheckedChanged);
            // 
            // numericTextBox_numSpikesImagePostfix
            // 
            this.numericTextBox_numSpikesImagePostfix.Location = new System.Drawing.Point(220, 94);
            this.numericTextBox_numSpikesImagePostfix.Name = "numericTextBox_numSpikesImagePostfix";
            this.numericTextBox_numSpikesImagePostfix.ReadOnly = true;
            this.numericTextBox_numSpikesImagePostfix.Size = new System.Drawing.Size(208, 19);
            this.numericTextBox_numSpikesImagePostfix.TabIndex = 7;
            this.numericTextBox_numSpikesImagePostfix.Text = "Number of spikes in a burst";
            // 
            // checkBoxIBIImageSave
            // 
            this.checkBoxIBIImageSave.AutoSize = true;
            this.checkBoxIBIImageSave.Location = new System.Drawing.Point(8, 123);
            this.checkBoxIBIImageSave.Name = "checkBoxIBIImageSave";
            this.checkBoxIBIImageSave.Size = new System.Drawing.Size(180, 16);
            this.checkBoxIBIImageSave.TabIndex = 8;
            this.checkBoxIBIImageSave.Text = "Inter-burst interval";
            this.checkBoxIBIImageSave.UseVisualStyleBackColor = true;
            this.checkBoxIBIImageSave.CheckedChanged += new System.EventHandler(this.checkBoxIBIImageSave_CheckedChanged);
            // 
            // numericTextBox_ibiImagePostfix
            // 
            this.numericTextBox_ibiImagePostfix.Location = new System.Drawing.Point(220, 120);
            this.numericTextBox_ibiImagePostfix.Name = "numericTextBox_ibiImagePostfix";
            this.numericTextBox_ibiImagePostfix.ReadOnly = true;
            this.numericTextBox_ibiImagePostfix.Size = new System.Drawing.Size(208, 19);
            this.numericTextBox_ibiImagePostfix.TabIndex = 9;
            this.numericTextBox_ibiImagePostfix.Text = "Inter-burst interval";
            // 
            // checkBoxDurationImageSave
            // 
            this.checkBoxDurationImageSave.AutoSize = true;
            this.checkBoxDurationImageSave.Location = new System.Drawing.Point(8, 149);
            this.checkBoxDurationImageSave.Name = "checkBoxDurationImageSave";
            this.checkBoxDurationImageSave.Size = new System.Drawing.Size(180, 16);
            this.checkBoxDurationImageSave.TabIndex = 10;
            this.checkBoxDurationImageSave.Text = "Duration of a burst";
            this.checkBoxDurationImageSave.UseVisualStyleBackColor = true;
            this.checkBoxDurationImageSave.CheckedChanged += new System.EventHandler(this.checkBoxDurationImageSave_CheckedChanged);
            // 
            // numericTextBox_durationImagePostfix
            // 
            this.numericTextBox_durationImagePostfix.Location = new System.Drawing.Point(220, 146);
            this.numericTextBox_durationImagePostfix.Name = "numericTextBox_durationImagePostfix";
            this.numericTextBox_durationImagePostfix.ReadOnly = true;
            this.numericTextBox_durationImagePostfix.Size = new System.Drawing.Size(208, 19);
            this.numericTextBox_durationImagePostfix.TabIndex = 11;
            this.numericTextBox_durationImagePostfix.Text = "Duration of a burst";
            // 
            // groupBoxCSV
            // 
            this.groupBoxCSV.Controls.Add(this.checkBoxNumBurstsSaveAsCSV);
            this.groupBoxCSV.Controls.Add(this.numericTextBox_numBurstsPostfix);
            this.groupBoxCSV.Controls.Add(this.checkBoxNumSpikesSaveAsCSV);
            this.groupBoxCSV.Controls.Add(this.numericTextBox_numSpikesPostfix);
            this.groupBoxCSV.Controls.Add(this.checkBoxIBISaveAsCSV);
            this.groupBoxCSV.Controls.Add(this.numericTextBox_ibiPostfix);
            this.groupBoxCSV.Controls.Add(this.checkBoxDurationSaveAsCSV);
            this.groupBoxCSV.Controls.Add(this.numericTextBox_durationPostfix);
            this.groupBoxCSV.Controls.Add(this.checkBoxInformationSave);
            this.groupBoxCSV.Controls.Add(this.numericTextBox_informationPostfix);
            this.groupBoxCSV.Location = new System.Drawing.Point(12, 296);
            this.groupBoxCSV.Name = "groupBoxCSV";
            this.groupBoxCSV.Size = new System.Drawing.Size(440, 150);
            this.groupBoxCSV.TabIndex = 3;
            this.groupBoxCSV.TabStop = false;
            this.groupBoxCSV.Text = "Chart CSV";
            // 
            // checkBoxNumBurstsSaveAsCSV
            // 
            this.checkBoxNumBurstsSaveAsCSV.AutoSize = true;
            this.checkBoxNumBurstsSaveAsCSV.Location = new System.Drawing.Point(8, 21);
            this.checkBoxNumBurstsSaveAsCSV.Name = "checkBoxNumBurstsSaveAsCSV";
            this.checkBoxNumBurstsSaveAsCSV.Size = new System.Drawing.Size(180, 16);
            this.checkBoxNumBurstsSaveAsCSV.TabIndex = 0;
            this.checkBoxNumBurstsSaveAsCSV.Text = "Number of bursts in a trace";
            this.checkBoxNumBurstsSaveAsCSV.UseVisualStyleBackColor = true;
            this.checkBoxNumBurstsSaveAsCSV.CheckedChanged += new System.EventHandler(this.checkBoxNumBurstsSaveAsCSV_CheckedChanged);
            // 
            // numericTextBox_numBurstsPostfix
            // 
            this.numericTextBox_numBurstsPostfix.Location = new System.Drawing.Point(220, 18);
            this.numericTextBox_numBurstsPostfix.Name = "numericTextBox_numBurstsPostfix";
            this.numericTextBox_numBurstsPostfix.ReadOnly = true;
            this.numericTextBox_numBurstsPostfix.Size = new System.Drawing.Size(208, 19);
            this.numericTextBox_numBurstsPostfix.TabIndex = 1;
            this.numericTextBox_numBurstsPostfix.Text = "Number of bursts in a trace";
            // 
            // checkBoxNumSpikesSaveAsCSV
            // 
            this.checkBoxNumSpikesSaveAsCSV.AutoSize = true;
            this.checkBoxNumSpikesSaveAsCSV.Location = new System.Drawing.Point(8, 47);
            this.checkBoxNumSpikesSaveAsCSV.Name = "checkBoxNumSpikesSaveAsCSV";
            this.checkBoxNumSpikesSaveAsCSV.Size = new System.Drawing.Size(180, 16);
            this.checkBoxNumSpikesSaveAsCSV.TabIndex = 2;
            this.checkBoxNumSpikesSaveAsCSV.Text = "Number of spikes in a burst";
            this.checkBoxNumSpikesSaveAsCSV.UseVisualStyleBackColor = true;
            this.checkBoxNumSpikesSaveAsCSV.CheckedChanged += new System.EventHandler(this.checkBoxNumSpikesSaveAsCSV_CheckedChanged);
            // 
            // numericTextBox_numSpikesPostfix
            // 
            this.numericTextBox_numSpikesPostfix.Location = new System.Drawing.Point(220, 44);
            this.numericTextBox_numSpikesPostfix.Name = "numericTextBox_numSpikesPostfix";
            this.numericTextBox_numSpikesPostfix.ReadOnly = true;
            this.numericTextBox_numSpikesPostfix.Size = new System.Drawing.Size(208, 19);
            this.numericTextBox_numSpikesPostfix.TabIndex = 3;
            this.numericTextBox_numSpikesPostfix.Text = "Number of spikes in a burst";
            // 
            // checkBoxIBISaveAsCSV
            // 
            this.checkBoxIBISaveAsCSV.AutoSize = true;
            this.checkBoxIBISaveAsCSV.Location = new System.Drawing.Point(8, 73);
            this.checkBoxIBISaveAsCSV.Name = "checkBoxIBISaveAsCSV";
            this.checkBoxIBISaveAsCSV.Size = new System.Drawing.Size(180, 16);
            this.checkBoxIBISaveAsCSV.TabIndex = 4;
            this.checkBoxIBISaveAsCSV.Text = "Inter-burst interval";
            this.checkBoxIBISaveAsCSV.UseVisualStyleBackColor = true;
            this.checkBoxIBISaveAsCSV.CheckedChanged += new System.EventHandler(this.checkBoxIBISaveAsCSV_CheckedChanged);
            // 
            // numericTextBox_ibiPostfix
            // 
            this.numericTextBox_ibiPostfix.Location = new System.Drawing.Point(220, 70);
            this.numericTextBox_ibiPostfix.Name = "numericTextBox_ibiPostfix";
            this.numericTextBox_ibiPostfix.ReadOnly = true;
            this.numericTextBox_ibiPostfix.Size = new System.Drawing.Size(208, 19);
            this.numericTextBox_ibiPostfix.TabIndex = 5;
            this.numericTextBox_ibiPostfix.Text = "Inter-burst interval";
            // 
            // checkBoxDurationSaveAsCSV
            // 
            this.checkBoxDurationSaveAsCSV.AutoSize = true;
            this.checkBoxDurationSaveAsCSV.Location = new System.Drawing.Point(8, 99);
            this.checkBoxDurationSaveAsCSV.Name = "checkBoxDurationSaveAsCSV";
            this.checkBoxDurationSaveAsCSV.Size = new System.Drawing.Size(180, 16);
            this.checkBoxDurationSaveAsCSV.TabIndex = 6;
            this.checkBoxDurationSaveAsCSV.Text = "Duration of a burst";
            this.checkBoxDurationSaveAsCSV.UseVisualStyleBackColor = true;
            this.checkBoxDurationSaveAsCSV.CheckedChanged += new System.EventHandler(this.checkBoxDurationSaveAsCSV_CheckedChanged);
            // 
            // numericTextBox_durationPostfix
            // 
            this.numericTextBox_durationPostfix.Location = new System.Drawing.Point(220, 96);
            this.numericTextBox_durationPostfix.Name = "numericTextBox_durationPostfix";
            this.numericTextBox_durationPostfix.ReadOnly = true;
            this.numericTextBox_durationPostfix.Size = new System.Drawing.Size(208, 19);
            this.numericTextBox_durationPostfix.TabIndex = 7;
            this.numericTextBox_durationPostfix.Text = "Duration of a burst";
            // 
            // checkBoxInformationSave
            // 
            this.checkBoxInformationSave.AutoSize = true;
            this.checkBoxInformationSave.Location = new System.Drawing.Point(8, 125);
            this.checkBoxInformationSave.Name = "checkBoxInformationSave";
            this.checkBoxInformationSave.Size = new System.Drawing.Size(180, 16);
            this.checkBoxInformationSave.TabIndex = 8;
            this.checkBoxInformationSave.Text = "Information";
            this.checkBoxInformationSave.UseVisualStyleBackColor = true;
            this.checkBoxInformationSave.CheckedChanged += new System.EventHandler(this.checkBoxInformationSave_CheckedChanged);
            // 
            // numericTextBox_informationPostfix
            // 
            this.numericTextBox_informationPostfix.Location = new System.Drawing.Point(220, 122);
            this.numericTextBox_informationPostfix.Name = "numericTextBox_informationPostfix";
            this.numericTextBox_informationPostfix.ReadOnly = true;
            this.numericTextBox_informationPostfix.Size = new System.Drawing.Size(208, 19);
            this.numericTextBox_informationPostfix.TabIndex = 9;
            this.numericTextBox_informationPostfix.Text = "All";
            this.numericTextBox_informationPostfix.TextChanged += new System.EventHandler(this.numericTextBox_informationPostfix_TextChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(282, 456);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(372, 456);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // BatchExportForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(464, 491);
            this.Controls.Add(this.groupBoxFolder);
            this.Controls.Add(this.groupBoxExportTrace);
            this.Controls.Add(this.groupBoxImage);
            this.Controls.Add(this.groupBoxCSV);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BatchExportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Batch Export";
            this.Load += new System.EventHandler(this.BatchExportForm_Load);
            this.groupBoxFolder.ResumeLayout(false);
            this.groupBoxFolder.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.groupBoxExportTrace.ResumeLayout(false);
            this.groupBoxExportTrace.PerformLayout();
            this.groupBoxImage.ResumeLayout(false);
            this.groupBoxImage.PerformLayout();
            this.groupBoxCSV.ResumeLayout(false);
            this.groupBoxCSV.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxFolder;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.TextBox textBoxFolderName;
        private System.Windows.Forms.Button btnFolder;
        private System.Windows.Forms.GroupBox groupBoxExportTrace;
        private System.Windows.Forms.RadioButton RadioButton_ExportTraceMode_SingleTrace;
        private System.Windows.Forms.RadioButton RadioButton_ExportTraceMode_AllInEach;
        private System.Windows.Forms.RadioButton RadioButton_ExportTraceMode_AllInOne;
        private System.Windows.Forms.GroupBox groupBoxImage;
        private System.Windows.Forms.Label labelImageFormat;
        private System.Windows.Forms.ComboBox comboBoxImageFormat;
        private System.Windows.Forms.CheckBox checkBoxSpikesImageSave;
        private Burst_Analysis.NumericTextBox numericTextBox_spikesImagePostfix;
        private System.Windows.Forms.CheckBox checkBoxNumBurstsImageSave;
        private Burst_Analysis.NumericTextBox numericTextBox_numBurstsImagePostfix;
        private System.Windows.Forms.CheckBox checkBoxNumSpikesImageSave;
        private Burst_Analysis.NumericTextBox numericTextBox_numSpikesImagePostfix;
        private System.Windows.Forms.CheckBox checkBoxIBIImageSave;
        private Burst_Analysis.NumericTextBox numericTextBox_ibiImagePostfix;
        private System.Windows.Forms.CheckBox checkBoxDurationImageSave;
        private Burst_Analysis.NumericTextBox numericTextBox_durationImagePostfix;
        private System.Windows.Forms.GroupBox groupBoxCSV;
        private System.Windows.Forms.CheckBox checkBoxNumBurstsSaveAsCSV;
        private Burst_Analysis.NumericTextBox numericTextBox_numBurstsPostfix;
        private System.Windows.Forms.CheckBox checkBoxNumSpikesSaveAsCSV;
        private Burst_Analysis.NumericTextBox numericTextBox_numSpikesPostfix;
        private System.Windows.Forms.CheckBox checkBoxIBISaveAsCSV;
        private Burst_Analysis.NumericTextBox numericTextBox_ibiPostfix;
        private System.Windows.Forms.CheckBox checkBoxDurationSaveAsCSV;
        private Burst_Analysis.NumericTextBox numericTextBox_durationPostfix;
        private System.Windows.Forms.CheckBox checkBoxInformationSave;
        private Burst_Analysis.NumericTextBox numericTextBox_informationPostfix;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
