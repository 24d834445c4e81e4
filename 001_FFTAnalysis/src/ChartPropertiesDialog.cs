/*
 * Implements a modal Preferences dialog with three tabs: the power spectral density chart, the
 * spectrogram, and batch export. The constructor copies the shared settings held by
 * DataManager.Instance into the controls and into private font fields. It also records the
 * spectrogram's time and frequency bounds, which the Leave handlers use to clamp typed axis
 * values. Clicking OK validates the ranges and export postfixes, then writes everything back into
 * the same DataManager objects. The caller reads IsSpectrogramCoreChanged to learn whether the
 * spectrogram needs regenerating, and reads SelectedTabIndex to reopen the dialog on the same tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Globalization;

namespace FFTAnalysis
{
    public class ChartPropertiesDialog : Form
    {
        /// <summary>
        /// Set to true by StoreSpectrogramParams when a setting that affects spectrogram rendering
        /// differs from the stored value. Nothing in this class resets it to false.
        /// </summary>
        bool m_isSpectrogramCoreChanged;
        /// <summary>
        /// Working copies of the PSD chart fonts. The font buttons edit these, and they reach
        /// ChartDisplayParams only when OK stores them.
        /// </summary>
        Font m_xTitleFont, m_yTitleFont, m_xLabelFont, m_yLabelFont;
        /// <summary>
        /// Working copies of the spectrogram fonts, with the same life cycle as the PSD fonts.
        /// </summary>
        Font m_xTitleFont2, m_yTitleFont2, m_xLabelFont2, m_yLabelFont2;
        /// <summary>
        /// NaN means no spectrogram data was loaded. In that case _timeAxisBox_Leave skips clamping
        /// entirely.
        /// </summary>
        double m_timeLowerLimit = double.NaN;
        double m_timeUpperLimit = double.NaN;
        /// <summary>
        /// Frequency bounds stay NaN without spectrogram data, which turns off clamping in
        /// _frequencyAxisBox_Leave.
        /// </summary>
        double m_frequencyLowerLimit = double.NaN;
        double m_frequencyUpperLimit = double.NaN;

        //--------------------------------------------------------------//
        // Public Methods
        //--------------------------------------------------------------//
        #region Public Methods
        public ChartPropertiesDialog(MainForm mainForm, int chartPropertiesDialogSelectedTab)
        {
            // Builds every control first, because LoadParams writes straight into them.
            InitializeComponent();            
            // AutoScaleMode is None, so this font change does not rescale the fixed designer
            // layout.
            this.Font = new Font("Arial", 8.0f);
            
            // Loading the settings toggles the Auto check boxes, and their CheckedChanged handlers
            // enable or disable the matching min/max boxes. The boxes therefore end up matching
            // the stored auto-scale flags.
            LoadParams();
            // The axis limits are computed after the controls are filled, so loading the settings
            // cannot trigger any clamping.
            GetSpectrogramAxisLimit(mainForm);

            // 表示するタブを選択する
            _preferencesTab.SelectedIndex = chartPropertiesDialogSelectedTab;
        }
        #endregion

        //--------------------------------------------------------------//
        // Private Methods : Load Parameter
        //--------------------------------------------------------------//
        #region Private Methods : Load Parameter
        void LoadParams()
        {
            // The three loaders each fill one tab. _setDefaultButton_Click reuses this method with
            // fresh default objects swapped in.
            LoadPSDChartParams(DataManager.Instance.ChartDisplayParams);
            LoadSpectrogramParams(DataManager.Instance.SpectrogramDisplayParams);
            LoadBatchExportParams();
        }

        /// <summary>
        /// Copies chart type, colours, widths, axis ranges, auto flags and fonts into the first
        /// tab. The fonts are kept in fields because a label alone cannot hold a Font.
        /// </summary>
        void LoadPSDChartParams(ChartDisplayParams chartDisplayParams)
        {
            // Any chart type other than Line selects the Column radio button.
            SetSeriesChartType(chartDisplayParams.ChartType);

            // Line & Colomn Color
            _lineColorBox.Text = GetColorName(chartDisplayParams.LineColor);
            // The line and column width combos are drop-down lists, so the text written here has
            // to match one of the listed items, such as "1".."10" or "0.1".."1", to show a
            // selection.
            _lineWidthBox.Text = chartDisplayParams.LineWidth.ToString();

            _columnColorBox.Text = GetColorName(chartDisplayParams.ColomnColor);
            // The invariant culture keeps "0.5" with a dot, matching both the combo items and the
            // invariant parse in StorePSDChartParams.
            _colomnWidthBox.Text = chartDisplayParams.ColomnWidth.ToString(CultureInfo.InvariantCulture);

            // GetColorName turns the stored Color into a name string, so that the colour drop-down
            // can show a matching entry.
            _bgColorBox.Text = GetColorName(chartDisplayParams.BackgroundColor);

            // x Axis range
            _xAxisMinBox.Text = Utilities.ConvertDoubleToString(chartDisplayParams.XMin);
            _xAxisMaxBox.Text = Utilities.ConvertDoubleToString(chartDisplayParams.XMax);
            _yAxisMinBox.Text = Utilities.ConvertDoubleToString(chartDisplayParams.YMin);
            _yAxisMaxBox.Text = Utilities.ConvertDoubleToString(chartDisplayParams.YMax);
            _xAxisAutoCheckBox.Checked = chartDisplayParams.XAutoScale;
            _yAxisAutoCheckBox.Checked = chartDisplayParams.YAutoScale;          

            // Font
            m_xLabelFont = chartDisplayParams.XLabelFont;
            m_yLabelFont = chartDisplayParams.YLabelFont;
            // Each font label shows the font as "Name (Size)", for example "Arial (9)".
            // SetFontAndLabel uses the same format after a font change.
            _xLabelFontLabel.Text = m_xLabelFont.Name + " (" + m_xLabelFont.Size.ToString() + ")";
            _yLabelFontLabel.Text = m_yLabelFont.Name + " (" + m_yLabelFont.Size.ToString() + ")";

            m_xTitleFont = chartDisplayParams.XTitleFont;
            m_yTitleFont = chartDisplayParams.YTitleFont;            
            _xTitleFontLabel.Text = m_xTitleFont.Name + " (" + m_xTitleFont.Size.ToString() + ")";
            _yTitleFontLabel.Text = m_yTitleFont.Name + " (" + m_yTitleFont.Size.ToString() + ")";

        }

        void LoadSpectrogramParams(SpectrogramDisplayParams spectrogramDisplayParams)
        {
            // True selects the Color radio button and false selects Grayscale.
            SetColorPresentation(spectrogramDisplayParams.IsColorScale);

            // These PSD thresholds set the quantization range. CheckAxisMinAndMaxVals requires min
            // < max whether or not Auto quantization is on.
            _minPSDBox.Text = Utilities.ConvertDoubleToString(spectrogramDisplayParams.MinPowerThreshold);
            _maxPSDBox.Text = Utilities.ConvertDoubleToString(spectrogramDisplayParams.MaxPowerThreshold);
            _autoQuantizationButton.Checked = spectrogramDisplayParams.IsAutoQuantization;
            _showPSDThresholdsBox.Checked = spectrogramDisplayParams.ShowPSDThresholds;

            // Axis Range
            _xAxisMinBox2.Text = DateTimeConverter.msecToOADateString(spectrogramDisplayParams.XMin);
            _xAxisMaxBox2.Text = DateTimeConverter.msecToOADateString(spectrogramDisplayParams.XMax);
            _yAxisMinBox2.Text = Utilities.ConvertDoubleToString(spectrogramDisplayParams.YMin);
            _yAxisMaxBox2.Text = Utilities.ConvertDoubleToString(spectrogramDisplayParams.YMax);
            _xAxisAutoCheckBox2.Checked = spectrogramDisplayParams.XAutoScale;
            _yAxisAutoCheckBox2.Checked = spectrogramDisplayParams.YAutoScale;

            // Label Font
            m_xLabelFont2 = spectrogramDisplayParams.XLabelFont;
            m_yLabelFont2 = spectrogramDisplayParams.YLabelFont;
            _xLabelFontLabel2.Text = m_xLabelFont2.Name + " (" + m_xLabelFont2.Size.ToString() + ")";
            _yLabelFontLabel2.Text = m_yLabelFont2.Name + " (" + m_yLabelFont2.Size.ToString() + ")";

            // Title Font
            m_xTitleFont2 = spectrogramDisplayParams.XTitleFont;
            m_yTitleFont2 = spectrogramDisplayParams.YTitleFont;
            _xTitleFontLabel2.Text = m_xTitleFont2.Name + " (" + m_xTitleFont2.Size.ToString() + ")";
            _yTitleFontLabel2.Text = m_yTitleFont2.Name + " (" + m_yTitleFont2.Size.ToString() + ")";
        }

        /// <summary>
        /// Fills the Batch Export tab. If the shared BatchExportManager is null, one is created
        /// first, so StoreBatchExportParams can later rely on it existing.
        /// </summary>
        void LoadBatchExportParams()
        {
            if (DataManager.Instance.BatchExportManager == null)
            {
                DataManager.Instance.BatchExportManager = new BatchExportManager();
            }
            BatchExportManager param = DataManager.Instance.BatchExportManager;

            // -- Export Trace
            ExportTraceMode exportTraceMode = param.ExportTraceMode;
            // For a mode matching none of the three cases, no radio button is checked.
            // StoreBatchExportParams then leaves the stored mode unchanged.
            switch (exportTraceMode)
            {
                case ExportTraceMode.Single:
                    _singleBtn.Checked = true;
                    break;
                case ExportTraceMode.AllInEach:
                    _allInEachBtn.Checked = true;
                    break;
                case ExportTraceMode.AllInOne:
                    _allInOneBtn.Checked = true;
                    break;
            }

            // -- Chart Image
            string imageFormat = param.ImageFormat;
            // The format match is exact and case-sensitive: "PNG" checks no button, and the stored
            // format is left as it is on OK.
            switch (imageFormat)
            {
                case "emf":
                    _emfBtn.Checked = true;
                    break;
                case "bmp":
                    _bmpBtn.Checked = true;
                    break;
                case "png":
                    _pngBtn.Checked = true;
                    break;
            }
            _spectrogramCheckBox.Checked = param.IsSpectrogramSaved;
            _spectrogramTextBox.Text = param.SpectrogramPostfix;

            // -- Chart CSV
            _psdCheckBox.Checked = param.IsPSDSaved;
            _psdTextBox.Text = param.PSDPostfix;

        }

        /// <summary>
        /// Maps the stored chart type onto the two radio buttons. Because they are grouped,
        /// checking one clears the other.
        /// </summary>
        void SetSeriesChartType(SeriesChartType seriesChartType)
        {
            if (seriesChartType == SeriesChartType.Line)
            {
                _lineCheckBox.Checked = true;
            }
            else
            {
                _columnCheckBox.Checked = true;
            }
        }

        /// <summary>
        /// Names an unnamed colour so it can be shown in the drop-down. An ARGB colour's Name is
        /// eight hex digits; for example "ff0000ff" becomes "0000ff" after dropping the alpha
        /// digits, and is rebuilt from "0x0000ff". Named colours such as "Red" contain non-hex
        /// letters and pass through unchanged. Any exception during the rebuild yields "White".
        /// </summary>
        string GetColorName(Color color)
        {
            try
            {
                if (CheckHexString(color.Name))
                {
                    // Substring(2, 6) drops the first two digits, which are the alpha byte, and
                    // keeps the six RGB digits.
                    string hexstr = color.Name.Substring(2, 6);
                    color = System.Drawing.ColorTranslator.FromHtml("0x" + hexstr);
                }
            }
            catch (Exception)
            {
                color = Color.White;
            }
            
            return color.Name;
        }

        /// <summary>
        /// Returns true only for a non-empty string whose every character is 0-9, a-f or A-F. For
        /// example, "Black" fails at 'l'.
        /// </summary>
        bool CheckHexString(string str)
        {
            if (String.IsNullOrEmpty(str))
            {
                return false;
            }
            else
            {
                foreach (Char c in str)
                {
                    if (System.Uri.IsHexDigit(c)==false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        void SetColorPresentation(bool isColorScale)
        {
            if (isColorScale == true)
            {
                _colorRadioButton.Checked = true;
            }
            else
            {
                _grayscaleRadioButton.Checked = true;
            }
        }

        /// <summary>
        /// Computes the clamping bounds for the spectrogram axes, but only when spectrogram data
        /// exists. The time bounds pad half a time step on each side. For example, TimeDomain [1000
        /// .. 5000] with a resolution of 200 gives 900 .. 5100. The frequency bounds run from the
        /// first bin to the last bin plus one full step. For example, bins 0 .. 500 with step 10
        /// give 0 .. 510.
        /// </summary>
        void GetSpectrogramAxisLimit(MainForm mainForm)
        {
            if (DataManager.Instance.SpectrogramData != null)
            {
                SpectrogramData spectrogramData = DataManager.Instance.SpectrogramData;
                ChartMaker chartMaker = new ChartMaker();
                double timeResolution = chartMaker.GetTimeResolution(false);
                // Index 0 and Length - 1 assume the time domain has at least one entry.
                m_timeLowerLimit = spectrogramData.TimeDomain[0] - timeResolution*0.5;
                m_timeUpperLimit = spectrogramData.TimeDomain[spectrogramData.TimeDomain.Length - 1] + timeResolution*0.5;

                double frequencyResolution = ChartMaker.GetFrequencyResolution();
                m_frequencyLowerLimit = spectrogramData.FrequencyDomain[0];
                m_frequencyUpperLimit = spectrogramData.FrequencyDomain[spectrogramData.FrequencyDomain.Length - 1] + frequencyResolution;
            }
        }
        #endregion

        //--------------------------------------------------------------//
        // Private Methods : EventHandler
        //--------------------------------------------------------------//        
        #region Private Methods : EventHandler
        private void _doubleValBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // From '0' to '9'
            if ((e.KeyChar < '0') || ('9' < e.KeyChar))
            {
                // Back Space or '-' or '.'
                if ((e.KeyChar != 8) && (e.KeyChar != '-') && (e.KeyChar != '.'))
                {
                    // Setting Handled drops the key. Only digits, backspace (code 8), '-' and '.'
                    // reach the box; for example, 'e' or ',' is rejected. This filter does not
                    // stop pasted text.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// On Enter, warns if the text is not a number. It only runs once a file has been opened,
        /// and it does not change the text; the real validation happens on OK.
        /// </summary>
        private void _doubleValBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // If header information is null, it is evaluated that opening a file is not performed.
            if ((e.KeyCode == Keys.Return) && (DataManager.Instance.HeaderInfo != null))
            {
                TextBox textBox = (TextBox)sender;
                double result;
                if (double.TryParse(textBox.Text, out result) == false)
                {
                    // Invalid parameter
                    Utilities.ShowWariningMessage("Invalid parameter.");
                }
            }
        }

        /// <summary>
        /// Shared by the PSD chart's x min/max boxes and the spectrogram's y min/max boxes. It
        /// clamps a parsed value into the spectrogram frequency bounds; for example, 600 becomes
        /// 510 with an upper bound of 510. Text that does not parse is left untouched, and nothing
        /// happens without spectrogram data.
        /// </summary>
        void _frequencyAxisBox_Leave(object sender, EventArgs e)
        {
            if ((double.IsNaN(m_frequencyLowerLimit) == false) && (double.IsNaN(m_frequencyUpperLimit) == false))
            {
                TextBox textBox = (TextBox)sender;
                double result;
                if (double.TryParse(textBox.Text, out result) == true)
                {
                    if (result < m_frequencyLowerLimit)
                    {
                        textBox.Text = m_frequencyLowerLimit.ToString();
                    }
                    else if (result > m_frequencyUpperLimit)
                    {
                        textBox.Text = m_frequencyUpperLimit.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Time boxes accept digits, 'd', ':' and backspace (code 8), which is the character set of
        /// the "0d:HH:mm:ss:fff" display form.
        /// </summary>
        void _timeAxisBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // ':' (colon) or 'd' or '0' to '9'
            if ((e.KeyChar < '0') || ('9' < e.KeyChar))
            {
                if ((e.KeyChar != 'd') && (e.KeyChar != ':') && (e.KeyChar != 8))
                {
                    e.Handled = true;
                }
            }            
        }

        /// <summary>
        /// On Enter, a string that exactly matches the literal "0d:" prefix followed by
        /// HH:mm:ss:fff moves focus to the range label, which fires the box's Leave clamping. Any
        /// other string only produces a warning.
        /// </summary>
        void _timeAxisBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // If header information is null, it is evaluated that opening a file is not performed.
            if ((e.KeyCode == Keys.Return) && (DataManager.Instance.HeaderInfo != null))
            {
                TextBox textBox = (TextBox)sender;
                System.DateTime result;
                
                // The invariant format info keeps ':' literal regardless of the user's culture.
                if (DateTime.TryParseExact(textBox.Text, "'0d:'HH':'mm':'ss':'fff", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None,out result)==true)
                {
                    _xAxisRangeLabel2.Focus();
                    return;
                }
                else
                {
                    Utilities.ShowWariningMessage("Invalid parameter.");
                }
            }
        }

        /// <summary>
        /// Converts the time text back to milliseconds and clamps it to the padded time bounds,
        /// rewriting the text in display form. Unparseable text gives NaN and a warning, and the
        /// text is left as typed.
        /// </summary>
        void _timeAxisBox_Leave(object sender, EventArgs e)
        {
            if ((double.IsNaN(m_timeLowerLimit) == false) && (double.IsNaN(m_timeUpperLimit) == false))
            {
                TextBox textBox = (TextBox)sender;
                double result = DateTimeConverter.oaDateStringToMsec(textBox.Text);
                if (double.IsNaN(result) == false)
                {
                    if (result < m_timeLowerLimit)
                    {
                        textBox.Text = DateTimeConverter.msecToOADateString(m_timeLowerLimit);

                        return;
                    }
                    else if (result > m_timeUpperLimit)
                    {
                        textBox.Text = DateTimeConverter.msecToOADateString(m_timeUpperLimit);
                        return;
                    }
                }
                else
                {
                    Utilities.ShowWariningMessage("Invalid parameter.");
                    return;
                }
            }
        }

        /// <summary>
        /// While Auto is checked, the manual min/max boxes are disabled. The three handlers below
        /// do the same for their own axis.
        /// </summary>
        void _xAxisAutoCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = _xAxisAutoCheckBox.Checked;
            _xAxisMinBox.Enabled = !(isChecked);
            _xAxisMaxBox.Enabled = !(isChecked);
        }

        void _xAxisAutoCheckBox2_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = _xAxisAutoCheckBox2.Checked;
            _xAxisMinBox2.Enabled = !(isChecked);
            _xAxisMaxBox2.Enabled = !(isChecked);
        }

        private void _yAxisAutoCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = _yAxisAutoCheckBox.Checked;
            _yAxisMinBox.Enabled = !(isChecked);
            _yAxisMaxBox.Enabled = !(isChecked);
        }

        private void _yAxisAutoCheckBox2_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = _yAxisAutoCheckBox2.Checked;
            _yAxisMinBox2.Enabled = !(isChecked);
            _yAxisMaxBox2.Enabled = !(isChecked);
        }

        /// <summary>
        /// Loads the defaults into the controls without committing them. Fresh default objects are
        /// placed in DataManager just long enough for LoadParams to read them, then the originals
        /// are restored. Defaults become real only if OK is pressed afterwards; Cancel keeps the
        /// old settings.
        /// </summary>
        void _setDefaultButton_Click(object sender, EventArgs e)
        {
            ChartDisplayParams chartDisplayParams = DataManager.Instance.ChartDisplayParams;
            SpectrogramDisplayParams spectrogramDisplayParams = DataManager.Instance.SpectrogramDisplayParams;
            BatchExportManager batchExportManager = DataManager.Instance.BatchExportManager;

            DataManager.Instance.ChartDisplayParams = new ChartDisplayParams();
            DataManager.Instance.SpectrogramDisplayParams = new SpectrogramDisplayParams();
            // LoadBatchExportParams reads BatchExportManager through DataManager, so it too has to
            // be swapped before the reload.
            DataManager.Instance.BatchExportManager = new BatchExportManager();

            LoadParams();

            DataManager.Instance.ChartDisplayParams = chartDisplayParams;
            DataManager.Instance.SpectrogramDisplayParams = spectrogramDisplayParams;
            DataManager.Instance.BatchExportManager = batchExportManager;
        }

        /// <summary>
        /// Handles all eight "Font..." buttons. It looks up the font and label for the sender,
        /// opens a FontDialog seeded with that font at a whole-number size, and on OK stores the
        /// chosen font. Fonts are only stored in the dialog's fields until OK is pressed on the
        /// dialog itself.
        /// </summary>
        void _TitleFontButton_Click(object sender, EventArgs e)
        {            
            Button button = (Button)sender;

            Font font = new Font("Arial", 9);
            // The Arial font is only a fallback for a button name that GetFontAndLabel does not
            // recognise. It is disposed when a real font replaced it.
            Font placeholderFont = font;
            Label label = new Label();
            GetFontAndLabel(button, ref font, ref label);
            if (font != placeholderFont)
            {
                placeholderFont.Dispose();
            }

            FontDialog fontDialog = new FontDialog();
            // Rounding the size, for example 8.5 to 8 (or 9.5 to 10, since Math.Round rounds half
            // to even), gives the FontDialog a whole point size to preselect.
            fontDialog.Font = new Font(font.Name,(float)Math.Round(font.Size), font.Style);

            if (fontDialog.ShowDialog() == DialogResult.OK)
            {
                SetFontAndLabel(button, fontDialog.Font, label);
            }
            fontDialog.Dispose();
        }

        /// <summary>
        /// Maps a button, by its designer Name, to its font field and display label. Renaming a
        /// button in the designer silently breaks this match, and the ref arguments keep their
        /// incoming values.
        /// </summary>
        void GetFontAndLabel(Button button,ref Font font, ref Label label)
        {
            switch (button.Name)
            {
                case "_xAxisLabelFontButton":
                    font = m_xLabelFont;
                    label = _xLabelFontLabel;
                    break;
                case "_yAxisLabelFontButton":
                    font = m_yLabelFont;
                    label = _yLabelFontLabel;
                    break;
                case "_xAxisTitleFontButton":
                    font = m_xTitleFont;
                    label = _xTitleFontLabel;
                    break;
                case "_yAxisTitleFontButton":
                    font = m_yTitleFont;
                    label = _yTitleFontLabel;
                    break;

                case "_xAxisLabelFontButton2":
                    font = m_xLabelFont2;
                    label = _xLabelFontLabel2;
                    break;
                case "_yAxisLabelFontButton2":
                    font = m_yLabelFont2;
                    label = _yLabelFontLabel2;
                    break;
                case "_xAxisTitleFontButton2":
                    font = m_xTitleFont2;
                    label = _xTitleFontLabel2;
                    break;
                case "_yAxisTitleFontButton2":
                    font = m_yTitleFont2;
                    label = _yTitleFontLabel2;
                    break;
            }
            
        }

        /// <summary>
        /// Updates the label text first, then stores the font in the field selected by the button
        /// name. That field is what StoreParams later copies out.
        /// </summary>
        void SetFontAndLabel(Button button, Font font, Label label)
        {
            label.Text = font.Name + " (" + font.Size.ToString() + ")";
            
            switch (button.Name)
            {
                case "_xAxisLabelFontButton":
                    m_xLabelFont = font;
                    break;
                case "_yAxisLabelFontButton":
                    m_yLabelFont = font;
                    break;
                case "_xAxisTitleFontButton":
                    m_xTitleFont = font;
                    break;
                case "_yAxisTitleFontButton":
                    m_yTitleFont = font;
                    break;

                case "_xAxisLabelFontButton2":
                    m_xLabelFont2 = font;
                    break;
                case "_yAxisLabelFontButton2":
                    m_yLabelFont2 = font;
                    break;
                case "_xAxisTitleFontButton2":
                    m_xTitleFont2 = font;
                    break;
                case "_yAxisTitleFontButton2":
                    m_yTitleFont2 = font;
                    break;
           }

        }


        /// <summary>
        /// Stores only when both checks pass. Any exception raised while storing, such as a failed
        /// int.Parse of the line width or an unknown colour name, is caught and reported, and the
        /// dialog stays open.
        /// </summary>
        void _okButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (CheckAxisMinAndMaxVals() && CheckBatchExportParams())
                {
                    StoreParams();
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            catch
            {
                Utilities.ShowErrorMessage("Invalid parameter(s).");
                return;
            }
        }

        /// <summary>
        /// Reads every range box and reports the first failing rule: a min not below its max, then
        /// a blank or invalid value, then a bad PSD range. A comparison with NaN is false, so
        /// blanks pass the first test and are caught by the second. For example, x min 10 and x max
        /// 5 with Auto off fails at once.
        /// </summary>
        bool CheckAxisMinAndMaxVals()
        {
            double xMin = Utilities.ConvertStringToDouble(_xAxisMinBox.Text);
            double xMax = Utilities.ConvertStringToDouble(_xAxisMaxBox.Text);
            double yMin = Utilities.ConvertStringToDouble(_yAxisMinBox.Text);
            double yMax = Utilities.ConvertStringToDouble(_yAxisMaxBox.Text);
            double xMin2 = DateTimeConverter.oaDateStringToMsec(_xAxisMinBox2.Text);
            double xMax2 = DateTimeConverter.oaDateStringToMsec(_xAxisMaxBox2.Text);
            double yMin2 = Utilities.ConvertStringToDouble(_yAxisMinBox2.Text);
            double yMax2 = Utilities.ConvertStringToDouble(_yAxisMaxBox2.Text);
            double psdMin = Utilities.ConvertStringToDouble(_minPSDBox.Text);
            double psdMax = Utilities.ConvertStringToDouble(_maxPSDBox.Text);

            // Axis ranges are checked only when their Auto box is unchecked. The PSD range is
            // always checked.
            if (((_xAxisAutoCheckBox.Checked == false) && (xMin >= xMax)) ||
                ((_yAxisAutoCheckBox.Checked == false) && (yMin >= yMax)) ||
                ((_xAxisAutoCheckBox2.Checked == false) && (xMin2 >= xMax2)) ||
                ((_yAxisAutoCheckBox2.Checked == false) && (yMin2 >= yMax2)) ||
                (psdMin >= psdMax))
            {
                Utilities.ShowErrorMessage("There are invalid axis range values.");
                return false;
            }

            if (((_xAxisAutoCheckBox.Checked == false) && ((double.IsNaN(xMin) == true) || (double.IsNaN(xMax) == true))) ||
                ((_yAxisAutoCheckBox.Checked == false) && ((double.IsNaN(yMin) == true) || (double.IsNaN(yMax) == true))) ||
                ((_xAxisAutoCheckBox2.Checked == false) && ((double.IsNaN(xMin2) == true) || (double.IsNaN(xMax2) == true))) ||
                ((_yAxisAutoCheckBox2.Checked == false) && ((double.IsNaN(yMin2) == true) || (double.IsNaN(yMax2) == true))))
            {
                Utilities.ShowErrorMessage("Some of axis range settings are blank.");
                return false;
            }

            // The PSD thresholds need valid numbers even when Auto quantization is on, because
            // StoreSpectrogramParams always saves them.
            if ((double.IsNaN(psdMin) == true) || (double.IsNaN(psdMax) == true))
            {
                Utilities.ShowErrorMessage("PSD range setting for quantization is improper.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// A checked export item needs a non-empty postfix. An unchecked item may keep an empty
        /// one.
        /// </summary>
        bool CheckBatchExportParams()
        {
            if ((_spectrogramCheckBox.Checked && string.IsNullOrEmpty(_spectrogramTextBox.Text)) ||
                (_psdCheckBox.Checked && string.IsNullOrEmpty(_psdTextBox.Text)))
            {
                Utilities.ShowErrorMessage("The selected batch export items must have a postfix text for the file name.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes back in the same order the loaders read. These are the shared objects in
        /// DataManager, so the changes are live as soon as they are stored.
        /// </summary>
        void StoreParams()
        {
            StorePSDChartParams(DataManager.Instance.ChartDisplayParams);
            StoreSpectrogramParams(DataManager.Instance.SpectrogramDisplayParams);
            StoreBatchExportParams();
        }

        /// <summary>
        /// Parses every PSD chart control back into the shared ChartDisplayParams. Parse failures
        /// throw up to _okButton_Click.
        /// </summary>
        void StorePSDChartParams(ChartDisplayParams chartDisplayParams)
        {
            // Chart Type
            chartDisplayParams.ChartType = GetSeriesChartType();

            // Line & Colomn Color
            chartDisplayParams.LineColor = SetColorByName(_lineColorBox.Text);
            chartDisplayParams.LineWidth = int.Parse(_lineWidthBox.Text);
            chartDisplayParams.ColomnColor = SetColorByName(_columnColorBox.Text);
            // The invariant culture matches the "0.1".."1" items, so a comma-decimal locale still
            // parses "0.5".
            chartDisplayParams.ColomnWidth = double.Parse(_colomnWidthBox.Text, CultureInfo.InvariantCulture);

            chartDisplayParams.BackgroundColor = SetColorByName(_bgColorBox.Text);

            // x Axis range
            chartDisplayParams.XMin = Utilities.ConvertStringToDouble(_xAxisMinBox.Text);
            chartDisplayParams.XMax = Utilities.ConvertStringToDouble(_xAxisMaxBox.Text);
            chartDisplayParams.YMin = Utilities.ConvertStringToDouble(_yAxisMinBox.Text);
            chartDisplayParams.YMax = Utilities.ConvertStringToDouble(_yAxisMaxBox.Text);
            chartDisplayParams.XAutoScale = _xAxisAutoCheckBox.Checked;
            chartDisplayParams.YAutoScale = _yAxisAutoCheckBox.Checked;

            // Label Font
            chartDisplayParams.XLabelFont = m_xLabelFont;
            chartDisplayParams.YLabelFont = m_yLabelFont;

            // Title Font
            chartDisplayParams.XTitleFont = m_xTitleFont;
            chartDisplayParams.YTitleFont = m_yTitleFont;
        }

        void StoreSpectrogramParams(SpectrogramDisplayParams spectrogramDisplayParams)
        {
            // Check chart generation required or not
            if ((spectrogramDisplayParams.IsColorScale != _colorRadioButton.Checked) ||
                (spectrogramDisplayParams.MinPowerThreshold != Utilities.ConvertStringToDouble(_minPSDBox.Text)) ||
                (spectrogramDisplayParams.MaxPowerThreshold != Utilities.ConvertStringToDouble(_maxPSDBox.Text)) ||
                (spectrogramDisplayParams.ShowPSDThresholds != _showPSDThresholdsBox.Checked) ||
                (spectrogramDisplayParams.YTitleFont != m_yTitleFont2) ||
                (spectrogramDisplayParams.YLabelFont != m_yLabelFont2))
            {
                // The flag is only ever raised here, so IsSpectrogramCoreChanged stays true once
                // set during the dialog's life.
                m_isSpectrogramCoreChanged = true;
            }

            // Color Presentation
            spectrogramDisplayParams.IsColorScale = _colorRadioButton.Checked;

            // Quantization
            spectrogramDisplayParams.MinPowerThreshold = Utilities.ConvertStringToDouble(_minPSDBox.Text);
            spectrogramDisplayParams.MaxPowerThreshold = Utilities.ConvertStringToDouble(_maxPSDBox.Text);            
            spectrogramDisplayParams.IsAutoQuantization = _autoQuantizationButton.Checked;
            spectrogramDisplayParams.ShowPSDThresholds = _showPSDThresholdsBox.Checked;

            // x Axis range
            spectrogramDisplayParams.XMin = DateTimeConverter.oaDateStringToMsec(_xAxisMinBox2.Text);
            spectrogramDisplayParams.XMax = DateTimeConverter.oaDateStringToMsec(_xAxisMaxBox2.Text);
            spectrogramDisplayParams.YMin = Utilities.ConvertStringToDouble(_yAxisMinBox2.Text);
            spectrogramDisplayParams.YMax = Utilities.ConvertStringToDouble(_yAxisMaxBox2.Text);
            spectrogramDisplayParams.XAutoScale = _xAxisAutoCheckBox2.Checked;
            spectrogramDisplayParams.YAutoScale = _yAxisAutoCheckBox2.Checked;

            // Label Font
            spectrogramDisplayParams.XLabelFont = m_xLabelFont2;
            spectrogramDisplayParams.YLabelFont = m_yLabelFont2;

            // Title Font
            spectrogramDisplayParams.XTitleFont = m_xTitleFont2;
            spectrogramDisplayParams.YTitleFont = m_yTitleFont2;            
        }

        /// <summary>
        /// Copies the export choices back into the shared manager. If no radio button is checked in
        /// a group, the previous mode or format is kept, because none of the if branches runs.
        /// </summary>
        void StoreBatchExportParams()
        {
            BatchExportManager param = DataManager.Instance.BatchExportManager;

            // -- Export Trace
            if (_singleBtn.Checked)
            {
                param.ExportTraceMode = ExportTraceMode.Single;
            }
            else if (_allInEachBtn.Checked)
            {
                param.ExportTraceMode = ExportTraceMode.AllInEach;
            }
            else if (_allInOneBtn.Checked)
            {
                param.ExportTraceMode = ExportTraceMode.AllInOne;
            }

            // -- Chart Image
            if (_emfBtn.Checked)
            {
                param.ImageFormat = "emf";
            }
            else if (_bmpBtn.Checked)
            {
                param.ImageFormat = "bmp";
            }
            else if (_pngBtn.Checked)
            {
                param.ImageFormat = "png";
            }
            param.IsSpectrogramSaved = _spectrogramCheckBox.Checked;
            param.SpectrogramPostfix = _spectrogramTextBox.Text;

            // -- Chart CSV
            param.IsPSDSaved = _psdCheckBox.Checked;
            param.PSDPostfix = _psdTextBox.Text;
        }

        /// <summary>
        /// Column is the result whenever Line is not checked.
        /// </summary>
        SeriesChartType GetSeriesChartType()
        {
            if (_lineCheckBox.Checked == true)
            {
                return SeriesChartType.Line;
            }
            else
            {
                return SeriesChartType.Column;
            }
        }

        /// <summary>
        /// ColorTranslator.FromHtml accepts known colour names such as "Blue" and "#RRGGBB"
        /// strings. An unknown name throws, which _okButton_Click reports as an invalid parameter.
        /// </summary>
        Color SetColorByName(string colorName)
        {
            return System.Drawing.ColorTranslator.FromHtml(colorName);
        }

        #endregion

        //--------------------------------------------------------------//
        // Getter/Setter
        //--------------------------------------------------------------//
        #region Getter/Setter
        public bool IsSpectrogramCoreChanged
        {
            get { return m_isSpectrogramCoreChanged; }
        }

        /// <summary>
        /// Lets the caller pass this index back to the constructor so the dialog reopens on the
        /// last tab viewed.
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return _preferencesTab.SelectedIndex;
            }
        }
        #endregion

        //--------------------------------------------------------------//
        // Designer
        //--------------------------------------------------------------//
        #region Designer
        private IContainer components = null;

        /// <summary>
        /// The components container is only non-null if the designer added components to it. The
        /// controls themselves are disposed through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Note that the manual range boxes start disabled and their Auto boxes
        /// start checked, and that Grayscale and Auto quantization are checked by default. The
        /// wiring sends the PSD x boxes and spectrogram y boxes to the frequency clamp handler, and
        /// the spectrogram x boxes to the time handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChartPropertiesDialog));
            this._okButton = new Button();
            this._cancelButton = new Button();
            this._axisRangeGroup = new GroupBox();
            this._xAxisMaxBox = new TextBox();
            this._xAxisRangeLabel = new Label();
            this._xAxisMinLabel = new Label();
            this._xAxisMinBox = new TextBox();
            this._xAxisAutoCheckBox = new CheckBox();
            this._xAxisMaxLabel = new Label();
            this._yAxisMaxBox = new TextBox();
            this._yAxisMinBox = new TextBox();
            this._yAxisAutoCheckBox = new CheckBox();
            this._yAxisMaxLabel = new Label();
            this._yAxisMinLabel = new Label();
            this._yAxisRangeLabel = new Label();
            this._bgColorBox = new ComboBox();
            this._chartTypeGroup = new GroupBox();
            this._lineCheckBox = new RadioButton();
            this._columnCheckBox = new RadioButton();
            this._axisLabelGroup = new GroupBox();
            this._yLabelFontLabel = new Label();
            this._xLabelFontLabel = new Label();
            this._xAxisLabelFontButton = new Button();
            this._xAxisLabelSettingLabel = new Label();
            this._yAxisLabelFontButton = new Button();
            this._yAxisLabelSettingLabel = new Label();
            this._lineWidthBox = new ComboBox();
            this._axisTitleGroup = new GroupBox();
            this._yTitleFontLabel = new Label();
            this._xTitleFontLabel = new Label();
            this._xAxisTitleFontButton = new Button();
            this._xAxisTitleLabel = new Label();
            this._yAxisTitleFontButton = new Button();
            this._yAxisTitleLabel = new Label();
            this._lineColorBox = new ComboBox();
            this._columnWidthLabel = new Label();
            this._bgColorLabel = new Label();
            this._columnColorLabel = new Label();
            this._lineWidthLabel = new Label();
            this._lineColorLabel = new Label();
            this._columnColorBox = new ComboBox();
            this._colomnWidthBox = new ComboBox();
            this._preferencesTab = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this._quantizationGroupBox = new GroupBox();
            this._autoQuantizationButton = new CheckBox();
            this._showPSDThresholdsBox = new CheckBox();
            this._minPSDBox = new TextBox();
            this._maxPSDBox = new TextBox();
            this._maxPSDLabel = new Label();
            this._minPSDLabel = new Label();
            this._colorPresentationGroup = new GroupBox();
            this._colorRadioButton = new RadioButton();
            this._grayscaleRadioButton = new RadioButton();
            this._axisLabelGroup2 = new GroupBox();
            this._yLabelFontLabel2 = new Label();
            this._xLabelFontLabel2 = new Label();
            this._yAxisLabelFontButton2 = new Button();
            this._yAxisLabelSettingLabel2 = new Label();
            this._xAxisLabelFontButton2 = new Button();
            this._xAxisLabelSettingLabel2 = new Label();
            this._axisRangeGroup2 = new GroupBox();
            this._yAxisMaxBox2 = new TextBox();
            this._yAxisMinBox2 = new TextBox();
            this._yAxisAutoCheckBox2 = new CheckBox();
            this._yAxisMaxLabel2 = new Label();
            this._xAxisMaxBox2 = new TextBox();
            this._xAxisRangeLabel2 = new Label();
            this._yAxisMinLabel2 = new Label();
            this._xAxisMinLabel2 = new Label();
            this._yAxisRangeLabel2 = new Label();
            this._xAxisMinBox2 = new TextBox();
            this._xAxisAutoCheckBox2 = new CheckBox();
            this._xAxisMaxLabel2 = new Label();
            this._axisTitleGroup2 = new GroupBox();
            this._yTitleFontLabel2 = new Label();
            this._xTitleFontLabel2 = new Label();
            this._yAxisTitleFontButton2 = new Button();
            this._yAxisTitleLabel2 = new Label();
            this._xAxisTitleFontButton2 = new Button();
            this._xAxisTitleLabel2 = new Label();
            this.tabPage3 = new TabPage();
            this._chartCSVGroup = new GroupBox();
            this._psdTextBox = new TextBox();
            this._psdCheckBox = new CheckBox();
            this._chartImageGroup = new GroupBox();
            this._spectrogramTextBox = new TextBox();
            this._spectrogramCheckBox = new CheckBox();
            this._pngBtn = new RadioButton();
            this._bmpBtn = new RadioButton();
            this._emfBtn = new RadioButton();
            this.label1 = new Label();
            this._exportTraceGroup = new GroupBox();
            this._allInOneBtn = new RadioButton();
            this._allInEachBtn = new RadioButton();
            this._singleBtn = new RadioButton();
            this._setDefaultButton = new Button();
            this._axisRangeGroup.SuspendLayout();
            this._chartTypeGroup.SuspendLayout();
            this._axisLabelGroup.SuspendLayout();
            this._axisTitleGroup.SuspendLayout();
            this._preferencesTab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this._quantizationGroupBox.SuspendLayout();
            this._colorPresentationGroup.SuspendLayout();
            this._axisLabelGroup2.SuspendLayout();
            this._axisRangeGroup2.SuspendLayout();
            this._axisTitleGroup2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this._chartCSVGroup.SuspendLayout();
            this._chartImageGroup.SuspendLayout();
            this._exportTraceGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // _okButton
            // 
            this._okButton.Location = new Point(285, 395);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new Size(80, 23);
            this._okButton.TabIndex = 21;
            this._okButton.Text = "&OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new EventHandler(this._okButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = DialogResult.Cancel;
            this._cancelButton.Location = new Point(379, 395);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new Size(80, 23);
            this._cancelButton.TabIndex = 22;
            this._cancelButton.Text = "&Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _axisRangeGroup
            // 
            this._axisRangeGroup.Controls.Add(this._xAxisMaxBox);
            this._axisRangeGroup.Controls.Add(this._xAxisRangeLabel);
            this._axisRangeGroup.Controls.Add(this._xAxisMinLabel);
            this._axisRangeGroup.Controls.Add(this._xAxisMinBox);
            this._axisRangeGroup.Controls.Add(this._xAxisAutoCheckBox);
            this._axisRangeGroup.Controls.Add(this._xAxisMaxLabel);
            this._axisRangeGroup.Controls.Add(this._yAxisMaxBox);
            this._axisRangeGroup.Controls.Add(this._yAxisMinBox);
            this._axisRangeGroup.Controls.Add(this._yAxisAutoCheckBox);
            this._axisRangeGroup.Controls.Add(this._yAxisMaxLabel);
            this._axisRangeGroup.Controls.Add(this._yAxisMinLabel);
            this._axisRangeGroup.Controls.Add(this._yAxisRangeLabel);
            this._axisRangeGroup.Location = new Point(18, 254);
            this._axisRangeGroup.Name = "_axisRangeGroup";
            this._axisRangeGroup.Size = new Size(437, 87);
            this._axisRangeGroup.TabIndex = 10;
            this._axisRangeGroup.TabStop = false;
            this._axisRangeGroup.Text = "Axis Range";
            // 
            // _xAxisMaxBox
            // 
            this._xAxisMaxBox.Enabled = false;
            this._xAxisMaxBox.Location = new Point(271, 22);
            this._xAxisMaxBox.Name = "_xAxisMaxBox";
            this._xAxisMaxBox.Size = new Size(96, 19);
            this._xAxisMaxBox.TabIndex = 11;
            this._xAxisMaxBox.TextAlign = HorizontalAlignment.Right;
            this._xAxisMaxBox.KeyPress += new KeyPressEventHandler(this._doubleValBox_KeyPress);
            this._xAxisMaxBox.Leave += new EventHandler(this._frequencyAxisBox_Leave);
            this._xAxisMaxBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this._doubleValBox_PreviewKeyDown);
            // 
            // _xAxisRangeLabel
            // 
            this._xAxisRangeLabel.AutoSize = true;
            this._xAxisRangeLabel.Location = new Point(11, 25);
            this._xAxisRangeLabel.Name = "_xAxisRangeLabel";
            this._xAxisRangeLabel.Size = new Size(75, 12);
            this._xAxisRangeLabel.TabIndex = 60;
            this._xAxisRangeLabel.Text = "X Axis Range";
            // 
            // _xAxisMinLabel
            // 
            this._xAxisMinLabel.AutoSize = true;
            this._xAxisMinLabel.Location = new Point(95, 25);
            this._xAxisMinLabel.Name = "_xAxisMinLabel";
            this._xAxisMinLabel.Size = new Size(25, 12);
            this._xAxisMinLabel.TabIndex = 61;
            this._xAxisMinLabel.Text = "Min:";
            // 
            // _xAxisMinBox
            // 
            this._xAxisMinBox.Enabled = false;
            this._xAxisMinBox.Location = new Point(126, 22);
            this._xAxisMinBox.Name = "_xAxisMinBox";
            this._xAxisMinBox.Size = new Size(96, 19);
            this._xAxisMinBox.TabIndex = 10;
            this._xAxisMinBox.TextAlign = HorizontalAlignment.Right;
            this._xAxisMinBox.KeyPress += new KeyPressEventHandler(this._doubleValBox_KeyPress);
            this._xAxisMinBox.Leave += new EventHandler(this._frequencyAxisBox_Leave);
            this._xAxisMinBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this._doubleValBox_PreviewKeyDown);
            // 
            // _xAxisAutoCheckBox
            // 
            this._xAxisAutoCheckBox.AutoSize = true;
            this._xAxisAutoCheckBox.Checked = true;
            this._xAxisAutoCheckBox.CheckState = CheckState.Checked;
            this._xAxisAutoCheckBox.Location = new Point(382, 24);
            this._xAxisAutoCheckBox.Name = "_xAxisAutoCheckBox";
            this._xAxisAutoCheckBox.Size = new Size(48, 16);
            this._xAxisAutoCheckBox.TabIndex = 12;
            this._xAxisAutoCheckBox.Text = "Auto";
            this._xAxisAutoCheckBox.UseVisualStyleBackColor = true;
            this._xAxisAutoCheckBox.CheckedChanged += new EventHandler(this._xAxisAutoCheckBox_CheckedChanged);
            // 
            // _xAxisMaxLabel
            // 
            this._xAxisMaxLabel.AutoSize = true;
            this._xAxisMaxLabel.Location = new Point(237, 25);
            this._xAxisMaxLabel.Name = "_xAxisMaxLabel";
            this._xAxisMaxLabel.Size = new Size(28, 12);
            this._xAxisMaxLabel.TabIndex = 63;
            this._xAxisMaxLabel.Text = "Max:";
            // 
            // _yAxisMaxBox
            // 
            this._yAxisMaxBox.Enabled = false;
            this._yAxisMaxBox.Location = new Point(271, 53);
            this._yAxisMaxBox.Name = "_yAxisMaxBox";
            this._yAxisMaxBox.Size = new Size(96, 19);
            this._yAxisMaxBox.TabIndex = 14;
            this._yAxisMaxBox.TextAlign = HorizontalAlignment.Right;
            this._yAxisMaxBox.KeyPress += new KeyPressEventHandler(this._doubleValBox_KeyPress);
            this._yAxisMaxBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this._doubleValBox_PreviewKeyDown);
            // 
            // _yAxisMinBox
            // 
            this._yAxisMinBox.Enabled = false;
            this._yAxisMinBox.Location = new Point(126, 53);
            this._yAxisMinBox.Name = "_yAxisMinBox";
            this._yAxisMinBox.Size = new Size(96, 19);
            this._yAxisMinBox.TabIndex = 13;
            this._yAxisMinBox.TextAlign = HorizontalAlignment.Right;
            this._yAxisMinBox.KeyPress += new KeyPressEventHandler(this._doubleValBox_KeyPress);
            this._yAxisMinBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this._doubleValBox_PreviewKeyDown);
            // 
            // _yAxisAutoCheckBox
            // 
            this._yAxisAutoCheckBox.AutoSize = true;
            this._yAxisAutoCheckBox.Checked = true;
            this._yAxisAutoCheckBox.CheckState = CheckState.Checked;
            this._yAxisAutoCheckBox.Location = new Point(382, 55);
            this._yAxisAutoCheckBox.Name = "_yAxisAutoCheckBox";
            this._yAxisAutoCheckBox.Size = new Size(48, 16);
            this._yAxisAutoCheckBox.TabIndex = 15;
            this._yAxisAutoCheckBox.Text = "Auto";
            this._yAxisAutoCheckBox.UseVisualStyleBackColor = true;
            this._yAxisAutoCheckBox.CheckedChanged += new EventHandler(this._yAxisAutoCheckBox_CheckedChanged);
            // 
            // _yAxisMaxLabel
            // 
            this._yAxisMaxLabel.AutoSize = true;
            this._yAxisMaxLabel.Location = new Point(237, 56);
            this._yAxisMaxLabel.Name = "_yAxisMaxLabel";
            this._yAxisMaxLabel.Size = new Size(28, 12);
            this._yAxisMaxLabel.TabIndex = 57;
            this._yAxisMaxLabel.Text = "Max:";
            // 
            // _yAxisMinLabel
            // 
            this._yAxisMinLabel.AutoSize = true;
            this._yAxisMinLabel.Location = new Point(95, 56);
            this._yAxisMinLabel.Name = "_yAxisMinLabel";
            this._yAxisMinLabel.Size = new Size(25, 12);
            this._yAxisMinLabel.TabIndex = 55;
            this._yAxisMinLabel.Text = "Min:";
            // 
            // _yAxisRangeLabel
            // 
            this._yAxisRangeLabel.AutoSize = true;
            this._yAxisRangeLabel.Location = new Point(11, 56);
            this._yAxisRangeLabel.Name = "_yAxisRangeLabel";
            this._yAxisRangeLabel.Size = new Size(75, 12);
            this._yAxisRangeLabel.TabIndex = 54;
            this._yAxisRangeLabel.Text = "Y Axis Range";
            // 
            // _bgColorBox
            // 
            this._bgColorBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._bgColorBox.FormattingEnabled = true;
            this._bgColorBox.Items.AddRange(new object[] {
            "Black",
            "White",
            "Red",
            "Green",
            "Blue",
            "Yellow"});
            this._bgColorBox.Location = new Point(95, 208);
            this._bgColorBox.Name = "_bgColorBox";
            this._bgColorBox.Size = new Size(104, 20);
            this._bgColorBox.TabIndex = 5;
            // 
            // _chartTypeGroup
            // 
            this._chartTypeGroup.Controls.Add(this._lineCheckBox);
            this._chartTypeGroup.Controls.Add(this._columnCheckBox);
            this._chartTypeGroup.Location = new Point(18, 15);
            this._chartTypeGroup.Name = "_chartTypeGroup";
            this._chartTypeGroup.Size = new Size(157, 56);
            this._chartTypeGroup.TabIndex = 0;
            this._chartTypeGroup.TabStop = false;
            this._chartTypeGroup.Text = "Chart Type";
            // 
            // _lineCheckBox
            // 
            this._lineCheckBox.AutoSize = true;
            this._lineCheckBox.Location = new Point(15, 22);
            this._lineCheckBox.Name = "_lineCheckBox";
            this._lineCheckBox.Size = new Size(44, 16);
            this._lineCheckBox.TabIndex = 0;
            this._lineCheckBox.TabStop = true;
            this._lineCheckBox.Text = "Line";
            this._lineCheckBox.UseVisualStyleBackColor = true;
            // 
            // _columnCheckBox
            // 
            this._columnCheckBox.AutoSize = true;
            this._columnCheckBox.Location = new Point(77, 22);
            this._columnCheckBox.Name = "_columnCheckBox";
            this._columnCheckBox.Size = new Size(61, 16);
            this._columnCheckBox.TabIndex = 0;
            this._columnCheckBox.TabStop = true;
            this._columnCheckBox.Text = "Column";
            this._columnCheckBox.UseVisualStyleBackColor = true;
            // 
            // _axisLabelGroup
            // 
            this._axisLabelGroup.Controls.Add(this._yLabelFontLabel);
            this._axisLabelGroup.Controls.Add(this._xLabelFontLabel);
            this._axisLabelGroup.Controls.Add(this._xAxisLabelFontButton);
            this._axisLabelGroup.Controls.Add(this._xAxisLabelSettingLabel);
            this._axisLabelGroup.Controls.Add(this._yAxisLabelFontButton);
            this._axisLabelGroup.Controls.Add(this._yAxisLabelSettingLabel);
            this._axisLabelGroup.Location = new Point(221, 134);
            this._axisLabelGroup.Name = "_axisLabelGroup";
            this._axisLabelGroup.Size = new Size(234, 112);
            this._axisLabelGroup.TabIndex = 8;
            this._axisLabelGroup.TabStop = false;
            this._axisLabelGroup.Text = "Axis Label Font";
            // 
            // _yLabelFontLabel
            // 
            this._yLabelFontLabel.AutoSize = true;
            this._yLabelFontLabel.Location = new Point(31, 84);
            this._yLabelFontLabel.Name = "_yLabelFontLabel";
            this._yLabelFontLabel.Size = new Size(0, 12);
            this._yLabelFontLabel.TabIndex = 77;
            // 
            // _xLabelFontLabel
            // 
            this._xLabelFontLabel.AutoSize = true;
            this._xLabelFontLabel.Location = new Point(31, 42);
            this._xLabelFontLabel.Name = "_xLabelFontLabel";
            this._xLabelFontLabel.Size = new Size(0, 12);
            this._xLabelFontLabel.TabIndex = 76;
            // 
            // _xAxisLabelFontButton
            // 
            this._xAxisLabelFontButton.Location = new Point(154, 21);
            this._xAxisLabelFontButton.Name = "_xAxisLabelFontButton";
            this._xAxisLabelFontButton.Size = new Size(50, 24);
            this._xAxisLabelFontButton.TabIndex = 8;
            this._xAxisLabelFontButton.Text = "Font...";
            this._xAxisLabelFontButton.UseVisualStyleBackColor = true;
            this._xAxisLabelFontButton.Click += new EventHandler(this._TitleFontButton_Click);
            // 
            // _xAxisLabelSettingLabel
            // 
            this._xAxisLabelSettingLabel.AutoSize = true;
            this._xAxisLabelSettingLabel.Location = new Point(11, 24);
            this._xAxisLabelSettingLabel.Name = "_xAxisLabelSettingLabel";
            this._xAxisLabelSettingLabel.Size = new Size(139, 12);
            this._xAxisLabelSettingLabel.TabIndex = 74;
            this._xAxisLabelSettingLabel.Text = "&X Axis Label Font Setting:";
            // 
            // _yAxisLabelFontButton
            // 
            this._yAxisLabelFontButton.Location = new Point(154, 63);
            this._yAxisLabelFontButton.Name = "_yAxisLabelFontButton";
            this._yAxisLabelFontButton.Size = new Size(50, 24);
            this._yAxisLabelFontButton.TabIndex = 9;
            this._yAxisLabelFontButton.Text = "Font...";
            this._yAxisLabelFontButton.UseVisualStyleBackColor = true;
            this._yAxisLabelFontButton.Click += new EventHandler(this._TitleFontButton_Click);
            // 
            // _yAxisLabelSettingLabel
            // 
            this._yAxisLabelSettingLabel.AutoSize = true;
            this._yAxisLabelSettingLabel.Location = new Point(11, 66);
            this._yAxisLabelSettingLabel.Name = "_yAxisLabelSettingLabel";
            this._yAxisLabelSettingLabel.Size = new Size(139, 12);
            this._yAxisLabelSettingLabel.TabIndex = 71;
            this._yAxisLabelSettingLabel.Text = "&Y Axis Label Font Setting:";
            // 
            // _lineWidthBox
            // 
            this._lineWidthBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._lineWidthBox.FormattingEnabled = true;
            this._lineWidthBox.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this._lineWidthBox.Location = new Point(95, 115);
            this._lineWidthBox.Name = "_lineWidthBox";
            this._lineWidthBox.Size = new Size(104, 20);
            this._lineWidthBox.TabIndex = 2;
            // 
            // _axisTitleGroup
            // 
            this._axisTitleGroup.Controls.Add(this._yTitleFontLabel);
            this._axisTitleGroup.Controls.Add(this._xTitleFontLabel);
            this._axisTitleGroup.Controls.Add(this._xAxisTitleFontButton);
            this._axisTitleGroup.Controls.Add(this._xAxisTitleLabel);
            this._axisTitleGroup.Controls.Add(this._yAxisTitleFontButton);
            this._axisTitleGroup.Controls.Add(this._yAxisTitleLabel);
            this._axisTitleGroup.Location = new Point(221, 14);
            this._axisTitleGroup.Name = "_axisTitleGroup";
            this._axisTitleGroup.Size = new Size(234, 112);
            this._axisTitleGroup.TabIndex = 6;
            this._axisTitleGroup.TabStop = false;
            this._axisTitleGroup.Text = "Axis Title Font";
            // 
            // _yTitleFontLabel
            // 
            this._yTitleFontLabel.AutoSize = true;
            this._yTitleFontLabel.Location = new Point(31, 83);
            this._yTitleFontLabel.Name = "_yTitleFontLabel";
            this._yTitleFontLabel.Size = new Size(0, 12);
            this._yTitleFontLabel.TabIndex = 71;
            // 
            // _xTitleFontLabel
            // 
            this._xTitleFontLabel.AutoSize = true;
            this._xTitleFontLabel.Location = new Point(31, 42);
            this._xTitleFontLabel.Name = "_xTitleFontLabel";
            this._xTitleFontLabel.Size = new Size(0, 12);
            this._xTitleFontLabel.TabIndex = 70;
            // 
            // _xAxisTitleFontButton
            // 
            this._xAxisTitleFontButton.Location = new Point(154, 21);
            this._xAxisTitleFontButton.Name = "_xAxisTitleFontButton";
            this._xAxisTitleFontButton.Size = new Size(50, 24);
            this._xAxisTitleFontButton.TabIndex = 6;
            this._xAxisTitleFontButton.Text = "Font...";
            this._xAxisTitleFontButton.UseVisualStyleBackColor = true;
            this._xAxisTitleFontButton.Click += new EventHandler(this._TitleFontButton_Click);
            // 
            // _xAxisTitleLabel
            // 
            this._xAxisTitleLabel.AutoSize = true;
            this._xAxisTitleLabel.Location = new Point(11, 24);
            this._xAxisTitleLabel.Name = "_xAxisTitleLabel";
            this._xAxisTitleLabel.Size = new Size(68, 12);
            this._xAxisTitleLabel.TabIndex = 68;
            this._xAxisTitleLabel.Text = "&X Axis Title:";
            // 
            // _yAxisTitleFontButton
            // 
            this._yAxisTitleFontButton.Location = new Point(154, 63);
            this._yAxisTitleFontButton.Name = "_yAxisTitleFontButton";
            this._yAxisTitleFontButton.Size = new Size(50, 24);
            this._yAxisTitleFontButton.TabIndex = 7;
            this._yAxisTitleFontButton.Text = "Font...";
            this._yAxisTitleFontButton.UseVisualStyleBackColor = true;
            this._yAxisTitleFontButton.Click += new EventHandler(this._TitleFontButton_Click);
            // 
            // _yAxisTitleLabel
            // 
            this._yAxisTitleLabel.AutoSize = true;
            this._yAxisTitleLabel.Location = new Point(11, 66);
            this._yAxisTitleLabel.Name = "_yAxisTitleLabel";
            this._yAxisTitleLabel.Size = new Size(68, 12);
            this._yAxisTitleLabel.TabIndex = 64;
            this._yAxisTitleLabel.Text = "&Y Axis Title:";
            // 
            // _lineColorBox
            // 
            this._lineColorBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._lineColorBox.FormattingEnabled = true;
            this._lineColorBox.Items.AddRange(new object[] {
            "Black",
            "Red",
            "Green",
            "Blue",
            "Yellow"});
            this._lineColorBox.Location = new Point(95, 84);
            this._lineColorBox.Name = "_lineColorBox";
            this._lineColorBox.Size = new Size(104, 20);
            this._lineColorBox.TabIndex = 1;
            // 
            // _columnWidthLabel
            // 
            this._columnWidthLabel.AutoSize = true;
            this._columnWidthLabel.Location = new Point(18, 181);
            this._columnWidthLabel.Name = "_columnWidthLabel";
            this._columnWidthLabel.Size = new Size(77, 12);
            this._columnWidthLabel.TabIndex = 43;
            this._columnWidthLabel.Text = "Column Width:";
            // 
            // _bgColorLabel
            // 
            this._bgColorLabel.AutoSize = true;
            this._bgColorLabel.Location = new Point(18, 206);
            this._bgColorLabel.Name = "_bgColorLabel";
            this._bgColorLabel.Size = new Size(65, 24);
            this._bgColorLabel.TabIndex = 45;
            this._bgColorLabel.Text = "Background\r\nColor";
            // 
            // _columnColorLabel
            // 
            this._columnColorLabel.AutoSize = true;
            this._columnColorLabel.Location = new Point(18, 149);
            this._columnColorLabel.Name = "_columnColorLabel";
            this._columnColorLabel.Size = new Size(76, 12);
            this._columnColorLabel.TabIndex = 41;
            this._columnColorLabel.Text = "Column Color:";
            // 
            // _lineWidthLabel
            // 
            this._lineWidthLabel.AutoSize = true;
            this._lineWidthLabel.Location = new Point(18, 118);
            this._lineWidthLabel.Name = "_lineWidthLabel";
            this._lineWidthLabel.Size = new Size(60, 12);
            this._lineWidthLabel.TabIndex = 39;
            this._lineWidthLabel.Text = "Line Width:";
            // 
            // _lineColorLabel
            // 
            this._lineColorLabel.AutoSize = true;
            this._lineColorLabel.Location = new Point(18, 88);
            this._lineColorLabel.Name = "_lineColorLabel";
            this._lineColorLabel.Size = new Size(59, 12);
            this._lineColorLabel.TabIndex = 37;
            this._lineColorLabel.Text = "Line Color:";
            // 
            // _columnColorBox
            // 
            this._columnColorBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._columnColorBox.FormattingEnabled = true;
            this._columnColorBox.Items.AddRange(new object[] {
            "Black",
            "Red",
            "Green",
            "Blue",
            "Yellow"});
            this._columnColorBox.Location = new Point(95, 146);
            this._columnColorBox.Name = "_columnColorBox";
            this._columnColorBox.Size = new Size(104, 20);
            this._columnColorBox.TabIndex = 3;
            // 
            // _colomnWidthBox
            // 
            this._colomnWidthBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._colomnWidthBox.FormattingEnabled = true;
            this._colomnWidthBox.Items.AddRange(new object[] {
            "0.1",
            "0.2",
            "0.3",
            "0.4",
            "0.5",
            "0.6",
            "0.7",
            "0.8",
            "0.9",
            "1"});
            this._colomnWidthBox.Location = new Point(95, 177);
            this._colomnWidthBox.Name = "_colomnWidthBox";
            this._colomnWidthBox.Size = new Size(104, 20);
            this._colomnWidthBox.TabIndex = 4;
            // 
            // _preferencesTab
            // 
            this._preferencesTab.Controls.Add(this.tabPage1);
            this._preferencesTab.Controls.Add(this.tabPage2);
            this._preferencesTab.Controls.Add(this.tabPage3);
            this._preferencesTab.Dock = DockStyle.Top;
            this._preferencesTab.Location = new Point(0, 0);
            this._preferencesTab.Name = "_preferencesTab";
            this._preferencesTab.SelectedIndex = 0;
            this._preferencesTab.Size = new Size(481, 380);
            this._preferencesTab.TabIndex = 0;
            this._preferencesTab.TabStop = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this._axisRangeGroup);
            this.tabPage1.Controls.Add(this._bgColorBox);
            this.tabPage1.Controls.Add(this._chartTypeGroup);
            this.tabPage1.Controls.Add(this._colomnWidthBox);
            this.tabPage1.Controls.Add(this._axisLabelGroup);
            this.tabPage1.Controls.Add(this._columnColorBox);
            this.tabPage1.Controls.Add(this._lineWidthBox);
            this.tabPage1.Controls.Add(this._lineColorLabel);
            this.tabPage1.Controls.Add(this._axisTitleGroup);
            this.tabPage1.Controls.Add(this._lineWidthLabel);
            this.tabPage1.Controls.Add(this._lineColorBox);
            this.tabPage1.Controls.Add(this._columnColorLabel);
            this.tabPage1.Controls.Add(this._columnWidthLabel);
            this.tabPage1.Controls.Add(this._bgColorLabel);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(473, 354);
            this.tabPage1.TabIndex = 1;
            this.tabPage1.Text = "Power Spectral Density Chart";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this._quantizationGroupBox);
            this.tabPage2.Controls.Add(this._colorPresentationGroup);
            this.tabPage2.Controls.Add(this._axisLabelGroup2);
            this.tabPage2.Controls.Add(this._axisRangeGroup2);
            this.tabPage2.Controls.Add(this._axisTitleGroup2);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(473, 354);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "Spectrogram";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // _quantizationGroupBox
            // 
            this._quantizationGroupBox.Controls.Add(this._autoQuantizationButton);
            this._quantizationGroupBox.Controls.Add(this._showPSDThresholdsBox);
            this._quantizationGroupBox.Controls.Add(this._minPSDBox);
            this._quantizationGroupBox.Controls.Add(this._maxPSDBox);
            this._quantizationGroupBox.Controls.Add(this._maxPSDLabel);
            this._quantizationGroupBox.Controls.Add(this._minPSDLabel);
            this._quantizationGroupBox.Location = new Point(18, 85);
            this._quantizationGroupBox.Name = "_quantizationGroupBox";
            this._quantizationGroupBox.Size = new Size(181, 145);
            this._quantizationGroupBox.TabIndex = 1;
            this._quantizationGroupBox.TabStop = false;
            this._quantizationGroupBox.Text = "PSD Range for Quantization";
            // 
            // _autoQuantizationButton
            // 
            this._autoQuantizationButton.AutoSize = true;
            this._autoQuantizationButton.Checked = true;
            this._autoQuantizationButton.CheckState = CheckState.Checked;
            this._autoQuantizationButton.Location = new Point(15, 24);
            this._autoQuantizationButton.Name = "_autoQuantizationButton";
            this._autoQuantizationButton.Size = new Size(48, 16);
            this._autoQuantizationButton.TabIndex = 1;
            this._autoQuantizationButton.Text = "Auto";
            this._autoQuantizationButton.UseVisualStyleBackColor = true;
            // 
            // _showPSDThresholdsBox
            // 
            this._showPSDThresholdsBox.AutoSize = true;
            this._showPSDThresholdsBox.Checked = true;
            this._showPSDThresholdsBox.CheckState = CheckState.Checked;
            this._showPSDThresholdsBox.Location = new Point(15, 113);
            this._showPSDThresholdsBox.Name = "_showPSDThresholdsBox";
            this._showPSDThresholdsBox.Size = new Size(148, 16);
            this._showPSDThresholdsBox.TabIndex = 4;
            this._showPSDThresholdsBox.Text = "Show lines in PSD chart";
            this._showPSDThresholdsBox.UseVisualStyleBackColor = true;
            // 
            // _minPSDBox
            // 
            this._minPSDBox.Location = new Point(46, 50);
            this._minPSDBox.Name = "_minPSDBox";
            this._minPSDBox.Size = new Size(96, 19);
            this._minPSDBox.TabIndex = 2;
            this._minPSDBox.TextAlign = HorizontalAlignment.Right;
            this._minPSDBox.KeyPress += new KeyPressEventHandler(this._doubleValBox_KeyPress);
            this._minPSDBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this._doubleValBox_PreviewKeyDown);
            // 
            // _maxPSDBox
            // 
            this._maxPSDBox.Location = new Point(46, 81);
            this._maxPSDBox.Name = "_maxPSDBox";
            this._maxPSDBox.Size = new Size(96, 19);
            this._maxPSDBox.TabIndex = 3;
            this._maxPSDBox.TextAlign = HorizontalAlignment.Right;
            this._maxPSDBox.KeyPress += new KeyPressEventHandler(this._doubleValBox_KeyPress);
            this._maxPSDBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this._doubleValBox_PreviewKeyDown);
            // 
            // _maxPSDLabel
            // 
            this._maxPSDLabel.AutoSize = true;
            this._maxPSDLabel.Location = new Point(13, 84);
            this._maxPSDLabel.Name = "_maxPSDLabel";
            this._maxPSDLabel.Size = new Size(28, 12);
            this._maxPSDLabel.TabIndex = 29;
            this._maxPSDLabel.Text = "Max:";
            // 
            // _minPSDLabel
            // 
            this._minPSDLabel.AutoSize = true;
            this._minPSDLabel.Location = new Point(13, 53);
            this._minPSDLabel.Name = "_minPSDLabel";
            this._minPSDLabel.Size = new Size(25, 12);
            this._minPSDLabel.TabIndex = 28;
            this._minPSDLabel.Text = "Min:";
            // 
            // _colorPresentationGroup
            // 
            this._colorPresentationGroup.Controls.Add(this._colorRadioButton);
            this._colorPresentationGroup.Controls.Add(this._grayscaleRadioButton);
            this._colorPresentationGroup.Location = new Point(18, 15);
            this._colorPresentationGroup.Name = "_colorPresentationGroup";
            this._colorPresentationGroup.Size = new Size(181, 56);
            this._colorPresentationGroup.TabIndex = 0;
            this._colorPresentationGroup.TabStop = false;
            this._colorPresentationGroup.Text = "Color Presentation";
            // 
            // _colorRadioButton
            // 
            this._colorRadioButton.AutoSize = true;
            this._colorRadioButton.Location = new Point(15, 22);
            this._colorRadioButton.Name = "_colorRadioButton";
            this._colorRadioButton.Size = new Size(50, 16);
            this._colorRadioButton.TabIndex = 4;
            this._colorRadioButton.Text = "Color";
            this._colorRadioButton.UseVisualStyleBackColor = true;
            // 
            // _grayscaleRadioButton
            // 
            this._grayscaleRadioButton.AutoSize = true;
            this._grayscaleRadioButton.Checked = true;
            this._grayscaleRadioButton.Location = new Point(70, 22);
            this._grayscaleRadioButton.Name = "_grayscaleRadioButton";
            this._grayscaleRadioButton.Size = new Size(74, 16);
            this._grayscaleRadioButton.TabIndex = 3;
            this._grayscaleRadioButton.TabStop = true;
            this._grayscaleRadioButton.Text = "Grayscale";
            this._grayscaleRadioButton.UseVisualStyleBackColor = true;
            // 
            // _axisLabelGroup2
            // 
            this._axisLabelGroup2.Controls.Add(this._yLabelFontLabel2);
            this._axisLabelGroup2.Controls.Add(this._xLabelFontLabel2);
            this._axisLabelGroup2.Controls.Add(this._yAxisLabelFontButton2);
            this._axisLabelGroup2.Controls.Add(this._yAxisLabelSettingLabel2);
            this._axisLabelGroup2.Controls.Add(this._xAxisLabelFontButton2);
            this._axisLabelGroup2.Controls.Add(this._xAxisLabelSettingLabel2);
            this._axisLabelGroup2.Location = new Point(221, 134);
            this._axisLabelGroup2.Name = "_axisLabelGroup2";
            this._axisLabelGroup2.Size = new Size(234, 112);
            this._axisLabelGroup2.TabIndex = 7;
            this._axisLabelGroup2.TabStop = false;
            this._axisLabelGroup2.Text = "Axis Label Font";
            // 
            // _yLabelFontLabel2
            // 
            this._yLabelFontLabel2.AutoSize = true;
            this._yLabelFontLabel2.Location = new Point(31, 84);
            this._yLabelFontLabel2.Name = "_yLabelFontLabel2";
            this._yLabelFontLabel2.Size = new Size(0, 12);
            this._yLabelFontLabel2.TabIndex = 32;
            // 
            // _xLabelFontLabel2
            // 
            this._xLabelFontLabel2.AutoSize = true;
            this._xLabelFontLabel2.Location = new Point(31, 42);
            this._xLabelFontLabel2.Name = "_xLabelFontLabel2";
            this._xLabelFontLabel2.Size = new Size(0, 12);
            this._xLabelFontLabel2.TabIndex = 29;
            // 
            // _yAxisLabelFontButton2
            // 
            this._yAxisLabelFontButton2.Location = new Point(154, 63);
            this._yAxisLabelFontButton2.Name = "_yAxisLabelFontButton2";
            this._yAxisLabelFontButton2.Size = new Size(50, 24);
            this._yAxisLabelFontButton2.TabIndex = 8;
            this._yAxisLabelFontButton2.Text = "Font...";
            this._yAxisLabelFontButton2.UseVisualStyleBackColor = true;
            this._yAxisLabelFontButton2.Click += new EventHandler(this._TitleFontButton_Click);
            // 
            // _yAxisLabelSettingLabel2
            // 
            this._yAxisLabelSettingLabel2.AutoSize = true;
            this._yAxisLabelSettingLabel2.Location = new Point(11, 66);
            this._yAxisLabelSettingLabel2.Name = "_yAxisLabelSettingLabel2";
            this._yAxisLabelSettingLabel2.Size = new Size(139, 12);
            this._yAxisLabelSettingLabel2.TabIndex = 31;
            this._yAxisLabelSettingLabel2.Text = "&Y Axis Label Font Setting:";
            // 
            // _xAxisLabelFontButton2
            // 
            this._xAxisLabelFontButton2.Location = new Point(154, 21);
            this._xAxisLabelFontButton2.Name = "_xAxisLabelFontButton2";
            this._xAxisLabelFontButton2.Size = new Size(50, 24);
            this._xAxisLabelFontButton2.TabIndex = 7;
            this._xAxisLabelFontButton2.Text = "Font...";
            this._xAxisLabelFontButton2.UseVisualStyleBackColor = true;
            this._xAxisLabelFontButton2.Click += new EventHandler(this._TitleFontButton_Click);
            // 
            // _xAxisLabelSettingLabel2
            // 
            this._xAxisLabelSettingLabel2.AutoSize = true;
            this._xAxisLabelSettingLabel2.Location = new Point(11, 24);
            this._xAxisLabelSettingLabel2.Name = "_xAxisLabelSettingLabel2";
            this._xAxisLabelSettingLabel2.Size = new Size(139, 12);
            this._xAxisLabelSettingLabel2.TabIndex = 28;
            this._xAxisLabelSettingLabel2.Text = "&X Axis Label Font Setting:";
            // 
            // _axisRangeGroup2
            // 
            this._axisRangeGroup2.Controls.Add(this._yAxisMaxBox2);
            this._axisRangeGroup2.Controls.Add(this._yAxisMinBox2);
            this._axisRangeGroup2.Controls.Add(this._yAxisAutoCheckBox2);
            this._axisRangeGroup2.Controls.Add(this._yAxisMaxLabel2);
            this._axisRangeGroup2.Controls.Add(this._xAxisMaxBox2);
            this._axisRangeGroup2.Controls.Add(this._xAxisRangeLabel2);
            this._axisRangeGroup2.Controls.Add(this._yAxisMinLabel2);
            this._axisRangeGroup2.Controls.Add(this._xAxisMinLabel2);
            this._axisRangeGroup2.Controls.Add(this._yAxisRangeLabel2);
            this._axisRangeGroup2.Controls.Add(this._xAxisMinBox2);
            this._axisRangeGroup2.Controls.Add(this._xAxisAutoCheckBox2);
            this._axisRangeGroup2.Controls.Add(this._xAxisMaxLabel2);
            this._axisRangeGroup2.Location = new Point(18, 254);
            this._axisRangeGroup2.Name = "_axisRangeGroup2";
            this._axisRangeGroup2.Size = new Size(437, 87);
            this._axisRangeGroup2.TabIndex = 9;
            this._axisRangeGroup2.TabStop = false;
            this._axisRangeGroup2.Text = "Axis Range";
            // 
            // _yAxisMaxBox2
            // 
            this._yAxisMaxBox2.Enabled = false;
            this._yAxisMaxBox2.Location = new Point(271, 53);
            this._yAxisMaxBox2.Name = "_yAxisMaxBox2";
            this._yAxisMaxBox2.Size = new Size(96, 19);
            this._yAxisMaxBox2.TabIndex = 13;
            this._yAxisMaxBox2.TextAlign = HorizontalAlignment.Right;
            this._yAxisMaxBox2.KeyPress += new KeyPressEventHandler(this._doubleValBox_KeyPress);
            this._yAxisMaxBox2.Leave += new EventHandler(this._frequencyAxisBox_Leave);
            this._yAxisMaxBox2.PreviewKeyDown += new PreviewKeyDownEventHandler(this._doubleValBox_PreviewKeyDown);
            // 
            // _yAxisMinBox2
            // 
            this._yAxisMinBox2.Enabled = false;
            this._yAxisMinBox2.Location = new Point(126, 53);
            this._yAxisMinBox2.Name = "_yAxisMinBox2";
            this._yAxisMinBox2.Size = new Size(96, 19);
            this._yAxisMinBox2.TabIndex = 12;
            this._yAxisMinBox2.TextAlign = HorizontalAlignment.Right;
            this._yAxisMinBox2.KeyPress += new KeyPressEventHandler(this._doubleValBox_KeyPress);
            this._yAxisMinBox2.Leave += new EventHandler(this._frequencyAxisBox_Leave);
            this._yAxisMinBox2.PreviewKeyDown += new PreviewKeyDownEventHandler(this._doubleValBox_PreviewKeyDown);
            // 
            // _yAxisAutoCheckBox2
            // 
            this._yAxisAutoCheckBox2.AutoSize = true;
            this._yAxisAutoCheckBox2.Checked = true;
            this._yAxisAutoCheckBox2.CheckState = CheckState.Checked;
            this._yAxisAutoCheckBox2.Location = new Point(382, 55);
            this._yAxisAutoCheckBox2.Name = "_yAxisAutoCheckBox2";
            this._yAxisAutoCheckBox2.Size = new Size(48, 16);
            this._yAxisAutoCheckBox2.TabIndex = 14;
            this._yAxisAutoCheckBox2.Text = "Auto";
            this._yAxisAutoCheckBox2.UseVisualStyleBackColor = true;
            this._yAxisAutoCheckBox2.CheckedChanged += new EventHandler(this._yAxisAutoCheckBox2_CheckedChanged);
            // 
            // _yAxisMaxLabel2
            // 
            this._yAxisMaxLabel2.AutoSize = true;
            this._yAxisMaxLabel2.Location = new Point(237, 56);
            this._yAxisMaxLabel2.Name = "_yAxisMaxLabel2";
            this._yAxisMaxLabel2.Size = new Size(28, 12);
            this._yAxisMaxLabel2.TabIndex = 17;
            this._yAxisMaxLabel2.Text = "Max:";
            // 
            // _xAxisMaxBox2
            // 
            this._xAxisMaxBox2.Enabled = false;
            this._xAxisMaxBox2.Location = new Point(271, 22);
            this._xAxisMaxBox2.Name = "_xAxisMaxBox2";
            this._xAxisMaxBox2.Size = new Size(96, 19);
            this._xAxisMaxBox2.TabIndex = 10;
            this._xAxisMaxBox2.TextAlign = HorizontalAlignment.Right;
            this._xAxisMaxBox2.KeyPress += new KeyPressEventHandler(this._timeAxisBox_KeyPress);
            this._xAxisMaxBox2.Leave += new EventHandler(this._timeAxisBox_Leave);
            this._xAxisMaxBox2.PreviewKeyDown += new PreviewKeyDownEventHandler(this._timeAxisBox_PreviewKeyDown);
            // 
            // _xAxisRangeLabel2
            // 
            this._xAxisRangeLabel2.AutoSize = true;
            this._xAxisRangeLabel2.Location = new Point(11, 25);
            this._xAxisRangeLabel2.Name = "_xAxisRangeLabel2";
            this._xAxisRangeLabel2.Size = new Size(75, 12);
            this._xAxisRangeLabel2.TabIndex = 8;
            this._xAxisRangeLabel2.Text = "X Axis Range";
            // 
            // _yAxisMinLabel2
            // 
            this._yAxisMinLabel2.AutoSize = true;
            this._yAxisMinLabel2.Location = new Point(95, 56);
            this._yAxisMinLabel2.Name = "_yAxisMinLabel2";
            this._yAxisMinLabel2.Size = new Size(25, 12);
            this._yAxisMinLabel2.TabIndex = 15;
            this._yAxisMinLabel2.Text = "Min:";
            // 
            // _xAxisMinLabel2
            // 
            this._xAxisMinLabel2.AutoSize = true;
            this._xAxisMinLabel2.Location = new Point(95, 25);
            this._xAxisMinLabel2.Name = "_xAxisMinLabel2";
            this._xAxisMinLabel2.Size = new Size(25, 12);
            this._xAxisMinLabel2.TabIndex = 9;
            this._xAxisMinLabel2.Text = "Min:";
            // 
            // _yAxisRangeLabel2
            // 
            this._yAxisRangeLabel2.AutoSize = true;
            this._yAxisRangeLabel2.Location = new Point(11, 56);
            this._yAxisRangeLabel2.Name = "_yAxisRangeLabel2";
            this._yAxisRangeLabel2.Size = new Size(75, 12);
            this._yAxisRangeLabel2.TabIndex = 14;
            this._yAxisRangeLabel2.Text = "Y Axis Range";
            // 
            // _xAxisMinBox2
            // 
            this._xAxisMinBox2.Enabled = false;
            this._xAxisMinBox2.Location = new Point(126, 22);
            this._xAxisMinBox2.Name = "_xAxisMinBox2";
            this._xAxisMinBox2.Size = new Size(96, 19);
            this._xAxisMinBox2.TabIndex = 9;
            this._xAxisMinBox2.TextAlign = HorizontalAlignment.Right;
            this._xAxisMinBox2.KeyPress += new KeyPressEventHandler(this._timeAxisBox_KeyPress);
            this._xAxisMinBox2.Leave += new EventHandler(this._timeAxisBox_Leave);
            this._xAxisMinBox2.PreviewKeyDown += new PreviewKeyDownEventHandler(this._timeAxisBox_PreviewKeyDown);
            // 
            // _xAxisAutoCheckBox2
            // 
            this._xAxisAutoCheckBox2.AutoSize = true;
            this._xAxisAutoCheckBox2.Checked = true;
            this._xAxisAutoCheckBox2.CheckState = CheckState.Checked;
            this._xAxisAutoCheckBox2.Location = new Point(382, 24);
            this._xAxisAutoCheckBox2.Name = "_xAxisAutoCheckBox2";
            this._xAxisAutoCheckBox2.Size = new Size(48, 16);
            this._xAxisAutoCheckBox2.TabIndex = 11;
            this._xAxisAutoCheckBox2.Text = "Auto";
            this._xAxisAutoCheckBox2.UseVisualStyleBackColor = true;
            this._xAxisAutoCheckBox2.CheckedChanged += new EventHandler(this._xAxisAutoCheckBox2_CheckedChanged);
            // 
            // _xAxisMaxLabel2
            // 
            this._xAxisMaxLabel2.AutoSize = true;
            this._xAxisMaxLabel2.Location = new Point(237, 25);
            this._xAxisMaxLabel2.Name = "_xAxisMaxLabel2";
            this._xAxisMaxLabel2.Size = new Size(28, 12);
            this._xAxisMaxLabel2.TabIndex = 11;
            this._xAxisMaxLabel2.Text = "Max:";
            // 
            // _axisTitleGroup2
            // 
            this._axisTitleGroup2.Controls.Add(this._yTitleFontLabel2);
            this._axisTitleGroup2.Controls.Add(this._xTitleFontLabel2);
            this._axisTitleGroup2.Controls.Add(this._yAxisTitleFontButton2);
            this._axisTitleGroup2.Controls.Add(this._yAxisTitleLabel2);
            this._axisTitleGroup2.Controls.Add(this._xAxisTitleFontButton2);
            this._axisTitleGroup2.Controls.Add(this._xAxisTitleLabel2);
            this._axisTitleGroup2.Location = new Point(221, 14);
            this._axisTitleGroup2.Name = "_axisTitleGroup2";
            this._axisTitleGroup2.Size = new Size(234, 112);
            this._axisTitleGroup2.TabIndex = 5;
            this._axisTitleGroup2.TabStop = false;
            this._axisTitleGroup2.Text = "Axis Title Font";
            // 
            // _yTitleFontLabel2
            // 
            this._yTitleFontLabel2.AutoSize = true;
            this._yTitleFontLabel2.Location = new Point(31, 83);
            this._yTitleFontLabel2.Name = "_yTitleFontLabel2";
            this._yTitleFontLabel2.Size = new Size(0, 12);
            this._yTitleFontLabel2.TabIndex = 25;
            // 
            // _xTitleFontLabel2
            // 
            this._xTitleFontLabel2.AutoSize = true;
            this._xTitleFontLabel2.Location = new Point(31, 42);
            this._xTitleFontLabel2.Name = "_xTitleFontLabel2";
            this._xTitleFontLabel2.Size = new Size(0, 12);
            this._xTitleFontLabel2.TabIndex = 22;
            // 
            // _yAxisTitleFontButton2
            // 
            this._yAxisTitleFontButton2.Location = new Point(154, 63);
            this._yAxisTitleFontButton2.Name = "_yAxisTitleFontButton2";
            this._yAxisTitleFontButton2.Size = new Size(50, 24);
            this._yAxisTitleFontButton2.TabIndex = 6;
            this._yAxisTitleFontButton2.Text = "Font...";
            this._yAxisTitleFontButton2.UseVisualStyleBackColor = true;
            this._yAxisTitleFontButton2.Click += new EventHandler(this._TitleFontButton_Click);
            // 
            // _yAxisTitleLabel2
            // 
            this._yAxisTitleLabel2.AutoSize = true;
            this._yAxisTitleLabel2.Location = new Point(11, 66);
            this._yAxisTitleLabel2.Name = "_yAxisTitleLabel2";
            this._yAxisTitleLabel2.Size = new Size(68, 12);
            this._yAxisTitleLabel2.TabIndex = 24;
            this._yAxisTitleLabel2.Text = "&Y Axis Title:";
            // 
            // _xAxisTitleFontButton2
            // 
            this._xAxisTitleFontButton2.Location = new Point(154, 21);
            this._xAxisTitleFontButton2.Name = "_xAxisTitleFontButton2";
            this._xAxisTitleFontButton2.Size = new Size(50, 24);
            this._xAxisTitleFontButton2.TabIndex = 5;
            this._xAxisTitleFontButton2.Text = "Font...";
            this._xAxisTitleFontButton2.UseVisualStyleBackColor = true;
            this._xAxisTitleFontButton2.Click += new EventHandler(this._TitleFontButton_Click);
            // 
            // _xAxisTitleLabel2
            // 
            this._xAxisTitleLabel2.AutoSize = true;
            this._xAxisTitleLabel2.Location = new Point(11, 24);
            this._xAxisTitleLabel2.Name = "_xAxisTitleLabel2";
            this._xAxisTitleLabel2.Size = new Size(68, 12);
            this._xAxisTitleLabel2.TabIndex = 21;
            this._xAxisTitleLabel2.Text = "&X Axis Title:";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this._chartCSVGroup);
            this.tabPage3.Controls.Add(this._chartImageGroup);
            this.tabPage3.Controls.Add(this._exportTraceGroup);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(473, 354);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Batch Export";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // _chartCSVGroup
            // 
            this._chartCSVGroup.Controls.Add(this._psdTextBox);
            this._chartCSVGroup.Controls.Add(this._psdCheckBox);
            this._chartCSVGroup.Location = new Point(18, 143);
            this._chartCSVGroup.Name = "_chartCSVGroup";
            this._chartCSVGroup.Size = new Size(380, 50);
            this._chartCSVGroup.TabIndex = 6;
            this._chartCSVGroup.TabStop = false;
            this._chartCSVGroup.Text = "Chart CSV";
            // 
            // _psdTextBox
            // 
            this._psdTextBox.Location = new Point(169, 18);
            this._psdTextBox.Name = "_psdTextBox";
            this._psdTextBox.Size = new Size(200, 19);
            this._psdTextBox.TabIndex = 7;
            // 
            // _psdCheckBox
            // 
            this._psdCheckBox.AutoSize = true;
            this._psdCheckBox.Location = new Point(8, 21);
            this._psdCheckBox.Name = "_psdCheckBox";
            this._psdCheckBox.Size = new Size(147, 16);
            this._psdCheckBox.TabIndex = 6;
            this._psdCheckBox.Text = "Power spectrum density";
            this._psdCheckBox.UseVisualStyleBackColor = true;
            // 
            // _chartImageGroup
            // 
            this._chartImageGroup.Controls.Add(this._spectrogramTextBox);
            this._chartImageGroup.Controls.Add(this._spectrogramCheckBox);
            this._chartImageGroup.Controls.Add(this._pngBtn);
            this._chartImageGroup.Controls.Add(this._bmpBtn);
            this._chartImageGroup.Controls.Add(this._emfBtn);
            this._chartImageGroup.Controls.Add(this.label1);
            this._chartImageGroup.Location = new Point(18, 66);
            this._chartImageGroup.Name = "_chartImageGroup";
            this._chartImageGroup.Size = new Size(380, 71);
            this._chartImageGroup.TabIndex = 1;
            this._chartImageGroup.TabStop = false;
            this._chartImageGroup.Text = "Chart Image";
            // 
            // _spectrogramTextBox
            // 
            this._spectrogramTextBox.Location = new Point(169, 44);
            this._spectrogramTextBox.Name = "_spectrogramTextBox";
            this._spectrogramTextBox.Size = new Size(200, 19);
            this._spectrogramTextBox.TabIndex = 5;
            // 
            // _spectrogramCheckBox
            // 
            this._spectrogramCheckBox.AutoSize = true;
            this._spectrogramCheckBox.Location = new Point(8, 46);
            this._spectrogramCheckBox.Name = "_spectrogramCheckBox";
            this._spectrogramCheckBox.Size = new Size(88, 16);
            this._spectrogramCheckBox.TabIndex = 4;
            this._spectrogramCheckBox.Text = "Spectrogram";
            this._spectrogramCheckBox.UseVisualStyleBackColor = true;
            // 
            // _pngBtn
            // 
            this._pngBtn.AutoSize = true;
            this._pngBtn.Location = new Point(157, 19);
            this._pngBtn.Name = "_pngBtn";
            this._pngBtn.Size = new Size(41, 16);
            this._pngBtn.TabIndex = 3;
            this._pngBtn.TabStop = true;
            this._pngBtn.Text = "png";
            this._pngBtn.UseVisualStyleBackColor = true;
            // 
            // _bmpBtn
            // 
            this._bmpBtn.AutoSize = true;
            this._bmpBtn.Location = new Point(104, 19);
            this._bmpBtn.Name = "_bmpBtn";
            this._bmpBtn.Size = new Size(44, 16);
            this._bmpBtn.TabIndex = 2;
            this._bmpBtn.TabStop = true;
            this._bmpBtn.Text = "bmp";
            this._bmpBtn.UseVisualStyleBackColor = true;
            // 
            // _emfBtn
            // 
            this._emfBtn.AutoSize = true;
            this._emfBtn.Location = new Point(54, 19);
            this._emfBtn.Name = "_emfBtn";
            this._emfBtn.Size = new Size(42, 16);
            this._emfBtn.TabIndex = 1;
            this._emfBtn.TabStop = true;
            this._emfBtn.Text = "emf";
            this._emfBtn.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(7, 21);
            this.label1.Name = "label1";
            this.label1.Size = new Size(47, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "Format: ";
            // 
            // _exportTraceGroup
            // 
            this._exportTraceGroup.Controls.Add(this._allInOneBtn);
            this._exportTraceGroup.Controls.Add(this._allInEachBtn);
            this._exportTraceGroup.Controls.Add(this._singleBtn);
            this._exportTraceGroup.Location = new Point(18, 15);
            this._exportTraceGroup.Name = "_exportTraceGroup";
            this._exportTraceGroup.Size = new Size(380, 44);
            this._exportTraceGroup.TabIndex = 0;
            this._exportTraceGroup.TabStop = false;
            this._exportTraceGroup.Text = "Export Trace";
            // 
            // _allInOneBtn
            // 
            this._allInOneBtn.AutoSize = true;
            this._allInOneBtn.Location = new Point(179, 18);
            this._allInOneBtn.Name = "_allInOneBtn";
            this._allInOneBtn.Size = new Size(80, 16);
            this._allInOneBtn.TabIndex = 2;
            this._allInOneBtn.TabStop = true;
            this._allInOneBtn.Text = "All (in one)";
            this._allInOneBtn.UseVisualStyleBackColor = true;
            // 
            // _allInEachBtn
            // 
            this._allInEachBtn.AutoSize = true;
            this._allInEachBtn.Location = new Point(79, 18);
            this._allInEachBtn.Name = "_allInEachBtn";
            this._allInEachBtn.Size = new Size(86, 16);
            this._allInEachBtn.TabIndex = 1;
            this._allInEachBtn.TabStop = true;
            this._allInEachBtn.Text = "All (in each)";
            this._allInEachBtn.UseVisualStyleBackColor = true;
            // 
            // _singleBtn
            // 
            this._singleBtn.AutoSize = true;
            this._singleBtn.Location = new Point(8, 18);
            this._singleBtn.Name = "_singleBtn";
            this._singleBtn.Size = new Size(54, 16);
            this._singleBtn.TabIndex = 0;
            this._singleBtn.TabStop = true;
            this._singleBtn.Text = "Single";
            this._singleBtn.UseVisualStyleBackColor = true;
            // 
            // _setDefaultButton
            // 
            this._setDefaultButton.Location = new Point(190, 395);
            this._setDefaultButton.Name = "_setDefaultButton";
            this._setDefaultButton.Size = new Size(80, 23);
            this._setDefaultButton.TabIndex = 20;
            this._setDefaultButton.Text = "Set &Default";
            this._setDefaultButton.UseVisualStyleBackColor = true;
            this._setDefaultButton.Click += new EventHandler(this._setDefaultButton_Click);
            // 
            // ChartPropertiesDialog
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new Size(481, 433);
            this.Controls.Add(this._setDefaultButton);
            this.Controls.Add(this._preferencesTab);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartPropertiesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Preferences";
            this._axisRangeGroup.ResumeLayout(false);
            this._axisRangeGroup.PerformLayout();
            this._chartTypeGroup.ResumeLayout(false);
            this._chartTypeGroup.PerformLayout();
            this._axisLabelGroup.ResumeLayout(false);
            this._axisLabelGroup.PerformLayout();
            this._axisTitleGroup.ResumeLayout(false);
            this._axisTitleGroup.PerformLayout();
            this._preferencesTab.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this._quantizationGroupBox.ResumeLayout(false);
            this._quantizationGroupBox.PerformLayout();
            this._colorPresentationGroup.ResumeLayout(false);
            this._colorPresentationGroup.PerformLayout();
            this._axisLabelGroup2.ResumeLayout(false);
            this._axisLabelGroup2.PerformLayout();
            this._axisRangeGroup2.ResumeLayout(false);
            this._axisRangeGroup2.PerformLayout();
            this._axisTitleGroup2.ResumeLayout(false);
            this._axisTitleGroup2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this._chartCSVGroup.ResumeLayout(false);
            this._chartCSVGroup.PerformLayout();
            this._chartImageGroup.ResumeLayout(false);
            this._chartImageGroup.PerformLayout();
            this._exportTraceGroup.ResumeLayout(false);
            this._exportTraceGroup.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// OK has no DialogResult set in the designer, so the dialog closes only when
        /// _okButton_Click passes validation. Cancel is the form's CancelButton, so Escape also
        /// closes the dialog without storing.
        /// </summary>
        private Button _okButton;
        private Button _cancelButton;
        private RadioButton _columnCheckBox;
        private RadioButton _lineCheckBox;
        private ComboBox _bgColorBox;
        private Label _bgColorLabel;
        private ComboBox _colomnWidthBox;
        private ComboBox _columnColorBox;
        private Label _columnWidthLabel;
        private Label _columnColorLabel;
        private ComboBox _lineWidthBox;
        private ComboBox _lineColorBox;
        private Label _lineWidthLabel;
        private Label _lineColorLabel;
        private GroupBox _chartTypeGroup;
        private GroupBox _axisLabelGroup;
        private Button _yAxisLabelFontButton;
        private Label _yAxisLabelSettingLabel;
        private GroupBox _axisTitleGroup;
        private Button _yAxisTitleFontButton;
        private Label _yAxisTitleLabel;
        private GroupBox _axisRangeGroup;
        private TextBox _yAxisMaxBox;
        private TextBox _yAxisMinBox;
        private CheckBox _yAxisAutoCheckBox;
        private Label _yAxisMaxLabel;
        private Label _yAxisMinLabel;
        private Label _yAxisRangeLabel;
        private TabControl _preferencesTab;
        private TabPage tabPage2;
        private TabPage tabPage1;
        private GroupBox _colorPresentationGroup;
        private RadioButton _colorRadioButton;
        private RadioButton _grayscaleRadioButton;
        private GroupBox _axisLabelGroup2;
        private Label _yLabelFontLabel2;
        private Label _xLabelFontLabel2;
        private Button _yAxisLabelFontButton2;
        private Label _yAxisLabelSettingLabel2;
        private Button _xAxisLabelFontButton2;
        private Label _xAxisLabelSettingLabel2;
        private GroupBox _axisRangeGroup2;
        private TextBox _yAxisMaxBox2;
        private TextBox _yAxisMinBox2;
        private CheckBox _yAxisAutoCheckBox2;
        private Label _yAxisMaxLabel2;
        private Label _yAxisMinLabel2;
        private Label _yAxisRangeLabel2;
        /// <summary>
        /// The spectrogram x range boxes hold the day/time text form, not plain numbers.
        /// </summary>
        private TextBox _xAxisMaxBox2;
        private TextBox _xAxisMinBox2;
        private CheckBox _xAxisAutoCheckBox2;
        private Label _xAxisMaxLabel2;
        private Label _xAxisMinLabel2;
        private Label _xAxisRangeLabel2;
        private GroupBox _axisTitleGroup2;
        private Label _yTitleFontLabel2;
        private Label _xTitleFontLabel2;
        private Button _yAxisTitleFontButton2;
        private Label _yAxisTitleLabel2;
        private Button _xAxisTitleFontButton2;
        private Label _xAxisTitleLabel2;
        private Button _setDefaultButton;
        private TextBox _minPSDBox;
        private TextBox _xAxisMaxBox;
        private Label _xAxisRangeLabel;
        private Label _xAxisMinLabel;
        private TextBox _xAxisMinBox;
        private CheckBox _xAxisAutoCheckBox;
        private Label _xAxisMaxLabel;
        private Button _xAxisLabelFontButton;
        private Label _xAxisLabelSettingLabel;
        private Button _xAxisTitleFontButton;
        private Label _xAxisTitleLabel;
        private TextBox _maxPSDBox;
        private Label _minPSDLabel;
        private Label _maxPSDLabel;
        private Label _yLabelFontLabel;
        private Label _xLabelFontLabel;
        private Label _yTitleFontLabel;
        private Label _xTitleFontLabel;
        private CheckBox _showPSDThresholdsBox;
        private GroupBox _quantizationGroupBox;
        /// <summary>
        /// Despite its name this is a CheckBox. Its state is stored as IsAutoQuantization and does
        /// not disable the PSD min/max boxes.
        /// </summary>
        private CheckBox _autoQuantizationButton;
        private TabPage tabPage3;
        private GroupBox _exportTraceGroup;
        private RadioButton _allInOneBtn;
        private RadioButton _allInEachBtn;
        private RadioButton _singleBtn;
        private GroupBox _chartImageGroup;
        private TextBox _spectrogramTextBox;
        private CheckBox _spectrogramCheckBox;
        private RadioButton _pngBtn;
        private RadioButton _bmpBtn;
        private RadioButton _emfBtn;
        private Label label1;
        private GroupBox _chartCSVGroup;
        private TextBox _psdTextBox;
        private CheckBox _psdCheckBox;
        #endregion
    }
}    
