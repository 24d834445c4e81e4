/*
 * A modal dialog edits the display settings of one chart, chosen by channel, chart position and
 * trace, inside a three-dimensional parameter array that it shares with the caller. The
 * constructor clones the chosen entry and hands it, with the live chart, to a settings panel that
 * fills its input fields. OK asks the panel to validate, writes the fields back into the clone and
 * only then puts the clone into the array slot, so Cancel leaves the caller's data untouched. The
 * panel converts between text and values: colors by name or HTML form, sizes and ranges as
 * numbers, and X ranges of chart positions 0 to 2 as time strings. Auto-scale is kept as NaN
 * bounds, and each field change updates which range boxes are enabled and raises SettingChanged
 * unless a load is running.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Burst_Analysis
{
    /// <summary>
    /// グラフ設定ダイアログ（選択したチャンネル・トレースの1グラフ）
    /// </summary>
    public class GraphPropertiesDialog : Form
    {
        /// <summary>
        /// Indexed [channel, chart position, trace]; on OK one element is replaced, not modified,
        /// and the caller sees it through this same array reference.
        /// </summary>
        private ChartDisplayParam[,,] m_param;
        private ChartDisplayParam m_editParam;//編集用の複製（Cancel時は元のパラメータを変えない）
        private int m_ch;
        private int m_chartIndex;
        private int m_trace;

        private ChartSettingsPanel _settingsPanel;
        private Button _okButton;
        private Button _cancelButton;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="chart">設定対象のグラフ</param>
        /// <param name="param">グラフのパラメータ</param>
        /// <param name="ch">チャンネル</param>
        /// <param name="chartIndex">グラフ位置</param>
        /// <param name="trace">トレース番号0始まり</param>
        public GraphPropertiesDialog(Chart chart, ChartDisplayParam[,,] param, int ch, int chartIndex, int trace)
        {
            InitializeComponent();
            this.Font = new Font("Arial", 8);
            m_param = param;
            m_ch = ch;
            m_chartIndex = chartIndex;
            m_trace = trace;
            // The clone must be made before LoadParam, so that edits abandoned with Cancel never
            // reach the caller's object.
            m_editParam = param[ch, chartIndex, trace].Clone();
            // The chart is passed so that auto-scaled ranges can show the chart's current axis
            // bounds instead of blank boxes.
            _settingsPanel.LoadParam(m_editParam, chartIndex, chart);
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            // Validation must come first because StoreParam parses colors and numbers without any
            // checks of its own.
            string message = _settingsPanel.CheckParam();
            if (message != null)
            {
                MessageBox.Show(this, message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            _settingsPanel.StoreParam(m_editParam);
            // Replacing the slot, rather than copying fields into the old object, publishes the
            // whole edited clone at once.
            m_param[m_ch, m_chartIndex, m_trace] = m_editParam;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Cancel needs no handler: the button's DialogResult closes the form, and
        /// AutoScaleMode.None keeps the fixed pixel layout matched to the Arial 8 font set in the
        /// constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this._settingsPanel = new ChartSettingsPanel();
            this._okButton = new Button();
            this._cancelButton = new Button();
            this.SuspendLayout();
            // 
            // _settingsPanel
            // 
            this._settingsPanel.Location = new Point(0, 0);
            this._settingsPanel.Name = "_settingsPanel";
            // 
            // _okButton
            // 
            this._okButton.Location = new Point(285, 460);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new Size(80, 23);
            this._okButton.Text = "&OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = DialogResult.Cancel;
            this._cancelButton.Location = new Point(375, 460);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new Size(80, 23);
            this._cancelButton.Text = "&Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // GraphPropertiesDialog
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new Size(470, 495);
            this.Controls.Add(this._settingsPanel);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphPropertiesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Chart Properties";
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// グラフ設定の入力欄（GraphPropertiesDialog と AllGraphPropertiesDialog で共用）
    /// </summary>
    internal class ChartSettingsPanel : Panel
    {
        /// <summary>
        /// Parsing requires the literal "0d:" prefix; for example "0d:01:02:03:004" is 1 h 2 min 3
        /// s 4 ms.
        /// </summary>
        private const string TIME_FORMAT = "'0d:'HH':'mm':'ss':'fff";//グラフ0～2のX軸ラベルの時刻表示
        /// <summary>
        /// Shown in each color box and also used by GetColorName to turn a color back into one of
        /// these names.
        /// </summary>
        private static readonly string[] COLOR_NAMES = { "Black", "Red", "Green", "Blue", "Yellow", "Orange", "Purple", "Gray", "White" };

        private TimeDateLabelMaker m_labelMaker = new TimeDateLabelMaker();
        private bool m_isTimeAxis;//グラフ0～2のX軸は時刻
        /// <summary>
        /// True only inside LoadParam, so filling the fields raises no SettingChanged.
        /// </summary>
        private bool m_isLoading;
        /// <summary>
        /// The index here is also the Tag of the matching font button and the index into
        /// m_fontLabels.
        /// </summary>
        private Font[] m_fonts = new Font[5];//X軸タイトル, Y軸タイトル, グラフタイトル, X軸ラベル, Y軸ラベル
        private Label[] m_fontLabels = new Label[5];

        private RadioButton _lineRadioButton;
        private RadioButton _columnRadioButton;
        private ComboBox _lineColorBox;
        private ComboBox _lineWidthBox;
        private ComboBox _markerColorBox;
        private ComboBox _markerSizeBox;
        private ComboBox _columnColorBox;
        private ComboBox _columnWidthBox;
        private ComboBox _bgColorBox;
        private TextBox _xMinBox;
        private TextBox _xMaxBox;
        private CheckBox _xAutoCheckBox;
        private TextBox _yMinBox;
        private TextBox _yMaxBox;
        private CheckBox _yAutoCheckBox;
        private TextBox _xTitleBox;
        private TextBox _yTitleBox;

        /// <summary>
        /// 設定が変更されたときのイベント
        /// </summary>
        public event EventHandler SettingChanged;

        public ChartSettingsPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// パラメータを入力欄に表示する
        /// </summary>
        /// <param name="param">グラフのパラメータ</param>
        /// <param name="chartIndex">グラフ位置</param>
        /// <param name="chart">自動スケール時に現在の軸範囲を表示するグラフ（なければnull）</param>
        public void LoadParam(ChartDisplayParam param, int chartIndex, Chart chart)
        {
            m_isLoading = true;
            // Chart positions 0, 1 and 2 use a time X axis; positions 3 and up use plain numbers.
            m_isTimeAxis = chartIndex < 3;
            _lineRadioButton.Checked = (param.ChartType == SeriesChartType.Line);
            // Any type other than Line shows as Column, and StoreParam will then write Column
            // back.
            _columnRadioButton.Checked = (param.ChartType != SeriesChartType.Line);
            _lineColorBox.Text = GetColorName(param.LineColor);
            _lineWidthBox.Text = param.LineWidth.ToString();
            _markerColorBox.Text = GetColorName(param.MarkerColor);
            _markerSizeBox.Text = param.MakerWidth.ToString();
            _columnColorBox.Text = GetColorName(param.ColomnColor);
            _columnWidthBox.Text = param.ColomnWidth.ToString();
            _bgColorBox.Text = GetColorName(param.BgColor);

            //NaNは自動（ChartMakerが自動スケールにする）
            _xAutoCheckBox.Checked = double.IsNaN(param.XMin) && double.IsNaN(param.XMax);
            _yAutoCheckBox.Checked = double.IsNaN(param.YMin) && double.IsNaN(param.YMax);
            _xMinBox.Text = GetText(param.XMin, (chart == null) ? double.NaN : chart.ChartAreas[0].AxisX.Minimum, m_isTimeAxis);
            _xMaxBox.Text = GetText(param.XMax, (chart == null) ? double.NaN : chart.ChartAreas[0].AxisX.Maximum, m_isTimeAxis);
            _yMinBox.Text = GetText(param.YMin, (chart == null) ? double.NaN : chart.ChartAreas[0].AxisY.Minimum, false);
            _yMaxBox.Text = GetText(param.YMax, (chart == null) ? double.NaN : chart.ChartAreas[0].AxisY.Maximum, false);

            _xTitleBox.Text = param.XTitle;
            _yTitleBox.Text = param.YTitle;
            SetFont(0, param.XTitleFont);
            SetFont(1, param.YTitleFont);
            SetFont(2, param.TitleFont);
            SetFont(3, param.XLabelFont);
            SetFont(4, param.YLabelFont);
            // Called once to set the enabled state of the range boxes; no event fires because
            // m_isLoading is still true.
            _setting_Changed(this, EventArgs.Empty);
            m_isLoading = false;
        }

        /// <summary>
        /// 入力値のチェック
        /// </summary>
        /// <returns>エラーメッセージ（正常時はnull）</returns>
        public string CheckParam()
        {
            Color color;
            // Box.Tag holds the label without its colon, e.g. "Line Color", for the message.
            foreach (ComboBox box in new ComboBox[] { _lineColorBox, _markerColorBox, _columnColorBox, _bgColorBox })
            {
                if (TryGetColor(box.Text, out color) == false)
                {
                    return "[" + box.Tag + "] is not a color.";
                }
            }
            foreach (ComboBox box in new ComboBox[] { _lineWidthBox, _markerSizeBox, _columnWidthBox })
            {
                // Written as "not > 0" so that NaN from unparsable text fails too, since NaN > 0
                // is false.
                if ((GetValue(box.Text, false) > 0) == false)
                {
                    return "[" + box.Tag + "] should be positive value.";
                }
            }
            double xMin = GetValue(_xMinBox.Text, m_isTimeAxis);
            double xMax = GetValue(_xMaxBox.Text, m_isTimeAxis);
            double yMin = GetValue(_yMinBox.Text, false);
            double yMax = GetValue(_yMaxBox.Text, false);
            // Range boxes count only when their Auto box is unchecked; auto ranges may be blank.
            if ((_xAutoCheckBox.Checked == false && (double.IsNaN(xMin) || double.IsNaN(xMax))) ||
                (_yAutoCheckBox.Checked == false && (double.IsNaN(yMin) || double.IsNaN(yMax))))
            {
                return "Some of axis range settings are blank or invalid.";
            }
            // Equal bounds are rejected as well, e.g. Min 5 and Max 5.
            if ((_xAutoCheckBox.Checked == false && xMin >= xMax) ||
                (_yAutoCheckBox.Checked == false && yMin >= yMax))
            {
                return "[Max] of the axis range should be bigger than [Min].";
            }
            return null;
        }

        /// <summary>
        /// 入力値をパラメータに格納する（CheckParamの後で呼ぶ）
        /// </summary>
        public void StoreParam(ChartDisplayParam param)
        {
            param.ChartType = _lineRadioButton.Checked ? SeriesChartType.Line : SeriesChartType.Column;
            param.LineColor = ColorTranslator.FromHtml(_lineColorBox.Text);
            param.LineWidth = GetValue(_lineWidthBox.Text, false);
            param.MarkerColor = ColorTranslator.FromHtml(_markerColorBox.Text);
            param.MakerWidth = GetValue(_markerSizeBox.Text, false);
            param.ColomnColor = ColorTranslator.FromHtml(_columnColorBox.Text);
            param.ColomnWidth = GetValue(_columnWidthBox.Text, false);
            param.BgColor = ColorTranslator.FromHtml(_bgColorBox.Text);

            param.XAutoScale = _xAutoCheckBox.Checked;
            param.YAutoScale = _yAutoCheckBox.Checked;
            // When Auto is on, NaN is stored even though the boxes show the chart's values, so the
            // next LoadParam checks Auto again.
            param.XMin = _xAutoCheckBox.Checked ? double.NaN : GetValue(_xMinBox.Text, m_isTimeAxis);
            param.XMax = _xAutoCheckBox.Checked ? double.NaN : GetValue(_xMaxBox.Text, m_isTimeAxis);
            param.YMin = _yAutoCheckBox.Checked ? double.NaN : GetValue(_yMinBox.Text, false);
            param.YMax = _yAutoCheckBox.Checked ? double.NaN : GetValue(_yMaxBox.Text, false);

            param.XTitle = _xTitleBox.Text;
            param.YTitle = _yTitleBox.Text;
            param.XTitleFont = m_fonts[0];
            param.YTitleFont = m_fonts[1];
            param.TitleFont = m_fonts[2];
            param.XLabelFont = m_fonts[3];
            param.YLabelFont = m_fonts[4];
        }

        /// <summary>
        /// Uses the parameter value first, then the chart's value, else an empty string. Time
        /// values are OLE Automation dates: 0.5 formats as "0d:12:00:00:000". Numbers use the
        /// current culture.
        /// </summary>
        private string GetText(double value, double chartValue, bool isTime)
        {
            if (double.IsNaN(value))
            {
                value = chartValue;//自動のときは現在の軸範囲
            }
            if (double.IsNaN(value))
            {
                return string.Empty;
            }
            return isTime ? DateTime.FromOADate(value).ToString(TIME_FORMAT, DateTimeFormatInfo.InvariantInfo) : value.ToString();
        }

        /// <summary>
        /// Returns NaN for text that fails to parse. For time text only the time of day is kept,
        /// and its milliseconds go through m_labelMaker; since HH runs 00 to 23, the range is less
        /// than one day.
        /// </summary>
        private double GetValue(string text, bool isTime)
        {
            if (isTime)
            {
                DateTime time;
                if (DateTime.TryParseExact(text, TIME_FORMAT, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out time) == false)
                {
                    return double.NaN;
                }
                return m_labelMaker.ChangeMsToOADate(time.TimeOfDay.TotalMilliseconds);
            }
            double value;
            return double.TryParse(text, out value) ? value : double.NaN;
        }

        /// <summary>
        /// Matches by ARGB value, so Color.FromArgb(255, 0, 0) gives "Red"; colors not in the list
        /// fall back to their HTML form.
        /// </summary>
        private static string GetColorName(Color color)
        {
            foreach (string name in COLOR_NAMES)
            {
                if (Color.FromName(name).ToArgb() == color.ToArgb())
                {
                    return name;
                }
            }
            return ColorTranslator.ToHtml(color);
        }

        /// <summary>
        /// Text that fails to parse leaves Color.Empty, whose alpha is 0, so it is rejected; any
        /// color that parses with alpha 0 is rejected the same way.
        /// </summary>
        private static bool TryGetColor(string text, out Color color)
        {
            try
            {
                color = ColorTranslator.FromHtml(text);
            }
            catch (Exception)
            {
                color = Color.Empty;
            }
            return color.A != 0;
        }

        /// <summary>
        /// The label shows name and point size, e.g. "Arial (8)"; changing a font counts as a
        /// setting change.
        /// </summary>
        private void SetFont(int index, Font font)
        {
            m_fonts[index] = font;
            m_fontLabels[index].Text = font.Name + " (" + font.Size.ToString() + ")";
            _setting_Changed(this, EventArgs.Empty);
        }

        private void _fontButton_Click(object sender, EventArgs e)
        {
            // The Tag is the m_fonts index assigned in AddFontButton.
            int index = (int)((Button)sender).Tag;
            using (FontDialog fontDialog = new FontDialog())
            {
                // The current font is preselected; closing the font dialog without OK leaves it
                // unchanged.
                fontDialog.Font = m_fonts[index];
                if (fontDialog.ShowDialog() == DialogResult.OK)
                {
                    SetFont(index, fontDialog.Font);
                }
            }
        }

        /// <summary>
        /// Shared by every radio button, combo box, text box and Auto box, and also called directly
        /// by LoadParam and SetFont.
        /// </summary>
        private void _setting_Changed(object sender, EventArgs e)
        {
            _xMinBox.Enabled = !_xAutoCheckBox.Checked;
            _xMaxBox.Enabled = !_xAutoCheckBox.Checked;
            _yMinBox.Enabled = !_yAutoCheckBox.Checked;
            _yMaxBox.Enabled = !_yAutoCheckBox.Checked;
            if (m_isLoading == false && SettingChanged != null)
            {
                SettingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The combo boxes accept free text as well as list items, which is why CheckParam
        /// validates their text.
        /// </summary>
        private void InitializeComponent()
        {
            string[] widths = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" };
            string[] columnWidths = { "5", "10", "15", "20", "25", "30", "40", "50" };
            this.SuspendLayout();

            GroupBox chartTypeGroup = AddGroup("Chart Type", 10, 5, 45);
            _lineRadioButton = AddRadioButton(chartTypeGroup, "Line", 15, 18);
            _columnRadioButton = AddRadioButton(chartTypeGroup, "Column", 100, 18);

            GroupBox styleGroup = AddGroup("Chart Style", 10, 55, 130);
            _lineColorBox = AddComboBox(styleGroup, "Line Color:", 12, 20, COLOR_NAMES);
            _lineWidthBox = AddComboBox(styleGroup, "Line Width:", 235, 20, widths);
            _markerColorBox = AddComboBox(styleGroup, "Marker Color:", 12, 47, COLOR_NAMES);
            _markerSizeBox = AddComboBox(styleGroup, "Marker Size:", 235, 47, widths);
            _columnColorBox = AddComboBox(styleGroup, "Column Color:", 12, 74, COLOR_NAMES);
            _columnWidthBox = AddComboBox(styleGroup, "Column Width:", 235, 74, columnWidths);
            _bgColorBox = AddComboBox(styleGroup, "Background Color:", 12, 101, COLOR_NAMES);

            GroupBox axisRangeGroup = AddGroup("Axis Range", 10, 190, 75);
            AddRange(axisRangeGroup, "X Axis Range", 20, out _xMinBox, out _xMaxBox, out _xAutoCheckBox);
            AddRange(axisRangeGroup, "Y Axis Range", 46, out _yMinBox, out _yMaxBox, out _yAutoCheckBox);

            GroupBox axisTitleGroup = AddGroup("Axis Title", 10, 270, 100);
            _xTitleBox = AddTextBox(axisTitleGroup, "X Axis Title:", 12, 20, 85, 150);
            AddFontButton(axisTitleGroup, 0, 255, 18);
            _yTitleBox = AddTextBox(axisTitleGroup, "Y Axis Title:", 12, 46, 85, 150);
            AddFontButton(axisTitleGroup, 1, 255, 44);
            AddLabel(axisTitleGroup, "Chart Title:", 12, 75);
            AddFontButton(axisTitleGroup, 2, 255, 70);

            GroupBox axisLabelGroup = AddGroup("Axis Label Font", 10, 375, 75);
            AddLabel(axisLabelGroup, "X Axis Label:", 12, 23);
            AddFontButton(axisLabelGroup, 3, 255, 18);
            AddLabel(axisLabelGroup, "Y Axis Label:", 12, 49);
            AddFontButton(axisLabelGroup, 4, 255, 44);

            this.Size = new Size(470, 455);
            this.ResumeLayout(false);
        }

        private GroupBox AddGroup(string text, int x, int y, int height)
        {
            GroupBox group = new GroupBox();
            group.Location = new Point(x, y);
            group.Size = new Size(450, height);
            group.Text = text;
            this.Controls.Add(group);
            return group;
        }

        private Label AddLabel(Control parent, string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.Text = text;
            parent.Controls.Add(label);
            return label;
        }

        private RadioButton AddRadioButton(Control parent, string text, int x, int y)
        {
            RadioButton radioButton = new RadioButton();
            radioButton.Location = new Point(x, y);
            radioButton.Size = new Size(80, 20);
            radioButton.Text = text;
            radioButton.CheckedChanged += new EventHandler(this._setting_Changed);
            parent.Controls.Add(radioButton);
            return radioButton;
        }

        private ComboBox AddComboBox(Control parent, string text, int x, int y, string[] items)
        {
            AddLabel(parent, text, x, y + 3);
            ComboBox comboBox = new ComboBox();
            comboBox.Items.AddRange(items);
            comboBox.Location = new Point(x + 100, y);
            comboBox.Size = new Size(95, 20);
            // The label without its trailing colon becomes the name that CheckParam uses in
            // warnings.
            comboBox.Tag = text.TrimEnd(':');
            comboBox.TextChanged += new EventHandler(this._setting_Changed);
            parent.Controls.Add(comboBox);
            return comboBox;
        }

        private TextBox AddTextBox(Control parent, string text, int x, int y, int boxX, int width)
        {
            AddLabel(parent, text, x, y + 3);
            TextBox textBox = new TextBox();
            textBox.Location = new Point(boxX, y);
            textBox.Size = new Size(width, 19);
            textBox.TextChanged += new EventHandler(this._setting_Changed);
            parent.Controls.Add(textBox);
            return textBox;
        }

        /// <summary>
        /// Produces one row with a Min box, a Max box and an Auto check box; all three are wired to
        /// _setting_Changed.
        /// </summary>
        private void AddRange(Control parent, string text, int y, out TextBox minBox, out TextBox maxBox, out CheckBox autoCheckBox)
        {
            AddLabel(parent, text, 12, y + 3);
            minBox = AddTextBox(parent, "Min:", 95, y, 125, 110);
            maxBox = AddTextBox(parent, "Max:", 245, y, 278, 110);
            minBox.TextAlign = HorizontalAlignment.Right;
            maxBox.TextAlign = HorizontalAlignment.Right;
            autoCheckBox = new CheckBox();
            autoCheckBox.AutoSize = true;
            autoCheckBox.Location = new Point(395, y + 2);
            autoCheckBox.Text = "Auto";
            autoCheckBox.CheckedChanged += new EventHandler(this._setting_Changed);
            parent.Controls.Add(autoCheckBox);
        }

        private void AddFontButton(Control parent, int index, int x, int y)
        {
            Button button = new Button();
            button.Location = new Point(x, y);
            button.Size = new Size(60, 23);
            button.Tag = index;
            button.Text = "Font...";
            button.UseVisualStyleBackColor = true;
            button.Click += new EventHandler(this._fontButton_Click);
            parent.Controls.Add(button);
            // The label sits to the right of the button and, stored at the same index as m_fonts,
            // shows the font that SetFont chose.
            m_fontLabels[index] = AddLabel(parent, string.Empty, x + 65, y + 5);
        }
    }
}
