/*
 * A dialog edits two groups of settings on two tabs. On the chart tab one ChartSettingsPanel is
 * shared by several chart positions: the constructor clones each position's parameters from
 * channel 0, trace 0, and switching the combo box validates the panel and stores it into the
 * current clone before loading the next one. Positions whose panel raised SettingChanged are
 * flagged, and on OK only those are copied into every channel and trace of the caller's array. The
 * batch export tab loads from and stores to MainForm's BatchExportManager. Cancel stores nothing,
 * because all edits live in the clones and the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Burst_Analysis
{
    /// <summary>
    /// 全チャンネル・全トレースのグラフ設定とバッチエクスポート設定のダイアログ（Preferences）
    /// </summary>
    public class AllGraphPropertiesDialog : Form
    {
        /// <summary>
        /// Maps a combo box index to a chart position. Position 3 is not listed, so its clone is
        /// never shown in the panel or flagged.
        /// </summary>
        private static readonly int[] CHART_INDEXES = { 0, 1, 2, 4 };//表示しているグラフの位置
        private static readonly string[] CHART_NAMES = { "Number of spikes in a burst", "Duration of a burst", "Inter-burst interval", "Number of bursts in a trace" };

        /// <summary>
        /// Indexed [channel, chart position, trace]. This is the caller's own array, so
        /// StoreChartParams changes what the caller sees.
        /// </summary>
        private ChartDisplayParam[,,] m_param;
        private MainForm m_mainForm;
        private ChartDisplayParam[] m_editParams = new ChartDisplayParam[5];//グラフ位置ごとの編集用の複製
        /// <summary>
        /// Set by SettingChanged for the position shown at that moment.
        /// </summary>
        private bool[] m_isChanged = new bool[5];//変更したグラフだけを全チャンネル・全トレースへ反映する
        /// <summary>
        /// A chart position, not a combo index; it starts at 0, which matches CHART_INDEXES[0].
        /// </summary>
        private int m_chartIndex;

        private TabControl _preferencesTab;
        private ComboBox _chartComboBox;
        private ChartSettingsPanel _settingsPanel;
        private RadioButton _singleTraceButton;
        private RadioButton _allInEachButton;
        private RadioButton _allInOneButton;
        private RadioButton _emfButton;
        private RadioButton _bmpButton;
        private RadioButton _pngButton;
        /// <summary>
        /// Indexes 0 to 4 are the image items and 5 to 9 are the CSV items. The order must match
        /// the isSaved and postfix arrays, the item labels and the fixed indexes in
        /// StoreBatchExportParams.
        /// </summary>
        private CheckBox[] _exportCheckBoxes = new CheckBox[10];//画像5項目, CSV5項目
        private TextBox[] _postfixBoxes = new TextBox[10];
        private Button _okButton;
        private Button _cancelButton;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="param">グラフのパラメータ</param>
        /// <param name="mainForm">メインフォーム</param>
        /// <param name="selectedTab">表示するタブ</param>
        public AllGraphPropertiesDialog(ChartDisplayParam[,,] param, MainForm mainForm, int selectedTab)
        {
            InitializeComponent();
            this.Font = new Font("Arial", 8);
            m_param = param;
            m_mainForm = mainForm;
            for (int chart = 0; chart < m_editParams.Length; chart++)
            {
                // Requires at least 5 chart positions in the second dimension and at least one
                // channel and one trace.
                m_editParams[chart] = param[0, chart, 0].Clone();
            }
            _settingsPanel.LoadParam(m_editParams[m_chartIndex], m_chartIndex, null);
            // Loading comes first because this assignment raises SelectedIndexChanged. The handler
            // then finds position 0 equal to m_chartIndex and returns without storing anything.
            _chartComboBox.SelectedIndex = 0;
            LoadBatchExportParams();

            // 表示するタブを選択する
            _preferencesTab.SelectedIndex = selectedTab;
        }

        /// <summary>
        /// 選択しているタブ
        /// </summary>
        public int SelectedTabIndex
        {
            // Reads the live tab index, so it still gives the last tab shown after the dialog
            // closes.
            get { return _preferencesTab.SelectedIndex; }
        }

        private void LoadBatchExportParams()
        {
            BatchExportManager manager = m_mainForm.BatchExportManager;
            _singleTraceButton.Checked = (manager.ExportTraceMode == ExportTraceMode.SingleTrace);
            _allInEachButton.Checked = (manager.ExportTraceMode == ExportTraceMode.AllInEach);
            _allInOneButton.Checked = (manager.ExportTraceMode == ExportTraceMode.AllInOne);
            // An ImageFormat other than these three strings leaves every format button unchecked.
            _emfButton.Checked = (manager.ImageFormat == "emf");
            _bmpButton.Checked = (manager.ImageFormat == "bmp");
            _pngButton.Checked = (manager.ImageFormat == "png");

            bool[] isSaved = { manager.IsSpikesImageSaved, manager.IsNumBurstsImageSaved, manager.IsNumSpikesImageSaved, manager.IsIBIImageSaved, manager.IsDurationImageSaved,
                manager.IsNumBurstsSaved, manager.IsNumSpikesSaved, manager.IsIBISaved, manager.IsDurationSaved, manager.IsInformationSaved };
            string[] postfix = { manager.SpikesImagePostfix, manager.NumBurstsImagePostfix, manager.NumSpikesImagePostfix, manager.IbiImagePostfix, manager.DurationImagePostfix,
                manager.NumBurstsPostfix, manager.NumSpikesPostfix, manager.IbiPostfix, manager.DurationPostfix, manager.InformationPostfix };
            for (int i = 0; i < _exportCheckBoxes.Length; i++)
            {
                _exportCheckBoxes[i].Checked = isSaved[i];
                _postfixBoxes[i].Text = postfix[i];
            }
        }

        /// <summary>
        /// Returns the first message found, or null. Only checked items need a postfix, so an empty
        /// postfix on an unchecked item passes.
        /// </summary>
        private string CheckBatchExportParams()
        {
            for (int i = 0; i < _exportCheckBoxes.Length; i++)
            {
                if (_exportCheckBoxes[i].Checked && string.IsNullOrEmpty(_postfixBoxes[i].Text))
                {
                    return "The selected batch export items must have a postfix text for the file name.";
                }
            }
            return null;
        }

        private void StoreBatchExportParams()
        {
            BatchExportManager manager = m_mainForm.BatchExportManager;
            // If no button in a group is checked, the manager's current value is kept.
            if (_singleTraceButton.Checked)
            {
                manager.ExportTraceMode = ExportTraceMode.SingleTrace;
            }
            else if (_allInEachButton.Checked)
            {
                manager.ExportTraceMode = ExportTraceMode.AllInEach;
            }
            else if (_allInOneButton.Checked)
            {
                manager.ExportTraceMode = ExportTraceMode.AllInOne;
            }

            if (_emfButton.Checked)
            {
                manager.ImageFormat = "emf";
            }
            else if (_bmpButton.Checked)
            {
                manager.ImageFormat = "bmp";
            }
            else if (_pngButton.Checked)
            {
                manager.ImageFormat = "png";
            }

            manager.IsSpikesImageSaved = _exportCheckBoxes[0].Checked;
            manager.SpikesImagePostfix = _postfixBoxes[0].Text;
            manager.IsNumBurstsImageSaved = _exportCheckBoxes[1].Checked;
            manager.NumBurstsImagePostfix = _postfixBoxes[1].Text;
            manager.IsNumSpikesImageSaved = _exportCheckBoxes[2].Checked;
            manager.NumSpikesImagePostfix = _postfixBoxes[2].Text;
            manager.IsIBIImageSaved = _exportCheckBoxes[3].Checked;
            manager.IbiImagePostfix = _postfixBoxes[3].Text;
            manager.IsDurationImageSaved = _exportCheckBoxes[4].Checked;
            manager.DurationImagePostfix = _postfixBoxes[4].Text;

            manager.IsNumBurstsSaved = _exportCheckBoxes[5].Checked;
            manager.NumBurstsPostfix = _postfixBoxes[5].Text;
            manager.IsNumSpikesSaved = _exportCheckBoxes[6].Checked;
            manager.NumSpikesPostfix = _postfixBoxes[6].Text;
            manager.IsIBISaved = _exportCheckBoxes[7].Checked;
            manager.IbiPostfix = _postfixBoxes[7].Text;
            manager.IsDurationSaved = _exportCheckBoxes[8].Checked;
            manager.DurationPostfix = _postfixBoxes[8].Text;
            manager.IsInformationSaved = _exportCheckBoxes[9].Checked;
            manager.InformationPostfix = _postfixBoxes[9].Text;
        }

        /// <summary>
        /// 変更したグラフの設定を全チャンネル・全トレースへ反映する
        /// </summary>
        private void StoreChartParams()
        {
            for (int chart = 0; chart < m_editParams.Length; chart++)
            {
                if (m_isChanged[chart] == false)
                {
                    continue;
                }
                // Each channel and trace gets its own clone. With 2 channels and 3 traces, one
                // changed chart writes 6 separate objects, so editing one later does not change
                // the others.
                for (int ch = 0; ch < m_param.GetLength(0); ch++)
                {
                    for (int trace = 0; trace < m_param.GetLength(2); trace++)
                    {
                        m_param[ch, chart, trace] = m_editParams[chart].Clone();
                    }
                }
            }
        }

        private void _chartComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int chartIndex = CHART_INDEXES[_chartComboBox.SelectedIndex];
            if (chartIndex == m_chartIndex)
            {
                return;
            }
            // The panel must be valid before its values can be stored.
            string message = _settingsPanel.CheckParam();
            if (message != null)
            {
                MessageBox.Show(this, message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Puts the selection back on the position still shown. For example, if position 2
                // is shown and the user picks combo index 3 (position 4), IndexOf gives 2. The
                // handler fires again, sees position 2 equal to m_chartIndex and returns.
                _chartComboBox.SelectedIndex = Array.IndexOf(CHART_INDEXES, m_chartIndex);
                return;
            }
            // Stores the panel into the old position's clone before m_chartIndex moves on, so
            // those edits are kept.
            _settingsPanel.StoreParam(m_editParams[m_chartIndex]);
            m_chartIndex = chartIndex;
            _settingsPanel.LoadParam(m_editParams[m_chartIndex], m_chartIndex, null);
        }

        private void _settingsPanel_SettingChanged(object sender, EventArgs e)
        {
            m_isChanged[m_chartIndex] = true;
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            // The batch export check runs only when the chart panel check returns null.
            string message = _settingsPanel.CheckParam() ?? CheckBatchExportParams();
            if (message != null)
            {
                MessageBox.Show(this, message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The panel's values are stored into the current clone first; without this,
            // StoreChartParams would copy a clone that lacks the last edits.
            _settingsPanel.StoreParam(m_editParams[m_chartIndex]);
            StoreChartParams();
            StoreBatchExportParams();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            string[] items = { "Spike events", "Number of bursts in a trace", "Number of spikes in a burst", "Inter-burst interval", "Duration of a burst",
                "Number of bursts in a trace", "Number of spikes in a burst", "Inter-burst interval", "Duration of a burst", "Information" };
            this._preferencesTab = new TabControl();
            TabPage chartPage = new TabPage();
            TabPage batchExportPage = new TabPage();
            this._chartComboBox = new ComboBox();
            this._settingsPanel = new ChartSettingsPanel();
            GroupBox exportTraceGroup = new GroupBox();
            GroupBox chartImageGroup = new GroupBox();
            GroupBox chartCSVGroup = new GroupBox();
            Label chartLabel = new Label();
            Label formatLabel = new Label();
            this._okButton = new Button();
            this._cancelButton = new Button();
            this.SuspendLayout();
            // 
            // _preferencesTab
            // 
            this._preferencesTab.Controls.Add(chartPage);
            this._preferencesTab.Controls.Add(batchExportPage);
            this._preferencesTab.Location = new Point(8, 8);
            this._preferencesTab.Name = "_preferencesTab";
            this._preferencesTab.Size = new Size(484, 525);
            // 
            // chartPage
            // 
            chartPage.Controls.Add(chartLabel);
            chartPage.Controls.Add(this._chartComboBox);
            chartPage.Controls.Add(this._settingsPanel);
            chartPage.Text = "Chart (all channels and traces)";
            chartPage.UseVisualStyleBackColor = true;
            chartLabel.AutoSize = true;
            chartLabel.Location = new Point(20, 13);
            chartLabel.Text = "Chart:";
            this._chartComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._chartComboBox.Items.AddRange(CHART_NAMES);
            this._chartComboBox.Location = new Point(70, 10);
            this._chartComboBox.Name = "_chartComboBox";
            this._chartComboBox.Size = new Size(200, 20);
            this._chartComboBox.SelectedIndexChanged += new EventHandler(this._chartComboBox_SelectedIndexChanged);
            this._settingsPanel.Location = new Point(0, 38);
            this._settingsPanel.Name = "_settingsPanel";
            this._settingsPanel.SettingChanged += new EventHandler(this._settingsPanel_SettingChanged);
            // 
            // batchExportPage
            // 
            batchExportPage.Controls.Add(exportTraceGroup);
            batchExportPage.Controls.Add(chartImageGroup);
            batchExportPage.Controls.Add(chartCSVGroup);
            batchExportPage.Text = "Batch Export";
            batchExportPage.UseVisualStyleBackColor = true;
            exportTraceGroup.Location = new Point(10, 8);
            exportTraceGroup.Size = new Size(455, 48);
            exportTraceGroup.Text = "Export Trace";
            this._singleTraceButton = AddRadioButton(exportTraceGroup, "Single", 15, 110);
            this._allInEachButton = AddRadioButton(exportTraceGroup, "All (in each)", 130, 110);
            this._allInOneButton = AddRadioButton(exportTraceGroup, "All (in one)", 260, 110);
            chartImageGroup.Location = new Point(10, 62);
            chartImageGroup.Size = new Size(455, 182);
            chartImageGroup.Text = "Chart Image";
            formatLabel.AutoSize = true;
            formatLabel.Location = new Point(12, 22);
            formatLabel.Text = "Format:";
            chartImageGroup.Controls.Add(formatLabel);
            this._emfButton = AddRadioButton(chartImageGroup, "emf", 70, 55);
            this._bmpButton = AddRadioButton(chartImageGroup, "bmp", 130, 55);
            this._pngButton = AddRadioButton(chartImageGroup, "png", 190, 55);
            chartCSVGroup.Location = new Point(10, 250);
            chartCSVGroup.Size = new Size(455, 160);
            chartCSVGroup.Text = "Chart CSV";
            for (int i = 0; i < _exportCheckBoxes.Length; i++)
            {
                GroupBox group = (i < 5) ? chartImageGroup : chartCSVGroup;
                int y = (i < 5) ? 48 + 26 * i : 22 + 26 * (i - 5);
                this._exportCheckBoxes[i] = new CheckBox();
                this._exportCheckBoxes[i].AutoSize = true;
                this._exportCheckBoxes[i].Location = new Point(15, y);
                this._exportCheckBoxes[i].Text = items[i];
                this._postfixBoxes[i] = new TextBox();
                this._postfixBoxes[i].Location = new Point(230, y - 2);
                this._postfixBoxes[i].Size = new Size(210, 19);
                group.Controls.Add(this._exportCheckBoxes[i]);
                group.Controls.Add(this._postfixBoxes[i]);
            }
            // 
            // _okButton
            // 
            this._okButton.Location = new Point(312, 542);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new Size(80, 23);
            this._okButton.Text = "&OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = DialogResult.Cancel;
            this._cancelButton.Location = new Point(404, 542);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new Size(80, 23);
            this._cancelButton.Text = "&Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // AllGraphPropertiesDialog
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new Size(500, 575);
            this.Controls.Add(this._preferencesTab);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AllGraphPropertiesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Preferences";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Every button is placed at y = 18 in its parent. Radio buttons in one container exclude
        /// each other, so the trace-mode set and the format set stay independent.
        /// </summary>
        private RadioButton AddRadioButton(Control parent, string text, int x, int width)
        {
            RadioButton radioButton = new RadioButton();
            radioButton.Location = new Point(x, 18);
            radioButton.Size = new Size(width, 20);
            radioButton.Text = text;
            parent.Controls.Add(radioButton);
            return radioButton;
        }
    }
}
