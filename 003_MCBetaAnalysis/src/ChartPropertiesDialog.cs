/*
 * Edits the display settings of a raster plot and a spike detection rate chart, plus burst
 * extraction and batch export settings, all held in shared objects on DataManager.Instance. The
 * constructor builds the controls, then LoadParams creates any missing shared objects and copies
 * their values into the controls and into dialog fields, and GetAxisMinAndMax takes the X limits
 * from the trace selected in the main form's settings. Numeric boxes are confirmed with Enter,
 * which clamps the value into a field, and are restored on Leave when their text cannot be parsed.
 * Edits stay in controls and fields until OK passes CheckAxisMinAndMaxVals and
 * CheckBatchExportParams. StoreParams then writes them into the shared objects, and Cancel writes
 * no edits back.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

#endregion

namespace MultiChBurstAnalysis
{
    /// <summary>
    ///   Application Preferences dialog
    /// </summary>
    public class ChartPropertiesDialog : Form
    {
        #region Constants

        /// <summary>
        ///   Minimum value of raster level maximum value
        /// </summary>
        private const int MIN_RASTER_LEVEL_MAX = 1;

        /// <summary>
        ///   Maximum value of raster level maximum value
        /// </summary>
        private const int MAX_RASTER_LEVEL_MAX = 9999;

        #region Controls

        /// <summary>
        ///   Default maximum value of the X centering duration (ms)
        /// </summary>
        private const int MAX_HALF_DURATION = 9999;

        /// <summary>
        ///   Name of the grayscale raster marker RadioButton
        /// </summary>
        private const string GRAYSCALE_RADIO_BUTTON_NAME = "_grayscaleRadioButton";

        /// <summary>
        ///   Name of the color raster marker RadioButton
        /// </summary>
        private const string COLOR_RADIO_BUTTON_NAME = "_colorRadioButton";

        #endregion

        #endregion

        #region Member Variables

        #region Application Flags and Properties

        /// <summary>
        ///   Reference to the Main form instance
        /// </summary>
        private readonly MainForm m_mainForm;

        /// <summary>
        ///   Chart display parameters
        /// </summary>
        private ChartDisplayParams[] m_params;


        #region Controls

        /// <summary>
        ///   Raster Level
        /// </summary>
        private int m_rasterLevelMax;


        #region Font

        #region Raster Plot

        /// <summary>
        ///   X axis title font
        /// </summary>
        private Font m_xTitleFont;

        /// <summary>
        ///   Y axis title font
        /// </summary>
        private Font m_yTitleFont;

        /// <summary>
        ///   X axis label font
        /// </summary>
        private Font m_xLabelFont;

        /// <summary>
        ///   Y axis label font
        /// </summary>
        private Font m_yLabelFont;

        #endregion

        #region Spike Detection Rate

        /// <summary>
        ///   Y axis title font
        /// </summary>
        private Font m_yTitleFont2;

        /// <summary>
        ///   Y axis label font
        /// </summary>
        private Font m_yLabelFont2;

        #endregion

        #endregion

        #region Axis Range

        /// <summary>
        ///   Minimum value of X axis range limitation
        /// </summary>
        private double m_xMinLimit;

        /// <summary>
        ///   Maximum value of X axis range limitation
        /// </summary>
        private double m_xMaxLimit;

        #endregion

        #region Burst Event Extraction

        /// <summary>
        ///   Burst event extractor
        /// </summary>
        private BurstEventExtractor m_burstEventExtractor;

        /// <summary>
        ///   X centering duration
        /// </summary>
        private int m_halfDuration;

        #endregion

        #region Flags for saving current params

        /// <summary>
        ///   Raster plot redraw flag
        /// </summary>
        private bool m_isRasterPlotRedrawn;

        #endregion

        #endregion

        #endregion

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Constructor of the dialog
        /// </summary>
        /// <param name="mainForm"> Reference to the MainForm object. </param>
        /// <param name="chartPropertiesDialogSelectedTab">
        ///   Selected tab index
        /// </param>
        public ChartPropertiesDialog(MainForm mainForm, int chartPropertiesDialogSelectedTab)
        {
            // Keep the main form reference
            m_mainForm = mainForm;

            // Setup the design-time GUI components.
            InitializeComponent();

            // Set the dialog font
            Font = new Font("Arial", 8);

            // Load the parameters
            LoadParams(false);

            // Get x an y axis min and max limit.
            GetAxisMinAndMax();

            // Set the selected tab
            _preferencesTab.SelectedIndex = chartPropertiesDialogSelectedTab;

            // Set the dialog control appearance
            SetControlAppearance(_preferencesTab.SelectedIndex);
        }

        #endregion

        #region Properties

        #region Accessor Methods

        /// <summary>
        ///   IsRasterPlotRedrawn accessor.
        /// </summary>
        public bool IsRasterPlotRedrawn
        {
            // Becomes true only inside StoreParams, when the chosen raster channel display mode
            // differs from the stored one. Nothing in the dialog sets it back to false, so a
            // caller reading it after OK learns whether the raster plot's channel set changed.
            get { return m_isRasterPlotRedrawn; }
        }


        #region Controls

        /// <summary>
        ///   Selected tab index
        /// </summary>
        public int SelectedTabIndex
        {
            // Read live from the tab control, so after the dialog closes it gives the last page
            // shown. Passing it back as the constructor's tab index reopens the dialog on that
            // page.
            get { return _preferencesTab.SelectedIndex; }
        }

        #endregion

        #endregion

        #endregion

        #region Event Handling

        #region Other Event Handling

        /// <summary>
        ///   Load parameters of the charts.
        /// </summary>
        /// <param name="resetFlag">
        ///   Flag to initialize parameters(true), or load the current parameters(false)
        /// </param>
        private void LoadParams(bool resetFlag)
        {
            // Initialize parameters
            if (DataManager.Instance.ChartDisplayParamsList == null)
            {
                // Creates the shared two-element array on first use, so StoreParams, which always
                // writes into the stored list, never finds it null, even when resetFlag is true.
                DataManager.Instance.ChartDisplayParamsList = InitializeParams();
            }

            // Load parameter
            if (resetFlag)
            {
                // A reset builds fresh defaults that only feed the controls and fields. The shared
                // objects in DataManager are not touched here; their values change only when
                // StoreParams runs on OK.
                m_params = InitializeParams();
            }
            else
            {
                // Without a reset, m_params is the very array DataManager holds, so any write
                // through m_params changes the stored settings directly.
                m_params = DataManager.Instance.ChartDisplayParamsList;
            }

            // Initialize burst event extraction parameter
            if (DataManager.Instance.BurstEventExtractor == null)
            {
                // The shared extractor is created on first use for the same reason as the
                // parameter array: StoreParams writes into it without a null check.
                DataManager.Instance.BurstEventExtractor = new BurstEventExtractor();
            }

            // Load burst event extraction parameter
            if (resetFlag)
            {
                // A reset takes its extraction mode and half duration from a new extractor.
                // StoreParams re-reads the shared instance, so this one only supplies values to
                // the controls.
                m_burstEventExtractor = new BurstEventExtractor();
            }
            else
            {
                m_burstEventExtractor = DataManager.Instance.BurstEventExtractor;
            }

            // Raster marker type
            SetRasterMarkerType(m_params[0].RasterMarkerType);

            // Raster level maximum value
            m_rasterLevelMax = m_params[0].RasterLevelMax;
            // Element 0 holds the raster plot settings and element 1 the spike detection rate
            // chart settings. The "d4" format pads to at least four digits, so 25 shows as 0025,
            // and each confirmation rewrites the box in that form.
            _rasterLevelMaxBox.Text = m_rasterLevelMax.ToString("d4");

            // Raster plot background color
            _bgColorBox.Text = GetColorName(m_params[0].BgColor);

            #region Axis Range

            // X axis minimum and maximum values
            _xAxisMinBox.Text = DateTimeConverter.msecToOADateString(m_params[0].XMin);
            // The shared X range boxes are filled from the raster plot entry only. StoreParams
            // later copies the same box values into both entries.
            _xAxisMaxBox.Text = DateTimeConverter.msecToOADateString(m_params[0].XMax);

            // Y axis minimum and maximum values
            _yAxisMinBox.Text = m_params[0].YMin.ToString();
            // Raster plot Y range, shown with the default double formatting.
            _yAxisMaxBox.Text = m_params[0].YMax.ToString();

            // X and Y Axis CheckBox
            _xAxisAutoCheckBox.Checked = m_params[0].XAutoScale;
            // Setting Checked raises CheckedChanged only when the value differs from the designer
            // default of true. A stored false therefore enables the min and max boxes, and a
            // stored true leaves them disabled as designed.
            _yAxisAutoCheckBox.Checked = m_params[0].YAutoScale;

            #endregion

            #region Axis Label Font

            // X and Y Axis Titles
            m_xTitleFont = m_params[0].XTitleFont;
            // Fonts are kept by reference in fields and shown as name plus size, for example Arial
            // (9). A font picked later replaces the field only, and reaches the parameters when
            // StoreParams assigns it.
            m_yTitleFont = m_params[0].YTitleFont;
            _xTitleFontLabel.Text = m_xTitleFont.Name + " (" + m_xTitleFont.Size + ")";
            _yTitleFontLabel.Text = m_yTitleFont.Name + " (" + m_yTitleFont.Size + ")";

            // X and Y Axis Labels
            m_xLabelFont = m_params[0].XLabelFont;
            // Axis label fonts follow the same pattern as the title fonts above.
            m_yLabelFont = m_params[0].YLabelFont;
            _xLabelFontLabel.Text = m_xLabelFont.Name + " (" + m_xLabelFont.Size + ")";
            _yLabelFontLabel.Text = m_yLabelFont.Name + " (" + m_yLabelFont.Size + ")";

            #endregion

            // Series chart type (Tab2)
            SetSeriesChartType(m_params[1].ChartType);

            #region Chart Style

            // Line color
            _lineColorBox2.Text = GetColorName(m_params[1].LineColor);

            // Line width
            _lineWidthBox2.Text = m_params[1].LineWidth.ToString();

            // Column color
            _colomnColorBox2.Text = GetColorName(m_params[1].ColomnColor);

            // Column width
            _colomnWidthBox2.Text = m_params[1].ColomnWidth.ToString();

            // Plot background color
            _bgColorBox2.Text = GetColorName(m_params[1].BgColor);

            #endregion

            #region Axis Range

            // Y axis minimum and maximum values
            _yAxisMinBox2.Text = m_params[1].YMin.ToString();
            // Y range for the spike detection rate chart. Its X range comes from the shared X
            // boxes filled above.
            _yAxisMaxBox2.Text = m_params[1].YMax.ToString();

            // X and Y Axis CheckBox
            _yAxisAutoCheckBox2.Checked = m_params[1].YAutoScale;

            #endregion

            #region Axis Label Font

            // Y Axis Titles
            m_yTitleFont2 = m_params[1].YTitleFont;
            // Only the Y fonts of this chart are edited separately. When storing, its X title and
            // label fonts are taken from the raster plot fields.
            _yTitleFontLabel2.Text = m_yTitleFont2.Name + " (" + m_yTitleFont2.Size + ")";

            // Y Axis Labels
            m_yLabelFont2 = m_params[1].YLabelFont;
            _yLabelFontLabel2.Text = m_yLabelFont2.Name + " (" + m_yLabelFont2.Size + ")";

            #endregion

            #region Burst Extraction

            // Burst event extraction mode
            _centerModeBox.SelectedIndex = (int)m_burstEventExtractor.BurstEventExtractionMode;

            // X centering duration
            m_halfDuration = m_burstEventExtractor.HalfDuration;
            // The combo index is the numeric value of the extraction mode, so the item order
            // "Start time", "Peak time" must follow the enum's values. The half duration is copied
            // into m_halfDuration, which confirmation and StoreParams treat as authoritative
            // rather than the box text. The channel check box that follows is cleared only for
            // RasterChannelDisplayMode.All; any other mode shows it checked.
            _exportRangeBox.Text = m_halfDuration.ToString("d4");

            // Raster channel display mode
            _rasterCahnnelCheckBox.Checked = m_params[0].RasterChannelDisplayMode == RasterChannelDisplayMode.All
                                                 ? false
                                                 : true;

            #endregion

            // Load batch export parameter.
            LoadBatchExportParams(resetFlag);
        }

        /// <summary>
        ///   Load parameters of the batch export.
        /// </summary>
        /// <param name="resetFlag">
        ///   Flag to initialize parameters(true), or load the current parameters(false)
        /// </param>
        private void LoadBatchExportParams(bool resetFlag)
        {
            // The shared batch export settings object is created on first use, so
            // StoreBatchExportParams can write to it without a null check.
            if (DataManager.Instance.BatchExportManager == null)
            {
                // Initialize
                DataManager.Instance.BatchExportManager = new BatchExportManager();
            }

            // Get setting manager
            BatchExportManager bem;
            // A reset uses a new instance only to fill the controls. The shared instance keeps its
            // values until OK.
            if (resetFlag)
            {
                // Reset parameters
                bem = new BatchExportManager();
            }
            else
            {
                // Load current parameters.
                bem = DataManager.Instance.BatchExportManager;
            }

            // Export radiobuton settings.
            var exportTraceMode = bem.ExportTraceMode;
            // A mode outside the three handled cases checks no button, leaving the group unchecked
            // as the designer created it. StoreBatchExportParams then keeps the stored mode,
            // because none of its branches match.
            switch (exportTraceMode)
            {
                case ExportTraceMode.Single:
                {
                    _singleBtn.Checked = true;
                    break;
                }
                case ExportTraceMode.AllInEach:
                {
                    _allInEachBtn.Checked = true;
                    break;
                }
                case ExportTraceMode.AllInOne:
                {
                    _allInOneBtn.Checked = true;
                    break;
                }
            }

            #region Chart Image

            // Image format radiobuton settings
            var imageFormat = bem.ImageFormat;
            // The format is matched as an exact lowercase string. Any other value, null included,
            // checks none of the three buttons.
            switch (imageFormat)
            {
                case "emf":
                {
                    _emfBtn.Checked = true;
                    break;
                }
                case "bmp":
                {
                    _bmpBtn.Checked = true;
                    break;
                }
                case "png":
                {
                    _pngBtn.Checked = true;
                    break;
                }
            }

            // Save chart image.
            _spikeEventsCheckBox.Checked = bem.IsChartImageSaved;
            // Each saved item pairs a check box with a postfix text box. CheckBatchExportParams
            // later rejects a checked item whose postfix is empty.
            _spikeEventsTextBox.Text = bem.ChartImagePostfix;

            #endregion

            #region Chart CSV

            // Save chart data as CSV
            _chartCheckBox.Checked = bem.IsASDRSaved;
            // The chart check box is bound to the stored ASDR flag and its postfix.
            _chartTextBox.Text = bem.AsdrPostfix;

            // Save burst data as CSV
            _burstCheckBox.Checked = bem.IsBurstTraceSaved;
            _burstTextBox.Text = bem.BurstTracePostfix;

            #endregion

            #region Information CSV

            // Save summary values
            _summaryCheckBox.Checked = bem.IsSummaryResultsSaved;
            // Summary, individual and detail results follow the same check box and postfix
            // pairing.
            _summaryTextBox.Text = bem.SummaryResultsPostfix;

            // Save individual values
            _individualCheckBox.Checked = bem.IsIndividualResultsSaved;
            _individualTextBox.Text = bem.IndividualResultsPostfix;

            // Save details
            _detailsCheckBox.Checked = bem.IsDetailsSaved;
            _detailsTextBox.Text = bem.DetailPostfix;

            #endregion
        }

        /// <summary>
        ///   Get the x and y asix minimu and maximum values.
        /// </summary>
        private void GetAxisMinAndMax()
        {
            // TraceNumber is used as 1-based: trace 1 reads the first entry of the start time
            // list.
            var traceNum = m_mainForm.SettingsForm.TraceNumber;

            if (DataManager.Instance.InputData != null)
            {
                // Worked example: start times 0 and 60000, a trace duration of 30000 and
                // TraceNumber 2 give limits from 60000 to 90000. Without input data, both limits
                // keep their default of 0.
                var xMinLimit = DataManager.Instance.InputData.DataParameters.TraceStartTimeList[traceNum - 1];
                m_xMinLimit = xMinLimit;
                m_xMaxLimit = xMinLimit + DataManager.Instance.InputData.DataParameters.TraceDuration;
            }
        }

        #endregion

        #region Tab handling

        /// <summary>
        ///   Triggered when the tab is selected.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _preferencesTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set the control appearance
            SetControlAppearance(_preferencesTab.SelectedIndex);
        }

        #endregion

        #region Set Default Button Handling

        /// <summary>
        ///   Triggered when the set default button is clicked.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _setDefaultButton_Click(object sender, EventArgs e)
        {
            // Load default values
            LoadParams(true);

            // Get the Y axis maximum value of raster channel display mode.
            if (DataManager.Instance.InputData != null)
            {
                // Defaults were just reloaded into a fresh array, and with data loaded the raster
                // Y range is then overridden. With 64 channels it becomes 0 to 65 with Auto off.
                // These writes go to the fresh array, not to the shared one.
                var recordedCh = DataManager.Instance.InputData.DataParameters.NumChannels;
                m_params[0].YMin = 0;
                _yAxisMinBox.Text = m_params[0].YMin.ToString();
                m_params[0].YMax = recordedCh + 1;
                _yAxisMaxBox.Text = m_params[0].YMax.ToString();
                m_params[0].YAutoScale = false;
                // Clearing Auto raises CheckedChanged when it was on, which enables the Y boxes so
                // the new range can be edited.
                _yAxisAutoCheckBox.Checked = m_params[0].YAutoScale;
            }
        }

        #endregion

        #region Raster Level Handling

        /// <summary>
        ///   Triggered when the raster level maximum text box is entered.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _rasterLevelMaxBox_Enter(object sender, EventArgs e)
        {
            // Shared by the raster level box and the export range box. The whole text is selected
            // for overtyping, and the box stays tinted until Enter confirms a value or the Leave
            // handler clears the tint.
            var textBox = (TextBox)sender;
            textBox.SelectAll();
            textBox.BackColor = Color.MistyRose;
        }

        /// <summary>
        ///   Handle the PreviewKeyDown action of the raster level maximum
        ///   text box.
        /// </summary>
        /// <param name="sender"> Sender object </param>
        /// <param name="e"> Event object </param>
        private void _rasterLevelMaxBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Only Return confirms. Other keys go to the KeyPress filter, which admits digits, '-'
            // and backspace.
            if (e.KeyCode == Keys.Return)
            {
                // Get the input value
                int inputValue;
                // Text that is not an int, such as an empty box, a lone '-' or a number too large
                // for int, keeps the last confirmed value instead of failing.
                if (!int.TryParse(_rasterLevelMaxBox.Text, out inputValue))
                {
                    inputValue = m_rasterLevelMax;
                }

                // Verify the input data
                if (inputValue >= MIN_RASTER_LEVEL_MAX && inputValue <= MAX_RASTER_LEVEL_MAX)
                {
                    // Accept the value within the range.
                    m_rasterLevelMax = inputValue;
                }
                else if (inputValue < MIN_RASTER_LEVEL_MAX)
                {
                    // Clamping example: 0 or -5 become 1, 12000 becomes 9999, and 250 is kept. The
                    // clamped field, not the box text, is what StoreParams saves.
                    m_rasterLevelMax = MIN_RASTER_LEVEL_MAX;
                }
                else if (inputValue > MAX_RASTER_LEVEL_MAX)
                {
                    m_rasterLevelMax = MAX_RASTER_LEVEL_MAX;
                }
                else
                {
                    throw new MCBAException("Invalid input value.");
                }

                // Update current settings
                _rasterLevelMaxBox.Text = m_rasterLevelMax.ToString("d4");
                // After confirmation, focus moves to the label. That raises Leave, which now finds
                // the text equal to the value and leaves the box white.
                _rasterLevelMaxBox.BackColor = Color.White;

                // Set focus
                _rasterLevelMaxLabel.Focus();
            }
        }

        /// <summary>
        ///   Triggered when the raster level maximum text box is left.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _rasterLevelMaxBox_Leave(object sender, EventArgs e)
        {
            try
            {
                // If the text parses to the confirmed value, the tint is cleared. If it parses to
                // a different number, nothing changes: the unconfirmed text and tint stay, and
                // m_rasterLevelMax keeps the older value that StoreParams will save.
                if ((double.IsNaN(m_rasterLevelMax) && _rasterLevelMaxBox.Text == "")
                    || m_rasterLevelMax == double.Parse(_rasterLevelMaxBox.Text))
                {
                    _rasterLevelMaxBox.BackColor = Color.White;
                }
            }
            catch (Exception)
            {
                // Text that double.Parse rejects, such as an empty box or a lone '-', is replaced
                // by the last confirmed value in four-digit form.
                _rasterLevelMaxBox.Text = m_rasterLevelMax.ToString("d4");
                _rasterLevelMaxBox.BackColor = Color.White;
            }
        }

        #endregion

        #region X Axis 

        /// <summary>
        ///   Triggered when the X axis range text box is pressed.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _xAxisBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accept only digits, 'd', ':' and backspace
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 'd' || e.KeyChar == ':' || e.KeyChar == '\b')
            {
            }
            else
            {
                // Setting Handled drops the keystroke, so typing reaches the box only for digits,
                // 'd', ':' and backspace.
                e.Handled = true;
            }
        }

        /// <summary>
        ///   Triggered when the X axis minimum value text box is left.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _xAxisMinBox_Leave(object sender, EventArgs e)
        {
            // The check runs only with input data loaded, because the limits come from the current
            // trace. Without data, any text is left for the checks on OK.
            if (DataManager.Instance.InputData != null)
            {
                try
                {
                    var xMin = DateTimeConverter.oaDateStringToMsec(_xAxisMinBox.Text);

                    // The minimum must lie from the start limit up to, but not including, the end
                    // limit. A value outside that range, for example one before the trace start,
                    // is replaced by the trace start.
                    if (xMin < m_xMinLimit || xMin >= m_xMaxLimit)
                    {
                        _xAxisMinBox.Text = DateTimeConverter.msecToOADateString(m_xMinLimit);
                    }
                }
                catch (Exception)
                {
                    // Text the converter cannot parse also falls back to the trace start.
                    _xAxisMinBox.Text = DateTimeConverter.msecToOADateString(m_xMinLimit);
                }
            }
        }

        /// <summary>
        ///   Triggered when the X axis minimum value text box is pressed.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _xAxisMinBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Return moves focus to the label, which raises Leave and so runs the range check.
            // Without input data, Return does nothing here.
            if (e.KeyCode == Keys.Return && DataManager.Instance.InputData != null)
            {
                _xAxisMinLabel.Focus();
            }
        }

        /// <summary>
        ///   Triggered when the X axis maximum value text box is left.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _xAxisMaxBox_Leave(object sender, EventArgs e)
        {
            if (DataManager.Instance.InputData != null)
            {
                try
                {
                    var xMax = DateTimeConverter.oaDateStringToMsec(_xAxisMaxBox.Text);

                    // The maximum must lie above the start limit and at most at the end limit.
                    // Values outside that range, and unparsable text below, are replaced by the
                    // trace end.
                    if (xMax <= m_xMinLimit || xMax > m_xMaxLimit)
                    {
                        _xAxisMaxBox.Text = DateTimeConverter.msecToOADateString(m_xMaxLimit);
                    }
                }
                catch (Exception)
                {
                    _xAxisMaxBox.Text = DateTimeConverter.msecToOADateString(m_xMaxLimit);
                }
            }
        }

        /// <summary>
        ///   Triggered when the X axis maximum value text box is pressed.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _xAxisMaxBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Same focus move as for the minimum box, which triggers the maximum's Leave check.
            if (e.KeyCode == Keys.Return && DataManager.Instance.InputData != null)
            {
                _xAxisMaxLabel.Focus();
            }
        }

        /// <summary>
        ///   Triggered when the X axis Auto check box is checked.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _xAxisAutoCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Auto disables manual entry of the shared X range. The boxes keep their text, which
            // StoreParams still writes to both charts.
            var isAuto = _xAxisAutoCheckBox.Checked;
            _xAxisMinBox.Enabled = !isAuto;
            _xAxisMaxBox.Enabled = !isAuto;
        }

        #endregion

        #region Y Axis Handling

        /// <summary>
        ///   Triggered when the Y axis range text box is pressed.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _yAxisBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accept only digits, backspace and '-'
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '\b' || e.KeyChar == '-')
            {
            }
            else
            {
                // Also wired to the raster level and export range boxes. '-' allows negative axis
                // values, while the clamps of those two boxes keep their values non-negative.
                e.Handled = true;
            }
        }

        /// <summary>
        ///   Triggered when the axis range text box is pressed.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _axisBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Only reports text that is not a double, leaving the text as typed; no message
            // appears without input data. The binding check happens on OK, where double.Parse
            // rejects the same text and an error is shown.
            if (e.KeyCode == Keys.Return && DataManager.Instance.InputData != null)
            {
                double tmp;
                var textBox = (TextBox)sender;
                if (!double.TryParse(textBox.Text, out tmp))
                {
                    Utilities.ShowErrorMessage("Invalid parameter.");
                }
            }
        }

        /// <summary>
        ///   Triggered when the Y axis Auto check box is checked.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _yAxisAutoCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Same enable rule as the X Auto box, for the raster plot's Y range.
            var isAuto = _yAxisAutoCheckBox.Checked;
            _yAxisMinBox.Enabled = !isAuto;
            _yAxisMaxBox.Enabled = !isAuto;
        }

        /// <summary>
        ///   Triggered when the Y axis Auto check box is checked.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _yAxisAutoCheckBox2_CheckedChanged(object sender, EventArgs e)
        {
            // Same enable rule for the spike detection rate chart's Y range.
            var isAuto = _yAxisAutoCheckBox2.Checked;
            _yAxisMinBox2.Enabled = !isAuto;
            _yAxisMaxBox2.Enabled = !isAuto;
        }

        #endregion

        #region Font

        /// <summary>
        ///   Font Settings button handling.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _FontSettingsButton_Click(object sender, EventArgs e)
        {
            // Get pressed button.
            var button = (Button)sender;

            // Get the control font and the corresponding label.
            var font = new Font("MS UI Gothic", 9, FontStyle.Regular);
            // The placeholder stands in when the button name matches no case. If GetFontAndLabel
            // replaced it with a stored font, the unused placeholder is disposed. The stored font
            // is not disposed, since the parameters can still refer to it.
            var placeholderFont = font;
            // Likewise, a throwaway label receives the text when no case matches.
            var label = new Label();
            GetFontAndLabel(button, ref font, ref label);
            if (font != placeholderFont)
            {
                placeholderFont.Dispose();
            }

            // Set the font.
            var fd = new FontDialog();
            fd.ShowEffects = false; // show standard options only
            // The size is rounded for the dialog with Math.Round's default round-half-to-even:
            // 10.5 becomes 10 and 11.5 becomes 12.
            fd.Font = new Font(font.Name, (float)Math.Round(font.Size), font.Style);

            // Update the font name and size of the font setting controls.
            if (fd.ShowDialog() == DialogResult.OK)
            {
                // Only OK in the font dialog applies the choice. The font goes to the label and
                // the matching field, and reaches the chart parameters only when StoreParams runs.
                SetFontAndLabel(button, fd.Font, label);
            }
            fd.Dispose();
        }

        /// <summary>
        ///   Get the corresponding font and the label.
        /// </summary>
        /// <param name="button"> Pressed button </param>
        /// <param name="font"> Font obtain </param>
        /// <param name="label"> Label to obtain </param>
        private void GetFontAndLabel(Button button, ref Font font, ref Label label)
        {
            // Maps the pressed button to its font field and display label by the Name string set
            // in InitializeComponent. Renaming a button without updating these cases leaves the
            // placeholders in use.
            switch (button.Name)
            {
                case "_xAxisTitleFontButton":

                    font = m_xTitleFont;
                    label = _xTitleFontLabel;
                    break;

                case "_yAxisTitleFontButton":

                    font = m_yTitleFont;
                    label = _yTitleFontLabel;
                    break;

                case "_xAxisLabelFontButton":

                    font = m_xLabelFont;
                    label = _xLabelFontLabel;
                    break;

                case "_yAxisLabelFontButton":

                    font = m_yLabelFont;
                    label = _yLabelFontLabel;
                    break;

                case "_yAxisTitleFontButton2":

                    font = m_yTitleFont2;
                    label = _yTitleFontLabel2;
                    break;

                case "_yAxisLabelFontButton2":

                    font = m_yLabelFont2;
                    label = _yLabelFontLabel2;
                    break;
            }
        }

        /// <summary>
        ///   Set the appropriate font and the label.
        /// </summary>
        /// <param name="button"> Pressed button </param>
        /// <param name="font"> Font to set </param>
        /// <param name="label"> Label to set </param>
        private void SetFontAndLabel(Button button, Font font, Label label)
        {
            // Update the UI
            label.Text = font.Name + " (" + font.Size + ")";

            // Save the current value to the memory
            switch (button.Name)
            {
                // Uses the same button names as GetFontAndLabel. Both switches must list the same
                // cases to keep the label and the field in step.
                case "_xAxisTitleFontButton":
                    m_xTitleFont = font;
                    break;

                case "_yAxisTitleFontButton":
                    m_yTitleFont = font;
                    break;

                case "_xAxisLabelFontButton":
                    m_xLabelFont = font;
                    break;

                case "_yAxisLabelFontButton":
                    m_yLabelFont = font;
                    break;

                case "_yAxisTitleFontButton2":
                    m_yTitleFont2 = font;
                    break;

                case "_yAxisLabelFontButton2":
                    m_yLabelFont2 = font;
                    break;
            }
        }

        #endregion

        #region OK

        /// <summary>
        ///   Triggered when the OK button is pressed.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _okButton_Click(object sender, EventArgs e)
        {
            // Any exception from parsing in the checks or in StoreParams lands in the catch, which
            // shows a generic message and keeps the dialog open. Values assigned before the
            // failing statement stay in the shared objects.
            try
            {
                // The && short-circuits, so the batch export check and its message run only after
                // the axis ranges pass.
                if (CheckAxisMinAndMaxVals() && CheckBatchExportParams())
                {
                    #region Store Parameters

                    StoreParams();

                    #endregion

                    // Close the dialog
                    DialogResult = DialogResult.OK;
                    // DialogResult is set before Close, so the caller sees OK.
                    Close();
                }
            }
            catch
            {
                Utilities.ShowErrorMessage("Invalid parameter(s).");
            }
        }

        #endregion

        #endregion

        #region Utility Methods

        /// <summary>
        ///   Change the appearance of controls.
        /// </summary>
        /// <param name="selectedIndex"> Selected index of tab pages. </param>
        private void SetControlAppearance(int selectedIndex)
        {
            // Index 2 is the Batch Export page, the third page added to the tab control. The X
            // range controls sit on the form rather than on a page and serve both chart pages, so
            // they are hidden only while the batch page is shown.
            if (selectedIndex == 2) // Batch Export
            {
                _xAxisRangeLabel.Visible = false;
                _xAxisMinLabel.Visible = false;
                _xAxisMinBox.Visible = false;
                _xAxisMaxLabel.Visible = false;
                _xAxisMaxBox.Visible = false;
                _xAxisAutoCheckBox.Visible = false;
                return;
            }
            _xAxisRangeLabel.Visible = true;
            _xAxisMinLabel.Visible = true;
            _xAxisMinBox.Visible = true;
            _xAxisMaxLabel.Visible = true;
            _xAxisMaxBox.Visible = true;
            _xAxisAutoCheckBox.Visible = true;
        }

        #region Initializing Params

        /// <summary>
        ///   Initialize parameters
        /// </summary>
        /// <returns> Initialized parameters </returns>
        private ChartDisplayParams[] InitializeParams()
        {
            // Two entries: index 0 for the raster plot and index 1 for the spike detection rate
            // chart, each built by the ChartDisplayParams constructor with its index. The tab
            // pages run in the other order: the spike detection rate page is tab 0 and the raster
            // plot tab 1.
            const int NUM_TABS = 2;

            // Create parameter instances
            var chartDisplayParams = new ChartDisplayParams[NUM_TABS];
            for (var i = 0; i < NUM_TABS; i++)
            {
                chartDisplayParams[i] = new ChartDisplayParams(i);
            }

            return chartDisplayParams;
        }

        #endregion

        #region Store Parameters

        /// <summary>
        ///   Store the parameters.
        /// </summary>
        private void StoreParams()
        {
            #region Tab1 - Raster Plot

            // Re-reads the shared array, so writes always land in DataManager's objects, even
            // after Set Default left a fresh array in m_params.
            m_params = DataManager.Instance.ChartDisplayParamsList;

            // Raster mark type
            m_params[0].RasterMarkerType = GetRasterMarkerType();

            // Raster level Max
            m_params[0].RasterLevelMax = m_rasterLevelMax;

            // Raster plot background color
            m_params[0].BgColor = GetColorByName(_bgColorBox.Text);

            // Axis range
            m_params[0].XMin = DateTimeConverter.oaDateStringToMsec(_xAxisMinBox.Text);
            // Both X values go through the date converter. An unparsable box throws here, and the
            // OK handler catches it.
            m_params[0].XMax = DateTimeConverter.oaDateStringToMsec(_xAxisMaxBox.Text);
            m_params[0].YMin = double.Parse(_yAxisMinBox.Text);
            m_params[0].YMax = double.Parse(_yAxisMaxBox.Text);
            m_params[0].XAutoScale = _xAxisAutoCheckBox.Checked;
            // Auto flags are stored even where min and max were not validated, because the checks
            // skip ranges under Auto.
            m_params[0].YAutoScale = _yAxisAutoCheckBox.Checked;
            
            // Axis lable font
            m_params[0].XTitleFont = m_xTitleFont;
            m_params[0].YTitleFont = m_yTitleFont;
            m_params[0].XLabelFont = m_xLabelFont;
            m_params[0].YLabelFont = m_yLabelFont;

            #endregion

            #region Tab2 - Spike Detection Rate

            // Series chart type
            m_params[1].ChartType = GetSeriesChartType();

            // Chart style
            m_params[1].LineColor = GetColorByName(_lineColorBox2.Text);
            // Width combos are parsed from their text: line width as int, column width as double.
            // A combo with empty text throws, and the OK handler reports it.
            m_params[1].LineWidth = int.Parse(_lineWidthBox2.Text);
            m_params[1].ColomnColor = GetColorByName(_colomnColorBox2.Text);
            m_params[1].ColomnWidth = double.Parse(_colomnWidthBox2.Text);
            m_params[1].BgColor = GetColorByName(_bgColorBox2.Text);

            // Axis range
            m_params[1].XMin = DateTimeConverter.oaDateStringToMsec(_xAxisMinBox.Text);
            // The second chart reuses the shared X range boxes and X Auto flag, so both charts
            // store the same X settings.
            m_params[1].XMax = DateTimeConverter.oaDateStringToMsec(_xAxisMaxBox.Text);
            m_params[1].YMin = double.Parse(_yAxisMinBox2.Text);
            m_params[1].YMax = double.Parse(_yAxisMaxBox2.Text);
            m_params[1].XAutoScale = _xAxisAutoCheckBox.Checked;
            m_params[1].YAutoScale = _yAxisAutoCheckBox2.Checked;

            // Axis lable font
            m_params[1].XTitleFont = m_xTitleFont;
            // X title and label fonts are shared with the raster plot; only the Y fonts differ per
            // chart.
            m_params[1].YTitleFont = m_yTitleFont2;
            m_params[1].XLabelFont = m_xLabelFont;
            m_params[1].YLabelFont = m_yLabelFont2;

            #endregion

            #region Burst Extraction

            // Writes go to the shared extractor, replacing any reset instance held in the field.
            m_burstEventExtractor = DataManager.Instance.BurstEventExtractor;

            // Burst event extraction mode
            m_burstEventExtractor.BurstEventExtractionMode = (BurstEventExtractionMode)_centerModeBox.SelectedIndex;

            // X centering duration (checked as the Enter key does)
            _exportRangeBox_PreviewKeyDown(_exportRangeBox, new PreviewKeyDownEventArgs(Keys.Return));
            // m_halfDuration now holds the value clamped from the box text by the synthetic Return
            // above. So text that was typed but never confirmed is still rounded to the bin width
            // and limited before it is stored.
            m_burstEventExtractor.HalfDuration = m_halfDuration;

            // Raster channel display mode
            var mode = _rasterCahnnelCheckBox.Checked ? RasterChannelDisplayMode.DataChannelOnly : RasterChannelDisplayMode.All;
            // The redraw flag is raised only when the new mode differs from the stored one. The
            // comparison is made before the new mode is written.
            if (m_params[0].RasterChannelDisplayMode != mode)
            {
                m_isRasterPlotRedrawn = true;
            }
            m_params[0].RasterChannelDisplayMode = mode;

            #endregion

            // Store batch export parameters
            StoreBatchExportParams();
        }

        /// <summary>
        ///   Store the batch export parameters.
        /// </summary>
        private void StoreBatchExportParams()
        {
            // Writes into the shared instance in place. LoadBatchExportParams created it when it
            // was missing.
            BatchExportManager bem = DataManager.Instance.BatchExportManager;

            // Export trace
            if (_singleBtn.Checked)
            {
                // If none of the three buttons is checked, no branch runs and the stored mode
                // keeps its old value. The image format below follows the same rule.
                bem.ExportTraceMode = ExportTraceMode.Single;
            }
            else if (_allInEachBtn.Checked)
            {
                bem.ExportTraceMode = ExportTraceMode.AllInEach;
            }
            else if (_allInOneBtn.Checked)
            {
                bem.ExportTraceMode = ExportTraceMode.AllInOne;
            }

            // Save Chart Image
            if (_emfBtn.Checked)
            {
                bem.ImageFormat = "emf";
            }
            else if (_bmpBtn.Checked)
            {
                bem.ImageFormat = "bmp";
            }
            else if (_pngBtn.Checked)
            {
                bem.ImageFormat = "png";
            }
            // Postfixes are stored as typed, including empty ones for unchecked items.
            bem.IsChartImageSaved = _spikeEventsCheckBox.Checked;
            bem.ChartImagePostfix = _spikeEventsTextBox.Text;

            // Save chart data as CSV
            bem.IsASDRSaved = _chartCheckBox.Checked;
            bem.AsdrPostfix = _chartTextBox.Text;

            // Save burst data as CSV
            bem.IsBurstTraceSaved = _burstCheckBox.Checked;
            bem.BurstTracePostfix = _burstTextBox.Text;

            // Save summary values as CSV
            bem.IsSummaryResultsSaved = _summaryCheckBox.Checked;
            bem.SummaryResultsPostfix = _summaryTextBox.Text;

            // Save individual values as CSV
            bem.IsIndividualResultsSaved = _individualCheckBox.Checked;
            bem.IndividualResultsPostfix = _individualTextBox.Text;

            // Save details as CSV
            bem.IsDetailsSaved = _detailsCheckBox.Checked;
            bem.DetailPostfix = _detailsTextBox.Text;
        }

        #endregion

        #region Raster Marker

        /// <summary>
        ///   Set the raster marker type radio button.
        /// </summary>
        /// <param name="rasterMarkerType"> Raster marker type </param>
        private void SetRasterMarkerType(RasterMarkerType rasterMarkerType)
        {
            // Set radio button
            if (rasterMarkerType == RasterMarkerType.Grayscale)
            {
                // Any marker type other than Grayscale or Color, Black included, selects the
                // default button.
                _grayscaleRadioButton.Checked = true;
            }
            else if (rasterMarkerType == RasterMarkerType.Color)
            {
                _colorRadioButton.Checked = true;
            }
            else
            {
                _defaultRadioButton.Checked = true;
            }
        }

        /// <summary>
        ///   Return the current raster marker type radio button value.
        /// </summary>
        /// <returns> </returns>
        private RasterMarkerType GetRasterMarkerType()
        {
            // Stops at the first checked radio button in the group. If none is checked, the loop
            // ends on the last control added, which InitializeComponent makes the grayscale
            // button, so Grayscale is returned.
            Control control = null;
            int i;
            for (i = 0; i < _markerPresentationGroup.Controls.Count; i++)
            {
                control = _markerPresentationGroup.Controls[i];
                if (control is RadioButton && ((RadioButton)control).Checked)
                {
                    break;
                }
            }

            RasterMarkerType rasterMarkerType;
            // The button is identified by the name constants assigned in InitializeComponent. Any
            // other checked button, meaning the default one, maps to Black.
            if (control.Name == GRAYSCALE_RADIO_BUTTON_NAME)
            {
                rasterMarkerType = RasterMarkerType.Grayscale;
            }
            else if (control.Name == COLOR_RADIO_BUTTON_NAME)
            {
                rasterMarkerType = RasterMarkerType.Color;
            }
            else
            {
                rasterMarkerType = RasterMarkerType.Black;
            }
            return rasterMarkerType;
        }

        #endregion

        #region Series Chart Type

        /// <summary>
        ///   Set the series chart type radio button.
        /// </summary>
        /// <param name="seriesChartType"> Series chart type </param>
        private void SetSeriesChartType(SeriesChartType seriesChartType)
        {
            // Set radio button
            if (seriesChartType == SeriesChartType.Line)
            {
                // Anything other than Line or Column falls back to the line button, so only these
                // two chart types round-trip through the dialog.
                _lineCheckBox.Checked = true;
            }
            else if (seriesChartType == SeriesChartType.Column)
            {
                _colomnCheckBox.Checked = true;
            }
            else
            {
                _lineCheckBox.Checked = true;
            }
        }

        /// <summary>
        ///   Return the current series chart type radio button value.
        /// </summary>
        /// <returns> </returns>
        private SeriesChartType GetSeriesChartType()
        {
            Control control = null;
            int i;
            // Same scan as GetRasterMarkerType. With neither button checked, the loop ends on the
            // column button, the last one added, so Column is returned.
            for (i = 0; i < _chartTypeGroup.Controls.Count; i++)
            {
                control = _chartTypeGroup.Controls[i];
                if (control is RadioButton && ((RadioButton)control).Checked)
                {
                    break;
                }
            }

            SeriesChartType seriesChartType;
            // Names are compared with the controls' own Name values, so a rename in the designer
            // keeps this working.
            if (control.Name == _lineCheckBox.Name)
            {
                seriesChartType = SeriesChartType.Line;
            }
            else if (control.Name == _colomnCheckBox.Name)
            {
                seriesChartType = SeriesChartType.Column;
            }
            else
            {
                seriesChartType = SeriesChartType.Line;
            }
            return seriesChartType;
        }

        #endregion

        #region Color

        /// <summary>
        ///   Return the color name of the given color.
        /// </summary>
        /// <param name="color"> Color </param>
        /// <returns> Color name </returns>
        private string GetColorName(Color color)
        {
            try
            {
                // Named colors such as Red keep their name, which matches the combo items. A color
                // whose Name is all hex digits, as for colors built from ARGB values, has its
                // first two characters dropped and the next six converted; for example, a Name of
                // ff0000ff yields 0000ff. A conversion that throws gives White.
                if (CheckHexString(color.Name))
                {
                    color = ColorTranslator.FromHtml("0x" + color.Name.Substring(2, 6));
                }
            }
            catch (Exception)
            {
                color = Color.White;
            }
            return color.Name;
        }

        /// <summary>
        ///   Check whether the given string is hex or not.
        /// </summary>
        /// <param name="str"> Input string </param>
        /// <returns> True when the given string is hex, false otherwise. </returns>
        private bool CheckHexString(string str)
        {
            // Null or empty strings count as not hex. Uri.IsHexDigit accepts 0-9, a-f and A-F, so
            // a name such as Red fails on its first character.
            if (string.IsNullOrEmpty(str)) return false;
            foreach (var c in str)
            {
                if (!Uri.IsHexDigit(c)) return false;
            }
            return true;
        }

        /// <summary>
        ///   Return the color of the given color name.
        /// </summary>
        /// <param name="colorName"> Color name </param>
        /// <returns> Color </returns>
        private Color GetColorByName(string colorName)
        {
            // ColorTranslator.FromHtml accepts known names such as Red as well as #rrggbb strings.
            // All the combo items are known names.
            return ColorTranslator.FromHtml(colorName);
        }

        #endregion

        #region Check X and Y Axis Ranges

        /// <summary>
        ///   Verify the x and y axis values
        /// </summary>
        /// <returns> True when no invalid input found, false otherwise </returns>
        private bool CheckAxisMinAndMaxVals()
        {
            // Get values
            var xMin = DateTimeConverter.oaDateStringToMsec(_xAxisMinBox.Text);
            // All six values are parsed even where Auto is on. Unparsable text in a disabled box
            // therefore still throws, and the OK handler shows its generic message.
            var xMax = DateTimeConverter.oaDateStringToMsec(_xAxisMaxBox.Text);
            var yMin = double.Parse(_yAxisMinBox.Text);
            var yMax = double.Parse(_yAxisMaxBox.Text);
            var yMin2 = double.Parse(_yAxisMinBox2.Text);
            var yMax2 = double.Parse(_yAxisMaxBox2.Text);

            // Ranges are checked only where Auto is off. X must satisfy min < max within the trace
            // limits; without input data both limits are 0, so any positive maximum is rejected.
            // The raster Y range may be a single value, such as 3 and 3, when data-containing
            // channels only is checked, and must strictly increase otherwise. The second chart's Y
            // range must always strictly increase.
            if ((!_xAxisAutoCheckBox.Checked && xMin >= xMax)
                || !_xAxisAutoCheckBox.Checked && xMin < m_xMinLimit
                || !_xAxisAutoCheckBox.Checked && xMax > m_xMaxLimit
                || !_yAxisAutoCheckBox.Checked && (_rasterCahnnelCheckBox.Checked ? yMin > yMax : yMin >= yMax)
                || !_yAxisAutoCheckBox2.Checked && yMin2 >= yMax2)
            {
                // Inform the errors to the users.
                Utilities.ShowErrorMessage("There are invalid axis range values.");

                // Return
                return false;
            }

            // Return
            return true;
        }

        #endregion

        #region Batch Export

        /// <summary>
        ///   Verify the parameters the batch export items.
        /// </summary>
        /// <returns> True when no invalid input found, false otherwise </returns>
        private bool CheckBatchExportParams()
        {
            // A checked item with an empty postfix fails. Unchecked items may leave their postfix
            // empty.
            if ((_spikeEventsCheckBox.Checked && String.IsNullOrEmpty(_spikeEventsTextBox.Text))
                || (_chartCheckBox.Checked && String.IsNullOrEmpty(_chartTextBox.Text))
                || (_burstCheckBox.Checked && String.IsNullOrEmpty(_burstTextBox.Text))
                || (_summaryCheckBox.Checked && String.IsNullOrEmpty(_summaryTextBox.Text))
                || (_individualCheckBox.Checked && String.IsNullOrEmpty(_individualTextBox.Text))
                || (_detailsCheckBox.Checked && String.IsNullOrEmpty(_detailsTextBox.Text)))
            {
                // Inform the errors to the users.
                Utilities.ShowErrorMessage(
                    "The selected batch export items must have a postfix text for the file name.");

                // Return
                return false;
            }

            return true;
        }

        /// <summary>
        ///   Triggered when the x centering duration is left.
        /// </summary>
        /// <param name="sender"> The object which fires the event </param>
        /// <param name="e"> The argument which represents the event </param>
        private void _exportRangeBox_Leave(object sender, EventArgs e)
        {
            // Same rule as the raster level Leave handler, but with int.Parse. Text equal to
            // m_halfDuration clears the tint, a different number is left untouched, and unparsable
            // text is replaced by m_halfDuration in four-digit form.
            try
            {
                if ((double.IsNaN(m_halfDuration) && _exportRangeBox.Text == "")
                    || m_halfDuration == int.Parse(_exportRangeBox.Text))
                {
                    _exportRangeBox.BackColor = Color.White;
                }
            }
            catch (Exception)
            {
                _exportRangeBox.Text = m_halfDuration.ToString("d4");
                _exportRangeBox.BackColor = Color.White;
            }
        }

        /// <summary>
        ///   Handle the PreviewKeyDown action of the x centering duration
        ///   text box.
        /// </summary>
        /// <param name="sender"> Sender object </param>
        /// <param name="e"> Event object </param>
        private void _exportRangeBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Also called from StoreParams with a synthetic Return, so focus moves to the label
            // even when OK is pressed.
            if (e.KeyCode == Keys.Return)
            {
                // Get bin width
                var binWidth = m_mainForm.SettingsForm.BinWidth;

                // Get the maximum value of the half range of raster plot.
                int maximum;
                // BinWidth must be nonzero, because the integer divisions below would throw.
                // Without input data, the upper bound is the fixed MAX_HALF_DURATION.
                if (DataManager.Instance.InputData == null)
                {
                    maximum = MAX_HALF_DURATION; // Default value
                }
                else
                {
                    // The bound is half the trace duration, truncated to a whole number of bins.
                    // Duration 1000 with bin width 30 gives 1000 / 2.0 / 30 = 16.67, truncated to
                    // 16, times 30 = 480.
                    maximum = (int)(DataManager.Instance.InputData.DataParameters.TraceDuration / 2.0 / binWidth) * binWidth;
                }

                // Get the input value
                int inputValue;
                // Text that is not an int keeps the last confirmed half duration.
                if (!int.TryParse(_exportRangeBox.Text, out inputValue))
                {
                    inputValue = m_halfDuration;
                }

                // Shift input value to an integral multiple of binWidth.
                inputValue = inputValue / binWidth * binWidth;

                // Verify the input data
                if (inputValue >= binWidth && inputValue <= maximum)
                {
                    // Accept the value within the range.
                    m_halfDuration = inputValue;
                }
                else if (inputValue < binWidth)
                {
                    // The input was first rounded down to a bin multiple by integer division. With
                    // bin width 10: 123 becomes 120 and is kept if within the bound; 7 becomes 0,
                    // is below one bin and is stored as 0; 800 against a bound of 500 becomes 500;
                    // -15 becomes -10 and then 0.
                    m_halfDuration = 0;
                }
                else if (inputValue > maximum)
                {
                    m_halfDuration = maximum;
                }
                else
                {
                    throw new MCBAException("Invalid input value.");
                }

                // Update current settings
                _exportRangeBox.Text = m_halfDuration.ToString("d4");
                // The text is rewritten in four-digit form, so 120 shows as 0120, the tint is
                // cleared, and focus then moves to the label.
                _exportRangeBox.BackColor = Color.White;

                // Set focus
                _exportRangeLabel.Focus();
            }
        }

        #endregion

        #endregion

        #region Windows Form Designer generated code

        private IContainer components;
        /// <summary>
        /// Controls created and laid out in InitializeComponent. Several handlers find them by
        /// their Name strings, so names set there must match the switch cases and constants above.
        /// </summary>
        private Button _okButton;
        private Button _cancelButton;
        /// <summary>
        /// These two are RadioButtons in _chartTypeGroup, so checking one clears the other.
        /// SetSeriesChartType sets them and GetSeriesChartType reads them.
        /// </summary>
        private RadioButton _colomnCheckBox;
        private RadioButton _lineCheckBox;
        /// <summary>
        /// Color combos use DropDownList style with fixed named colors. Their text is either an
        /// item name or empty, and GetColorByName converts it.
        /// </summary>
        private ComboBox _bgColorBox2;
        private Label _bgColorLabel2;
        /// <summary>
        /// _colomnWidthBox2 lists 0.1 to 1 and is parsed as double; _lineWidthBox2 lists 1 to 10
        /// and is parsed as int.
        /// </summary>
        private ComboBox _colomnWidthBox2;
        private ComboBox _colomnColorBox2;
        private Label _columnWidthLabel2;
        private Label _columnColorLabel2;
        private ComboBox _lineWidthBox2;
        private ComboBox _lineColorBox2;
        private Label _lineWidthLabel2;
        private Label _lineColorLabel2;
        private GroupBox _chartTypeGroup;
        private GroupBox _axisLabelGroup2;
        private Label _yLabelFontLabel2;
        private Button _yAxisLabelFontButton2;
        private Label _yAxisLabelSettingLabel2;
        private GroupBox _axisTitleGroup2;
        private Label _yTitleFontLabel2;
        private Button _yAxisTitleFontButton2;
        private Label _yAxisTitleLabel2;
        private GroupBox _axisRangeGroup2;
        private TextBox _yAxisMaxBox2;
        private TextBox _yAxisMinBox2;
        private CheckBox _yAxisAutoCheckBox2;
        private Label _yAxisMaxLabel2;
        private Label _yAxisMinLabel2;
        private Label _yAxisRangeLabel2;
        /// <summary>
        /// Pages are added in the order spike detection rate chart, raster plot, batch export,
        /// giving tab indices 0, 1 and 2. SetControlAppearance and the constructor's tab argument
        /// depend on this order.
        /// </summary>
        private TabControl _preferencesTab;
        private TabPage tabPage2;
        private TabPage tabPage1;
        private ComboBox _bgColorBox;
        private Label _bgColorLabel;
        /// <summary>
        /// Holds the color, default and grayscale buttons in that order. The order decides
        /// GetRasterMarkerType's result when none is checked.
        /// </summary>
        private GroupBox _markerPresentationGroup;
        private RadioButton _colorRadioButton;
        private RadioButton _defaultRadioButton;
        private RadioButton _grayscaleRadioButton;
        private GroupBox _axisLabelGroup;
        private Label _yLabelFontLabel;
        private Label _xLabelFontLabel;
        private Button _yAxisLabelFontButton;
        private Label _yAxisLabelSettingLabel;
        private Button _xAxisLabelFontButton;
        private Label _xAxisLabelSettingLabel;
        private GroupBox _axisRangeGroup;
        private TextBox _yAxisMaxBox;
        private TextBox _yAxisMinBox;
        /// <summary>
        /// Checked by the designer with its Y boxes disabled. The CheckedChanged handler keeps the
        /// boxes' enabled state opposite to the check.
        /// </summary>
        private CheckBox _yAxisAutoCheckBox;
        private Label _yAxisMaxLabel;
        private Label _yAxisMinLabel;
        private Label _yAxisRangeLabel;
        /// <summary>
        /// The X range boxes, their labels and the X Auto box are added to the form itself rather
        /// than to a page, so one set serves both chart pages.
        /// </summary>
        private TextBox _xAxisMaxBox;
        private TextBox _xAxisMinBox;
        private CheckBox _xAxisAutoCheckBox;
        private Label _xAxisMaxLabel;
        private Label _xAxisMinLabel;
        private Label _xAxisRangeLabel;
        private GroupBox _axisTitleGroup;
        private Label _yTitleFontLabel;
        private Label _xTitleFontLabel;
        private Button _yAxisTitleFontButton;
        private Label _yAxisTitleLabel;
        private Button _xAxisTitleFontButton;
        private Label _xAxisTitleLabel;
        private Button _setDefaultButton;
        /// <summary>
        /// Wired to the shared Enter tint, the digit filter, the Leave restore and the Return clamp
        /// to 1 through 9999.
        /// </summary>
        private TextBox _rasterLevelMaxBox;
        private Label _rasterLevelMaxLabel;
        private Label _exportRangeLabel;
        /// <summary>
        /// Uses the same Enter and KeyPress handlers as the raster level box, with its own Leave
        /// and Return handlers based on bin width.
        /// </summary>
        private TextBox _exportRangeBox;
        private GroupBox _burstExtractionGroup;
        private ComboBox _centerModeBox;
        private Label _centerModeLabel;
        /// <summary>
        /// Starts checked in the designer. LoadParams sets it from the stored raster channel
        /// display mode, and CheckAxisMinAndMaxVals reads it to allow a single-value raster Y
        /// range.
        /// </summary>
        private CheckBox _rasterCahnnelCheckBox;
        private TabPage tabPage3;
        /// <summary>
        /// Export trace mode buttons. LoadBatchExportParams checks one of them, and
        /// StoreBatchExportParams maps the checked one back to a mode.
        /// </summary>
        private GroupBox _exportTraceGroup;
        private RadioButton _allInOneBtn;
        private RadioButton _allInEachBtn;
        private RadioButton _singleBtn;
        private GroupBox _informationCSVGroup;
        private TextBox _detailsTextBox;
        private TextBox _individualTextBox;
        private TextBox _summaryTextBox;
        private CheckBox _detailsCheckBox;
        private CheckBox _individualCheckBox;
        private CheckBox _summaryCheckBox;
        private GroupBox _chartCSVGroup;
        private TextBox _burstTextBox;
        private TextBox _chartTextBox;
        private CheckBox _burstCheckBox;
        private CheckBox _chartCheckBox;
        /// <summary>
        /// The spike events check box and text box here are bound to the chart image saved flag and
        /// postfix, beside the emf, bmp and png format buttons.
        /// </summary>
        private GroupBox _chartImageGroup;
        private TextBox _spikeEventsTextBox;
        private CheckBox _spikeEventsCheckBox;
        private RadioButton _pngBtn;
        private RadioButton _bmpBtn;
        private RadioButton _emfBtn;
        private Label label1;

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"> true if managed resources should be disposed </param>
        protected override void Dispose(bool disposing)
        {
            // The component container, when set, is disposed before the base form disposal, which
            // also disposes the form's child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///   Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ChartPropertiesDialog));
            _okButton = new Button();
            _cancelButton = new Button();
            _axisRangeGroup2 = new GroupBox();
            _yAxisMaxBox2 = new TextBox();
            _yAxisMinBox2 = new TextBox();
            _yAxisAutoCheckBox2 = new CheckBox();
            _yAxisMaxLabel2 = new Label();
            _yAxisMinLabel2 = new Label();
            _yAxisRangeLabel2 = new Label();
            _bgColorBox2 = new ComboBox();
            _chartTypeGroup = new GroupBox();
            _lineCheckBox = new RadioButton();
            _colomnCheckBox = new RadioButton();
            _axisLabelGroup2 = new GroupBox();
            _yLabelFontLabel2 = new Label();
            _yAxisLabelFontButton2 = new Button();
            _yAxisLabelSettingLabel2 = new Label();
            _lineWidthBox2 = new ComboBox();
            _axisTitleGroup2 = new GroupBox();
            _yTitleFontLabel2 = new Label();
            _yAxisTitleFontButton2 = new Button();
            _yAxisTitleLabel2 = new Label();
            _lineColorBox2 = new ComboBox();
            _columnWidthLabel2 = new Label();
            _bgColorLabel2 = new Label();
            _columnColorLabel2 = new Label();
            _lineWidthLabel2 = new Label();
            _lineColorLabel2 = new Label();
            _colomnColorBox2 = new ComboBox();
            _colomnWidthBox2 = new ComboBox();
            _preferencesTab = new TabControl();
            tabPage1 = new TabPage();
            _burstExtractionGroup = new GroupBox();
            _centerModeBox = new ComboBox();
            _centerModeLabel = new Label();
            _exportRangeBox = new TextBox();
            _exportRangeLabel = new Label();
            tabPage2 = new TabPage();
            _rasterLevelMaxBox = new TextBox();
            _rasterLevelMaxLabel = new Label();
            _bgColorBox = new ComboBox();
            _bgColorLabel = new Label();
            _markerPresentationGroup = new GroupBox();
            _colorRadioButton = new RadioButton();
            _defaultRadioButton = new RadioButton();
            _grayscaleRadioButton = new RadioButton();
            _axisLabelGroup = new GroupBox();
            _yLabelFontLabel = new Label();
            _xLabelFontLabel = new Label();
            _yAxisLabelFontButton = new Button();
            _yAxisLabelSettingLabel = new Label();
            _xAxisLabelFontButton = new Button();
            _xAxisLabelSettingLabel = new Label();
            _axisRangeGroup = new GroupBox();
            _rasterCahnnelCheckBox = new CheckBox();
            _yAxisMaxBox = new TextBox();
            _yAxisMinBox = new TextBox();
            _yAxisAutoCheckBox = new CheckBox();
            _yAxisMaxLabel = new Label();
            _yAxisMinLabel = new Label();
            _yAxisRangeLabel = new Label();
            _axisTitleGroup = new GroupBox();
            _yTitleFontLabel = new Label();
            _xTitleFontLabel = new Label();
            _yAxisTitleFontButton = new Button();
            _yAxisTitleLabel = new Label();
            _xAxisTitleFontButton = new Button();
            _xAxisTitleLabel = new Label();
            tabPage3 = new TabPage();
            _informationCSVGroup = new GroupBox();
            _detailsTextBox = new TextBox();
            _individualTextBox = new TextBox();
            _summaryTextBox = new TextBox();
            _detailsCheckBox = new CheckBox();
            _individualCheckBox = new CheckBox();
            _summaryCheckBox = new CheckBox();
            _chartCSVGroup = new GroupBox();
            _burstTextBox = new TextBox();
            _chartTextBox = new TextBox();
            _burstCheckBox = new CheckBox();
            _chartCheckBox = new CheckBox();
            _chartImageGroup = new GroupBox();
            _spikeEventsTextBox = new TextBox();
            _spikeEventsCheckBox = new CheckBox();
            _pngBtn = new RadioButton();
            _bmpBtn = new RadioButton();
            _emfBtn = new RadioButton();
            label1 = new Label();
            _exportTraceGroup = new GroupBox();
            _allInOneBtn = new RadioButton();
            _allInEachBtn = new RadioButton();
            _singleBtn = new RadioButton();
            _xAxisMaxBox = new TextBox();
            _xAxisMinBox = new TextBox();
            _xAxisAutoCheckBox = new CheckBox();
            _xAxisMaxLabel = new Label();
            _xAxisMinLabel = new Label();
            _xAxisRangeLabel = new Label();
            _setDefaultButton = new Button();
            _axisRangeGroup2.SuspendLayout();
            _chartTypeGroup.SuspendLayout();
            _axisLabelGroup2.SuspendLayout();
            _axisTitleGroup2.SuspendLayout();
            _preferencesTab.SuspendLayout();
            tabPage1.SuspendLayout();
            _burstExtractionGroup.SuspendLayout();
            tabPage2.SuspendLayout();
            _markerPresentationGroup.SuspendLayout();
            _axisLabelGroup.SuspendLayout();
            _axisRangeGroup.SuspendLayout();
            _axisTitleGroup.SuspendLayout();
            tabPage3.SuspendLayout();
            _informationCSVGroup.SuspendLayout();
            _chartCSVGroup.SuspendLayout();
            _chartImageGroup.SuspendLayout();
            _exportTraceGroup.SuspendLayout();
            SuspendLayout();
            // 
            // _okButton
            // 
            _okButton.Location = new Point(296, 403);
            _okButton.Name = "_okButton";
            _okButton.Size = new Size(80, 23);
            _okButton.TabIndex = 24;
            _okButton.Text = "&OK";
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += _okButton_Click;
            // 
            // _cancelButton
            // 
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Location = new Point(390, 403);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new Size(80, 23);
            _cancelButton.TabIndex = 25;
            _cancelButton.Text = "&Cancel";
            _cancelButton.UseVisualStyleBackColor = true;
            // 
            // _axisRangeGroup2
            // 
            _axisRangeGroup2.Controls.Add(_yAxisMaxBox2);
            _axisRangeGroup2.Controls.Add(_yAxisMinBox2);
            _axisRangeGroup2.Controls.Add(_yAxisAutoCheckBox2);
            _axisRangeGroup2.Controls.Add(_yAxisMaxLabel2);
            _axisRangeGroup2.Controls.Add(_yAxisMinLabel2);
            _axisRangeGroup2.Controls.Add(_yAxisRangeLabel2);
            _axisRangeGroup2.Location = new Point(18, 254);
            _axisRangeGroup2.Name = "_axisRangeGroup2";
            _axisRangeGroup2.Size = new Size(437, 56);
            _axisRangeGroup2.TabIndex = 10;
            _axisRangeGroup2.TabStop = false;
            _axisRangeGroup2.Text = "Axis Range";
            // 
            // _yAxisMaxBox2
            // 
            _yAxisMaxBox2.Enabled = false;
            _yAxisMaxBox2.Location = new Point(271, 22);
            _yAxisMaxBox2.Name = "_yAxisMaxBox2";
            _yAxisMaxBox2.Size = new Size(96, 19);
            _yAxisMaxBox2.TabIndex = 11;
            _yAxisMaxBox2.TextAlign = HorizontalAlignment.Right;
            _yAxisMaxBox2.KeyPress += _yAxisBox_KeyPress;
            _yAxisMaxBox2.PreviewKeyDown += _axisBox_PreviewKeyDown;
            // 
            // _yAxisMinBox2
            // 
            _yAxisMinBox2.Enabled = false;
            _yAxisMinBox2.Location = new Point(126, 22);
            _yAxisMinBox2.Name = "_yAxisMinBox2";
            _yAxisMinBox2.Size = new Size(96, 19);
            _yAxisMinBox2.TabIndex = 10;
            _yAxisMinBox2.TextAlign = HorizontalAlignment.Right;
            _yAxisMinBox2.KeyPress += _yAxisBox_KeyPress;
            _yAxisMinBox2.PreviewKeyDown += _axisBox_PreviewKeyDown;
            // 
            // _yAxisAutoCheckBox2
            // 
            _yAxisAutoCheckBox2.AutoSize = true;
            _yAxisAutoCheckBox2.Checked = true;
            _yAxisAutoCheckBox2.CheckState = CheckState.Checked;
            _yAxisAutoCheckBox2.Location = new Point(382, 24);
            _yAxisAutoCheckBox2.Name = "_yAxisAutoCheckBox2";
            _yAxisAutoCheckBox2.Size = new Size(48, 16);
            _yAxisAutoCheckBox2.TabIndex = 12;
            _yAxisAutoCheckBox2.Text = "Auto";
            _yAxisAutoCheckBox2.UseVisualStyleBackColor = true;
            _yAxisAutoCheckBox2.CheckedChanged += _yAxisAutoCheckBox2_CheckedChanged;
            // 
            // _yAxisMaxLabel2
            // 
            _yAxisMaxLabel2.AutoSize = true;
            _yAxisMaxLabel2.Location = new Point(237, 25);
            _yAxisMaxLabel2.Name = "_yAxisMaxLabel2";
            _yAxisMaxLabel2.Size = new Size(28, 12);
            _yAxisMaxLabel2.TabIndex = 57;
            _yAxisMaxLabel2.Text = "Max:";
            // 
            // _yAxisMinLabel2
            // 
            _yAxisMinLabel2.AutoSize = true;
            _yAxisMinLabel2.Location = new Point(95, 25);
            _yAxisMinLabel2.Name = "_yAxisMinLabel2";
            _yAxisMinLabel2.Size = new Size(25, 12);
            _yAxisMinLabel2.TabIndex = 55;
            _yAxisMinLabel2.Text = "Min:";
            // 
            // _yAxisRangeLabel2
            // 
            _yAxisRangeLabel2.AutoSize = true;
            _yAxisRangeLabel2.Location = new Point(11, 25);
            _yAxisRangeLabel2.Name = "_yAxisRangeLabel2";
            _yAxisRangeLabel2.Size = new Size(75, 12);
            _yAxisRangeLabel2.TabIndex = 54;
            _yAxisRangeLabel2.Text = "Y Axis Range";
            // 
            // _bgColorBox2
            // 
            _bgColorBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            _bgColorBox2.FormattingEnabled = true;
            _bgColorBox2.Items.AddRange(new object[] { "Black", "White", "Red", "Green", "Blue", "Yellow" });
            _bgColorBox2.Location = new Point(95, 208);
            _bgColorBox2.Name = "_bgColorBox2";
            _bgColorBox2.Size = new Size(104, 20);
            _bgColorBox2.TabIndex = 5;
            // 
            // _chartTypeGroup
            // 
            _chartTypeGroup.Controls.Add(_lineCheckBox);
            _chartTypeGroup.Controls.Add(_colomnCheckBox);
            _chartTypeGroup.Location = new Point(18, 15);
            _chartTypeGroup.Name = "_chartTypeGroup";
            _chartTypeGroup.Size = new Size(157, 56);
            _chartTypeGroup.TabIndex = 0;
            _chartTypeGroup.TabStop = false;
            _chartTypeGroup.Text = "Chart Type";
            // 
            // _lineCheckBox
            // 
            _lineCheckBox.AutoSize = true;
            _lineCheckBox.Location = new Point(15, 22);
            _lineCheckBox.Name = "_lineCheckBox";
            _lineCheckBox.Size = new Size(44, 16);
            _lineCheckBox.TabIndex = 35;
            _lineCheckBox.Text = "Line";
            _lineCheckBox.UseVisualStyleBackColor = true;
            // 
            // _colomnCheckBox
            // 
            _colomnCheckBox.AutoSize = true;
            _colomnCheckBox.Location = new Point(77, 22);
            _colomnCheckBox.Name = "_colomnCheckBox";
            _colomnCheckBox.Size = new Size(61, 16);
            _colomnCheckBox.TabIndex = 36;
            _colomnCheckBox.Text = "Column";
            _colomnCheckBox.UseVisualStyleBackColor = true;
            // 
            // _axisLabelGroup2
            // 
            _axisLabelGroup2.Controls.Add(_yLabelFontLabel2);
            _axisLabelGroup2.Controls.Add(_yAxisLabelFontButton2);
            _axisLabelGroup2.Controls.Add(_yAxisLabelSettingLabel2);
            _axisLabelGroup2.Location = new Point(221, 85);
            _axisLabelGroup2.Name = "_axisLabelGroup2";
            _axisLabelGroup2.Size = new Size(234, 57);
            _axisLabelGroup2.TabIndex = 8;
            _axisLabelGroup2.TabStop = false;
            _axisLabelGroup2.Text = "Axis Label Font";
            // 
            // _yLabelFontLabel2
            // 
            _yLabelFontLabel2.AutoSize = true;
            _yLabelFontLabel2.Location = new Point(31, 42);
            _yLabelFontLabel2.Name = "_yLabelFontLabel2";
            _yLabelFontLabel2.Size = new Size(0, 12);
            _yLabelFontLabel2.TabIndex = 72;
            // 
            // _yAxisLabelFontButton2
            // 
            _yAxisLabelFontButton2.Location = new Point(154, 21);
            _yAxisLabelFontButton2.Name = "_yAxisLabelFontButton2";
            _yAxisLabelFontButton2.Size = new Size(50, 24);
            _yAxisLabelFontButton2.TabIndex = 7;
            _yAxisLabelFontButton2.Text = "Font...";
            _yAxisLabelFontButton2.UseVisualStyleBackColor = true;
            _yAxisLabelFontButton2.Click += _FontSettingsButton_Click;
            // 
            // _yAxisLabelSettingLabel2
            // 
            _yAxisLabelSettingLabel2.AutoSize = true;
            _yAxisLabelSettingLabel2.Location = new Point(11, 24);
            _yAxisLabelSettingLabel2.Name = "_yAxisLabelSettingLabel2";
            _yAxisLabelSettingLabel2.Size = new Size(139, 12);
            _yAxisLabelSettingLabel2.TabIndex = 71;
            _yAxisLabelSettingLabel2.Text = "&Y Axis Label Font Setting:";
            // 
            // _lineWidthBox2
            // 
            _lineWidthBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            _lineWidthBox2.FormattingEnabled = true;
            _lineWidthBox2.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" });
            _lineWidthBox2.Location = new Point(95, 115);
            _lineWidthBox2.Name = "_lineWidthBox2";
            _lineWidthBox2.Size = new Size(104, 20);
            _lineWidthBox2.TabIndex = 2;
            // 
            // _axisTitleGroup2
            // 
            _axisTitleGroup2.Controls.Add(_yTitleFontLabel2);
            _axisTitleGroup2.Controls.Add(_yAxisTitleFontButton2);
            _axisTitleGroup2.Controls.Add(_yAxisTitleLabel2);
            _axisTitleGroup2.Location = new Point(221, 14);
            _axisTitleGroup2.Name = "_axisTitleGroup2";
            _axisTitleGroup2.Size = new Size(234, 57);
            _axisTitleGroup2.TabIndex = 7;
            _axisTitleGroup2.TabStop = false;
            _axisTitleGroup2.Text = "Axis Title Font";
            // 
            // _yTitleFontLabel2
            // 
            _yTitleFontLabel2.AutoSize = true;
            _yTitleFontLabel2.Location = new Point(31, 41);
            _yTitleFontLabel2.Name = "_yTitleFontLabel2";
            _yTitleFontLabel2.Size = new Size(0, 12);
            _yTitleFontLabel2.TabIndex = 65;
            // 
            // _yAxisTitleFontButton2
            // 
            _yAxisTitleFontButton2.Location = new Point(154, 21);
            _yAxisTitleFontButton2.Name = "_yAxisTitleFontButton2";
            _yAxisTitleFontButton2.Size = new Size(50, 24);
            _yAxisTitleFontButton2.TabIndex = 6;
            _yAxisTitleFontButton2.Text = "Font...";
            _yAxisTitleFontButton2.UseVisualStyleBackColor = true;
            _yAxisTitleFontButton2.Click += _FontSettingsButton_Click;
            // 
            // _yAxisTitleLabel2
            // 
            _yAxisTitleLabel2.AutoSize = true;
            _yAxisTitleLabel2.Location = new Point(11, 24);
            _yAxisTitleLabel2.Name = "_yAxisTitleLabel2";
            _yAxisTitleLabel2.Size = new Size(68, 12);
            _yAxisTitleLabel2.TabIndex = 64;
            _yAxisTitleLabel2.Text = "&Y Axis Title:";
            // 
            // _lineColorBox2
            // 
            _lineColorBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            _lineColorBox2.FormattingEnabled = true;
            _lineColorBox2.Items.AddRange(new object[] { "Black", "Red", "Green", "Blue", "Yellow" });
            _lineColorBox2.Location = new Point(95, 84);
            _lineColorBox2.Name = "_lineColorBox2";
            _lineColorBox2.Size = new Size(104, 20);
            _lineColorBox2.TabIndex = 1;
            // 
            // _columnWidthLabel2
            // 
            _columnWidthLabel2.AutoSize = true;
            _columnWidthLabel2.Location = new Point(18, 181);
            _columnWidthLabel2.Name = "_columnWidthLabel2";
            _columnWidthLabel2.Size = new Size(77, 12);
            _columnWidthLabel2.TabIndex = 43;
            _columnWidthLabel2.Text = "Column Width:";
            // 
            // _bgColorLabel2
            // 
            _bgColorLabel2.AutoSize = true;
            _bgColorLabel2.Location = new Point(18, 206);
            _bgColorLabel2.Name = "_bgColorLabel2";
            _bgColorLabel2.Size = new Size(65, 24);
            _bgColorLabel2.TabIndex = 45;
            _bgColorLabel2.Text = "Background\r\nColor";
            // 
            // _columnColorLabel2
            // 
            _columnColorLabel2.AutoSize = true;
            _columnColorLabel2.Location = new Point(18, 149);
            _columnColorLabel2.Name = "_columnColorLabel2";
            _columnColorLabel2.Size = new Size(76, 12);
            _columnColorLabel2.TabIndex = 41;
            _columnColorLabel2.Text = "Column Color:";
            // 
            // _lineWidthLabel2
            // 
            _lineWidthLabel2.AutoSize = true;
            _lineWidthLabel2.Location = new Point(18, 118);
            _lineWidthLabel2.Name = "_lineWidthLabel2";
            _lineWidthLabel2.Size = new Size(60, 12);
            _lineWidthLabel2.TabIndex = 39;
            _lineWidthLabel2.Text = "Line Width:";
            // 
            // _lineColorLabel2
            // 
            _lineColorLabel2.AutoSize = true;
            _lineColorLabel2.Location = new Point(18, 88);
            _lineColorLabel2.Name = "_lineColorLabel2";
            _lineColorLabel2.Size = new Size(59, 12);
            _lineColorLabel2.TabIndex = 37;
            _lineColorLabel2.Text = "Line Color:";
            // 
            // _colomnColorBox2
            // 
            _colomnColorBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            _colomnColorBox2.FormattingEnabled = true;
            _colomnColorBox2.Items.AddRange(new object[] { "Black", "Red", "Green", "Blue", "Yellow" });
            _colomnColorBox2.Location = new Point(95, 146);
            _colomnColorBox2.Name = "_colomnColorBox2";
            _colomnColorBox2.Size = new Size(104, 20);
            _colomnColorBox2.TabIndex = 3;
            // 
            // _colomnWidthBox2
            // 
            _colomnWidthBox2.DropDownStyle = ComboBoxStyle.DropDownList;
            _colomnWidthBox2.FormattingEnabled = true;
            _colomnWidthBox2.Items.AddRange(new object[] { "0.1", "0.2", "0.3", "0.4", "0.5", "0.6", "0.7", "0.8", "0.9", "1" });
            _colomnWidthBox2.Location = new Point(95, 177);
            _colomnWidthBox2.Name = "_colomnWidthBox2";
            _colomnWidthBox2.Size = new Size(104, 20);
            _colomnWidthBox2.TabIndex = 4;
            // 
            // _preferencesTab
            // 
            _preferencesTab.Controls.Add(tabPage1);
            _preferencesTab.Controls.Add(tabPage2);
            _preferencesTab.Controls.Add(tabPage3);
            _preferencesTab.Dock = DockStyle.Top;
            _preferencesTab.Location = new Point(0, 0);
            _preferencesTab.Name = "_preferencesTab";
            _preferencesTab.SelectedIndex = 0;
            _preferencesTab.Size = new Size(481, 353);
            _preferencesTab.TabIndex = 0;
            _preferencesTab.TabStop = false;
            _preferencesTab.SelectedIndexChanged += _preferencesTab_SelectedIndexChanged;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(_burstExtractionGroup);
            tabPage1.Controls.Add(_axisRangeGroup2);
            tabPage1.Controls.Add(_bgColorBox2);
            tabPage1.Controls.Add(_chartTypeGroup);
            tabPage1.Controls.Add(_colomnWidthBox2);
            tabPage1.Controls.Add(_axisLabelGroup2);
            tabPage1.Controls.Add(_colomnColorBox2);
            tabPage1.Controls.Add(_lineWidthBox2);
            tabPage1.Controls.Add(_lineColorLabel2);
            tabPage1.Controls.Add(_axisTitleGroup2);
            tabPage1.Controls.Add(_lineWidthLabel2);
            tabPage1.Controls.Add(_lineColorBox2);
            tabPage1.Controls.Add(_columnColorLabel2);
            tabPage1.Controls.Add(_columnWidthLabel2);
            tabPage1.Controls.Add(_bgColorLabel2);
            tabPage1.Location = new Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(473, 327);
            tabPage1.TabIndex = 1;
            tabPage1.Text = "Spike Detection Rate Chart";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // _burstExtractionGroup
            // 
            _burstExtractionGroup.Controls.Add(_centerModeBox);
            _burstExtractionGroup.Controls.Add(_centerModeLabel);
            _burstExtractionGroup.Controls.Add(_exportRangeBox);
            _burstExtractionGroup.Controls.Add(_exportRangeLabel);
            _burstExtractionGroup.Location = new Point(221, 157);
            _burstExtractionGroup.Name = "_burstExtractionGroup";
            _burstExtractionGroup.Size = new Size(234, 90);
            _burstExtractionGroup.TabIndex = 9;
            _burstExtractionGroup.TabStop = false;
            _burstExtractionGroup.Text = "Save Burst As CSV...";
            // 
            // _centerModeBox
            // 
            _centerModeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _centerModeBox.FormattingEnabled = true;
            _centerModeBox.Items.AddRange(new object[] { "Start time", "Peak time" });
            _centerModeBox.Location = new Point(124, 25);
            _centerModeBox.Name = "_centerModeBox";
            _centerModeBox.Size = new Size(96, 20);
            _centerModeBox.TabIndex = 9;
            // 
            // _centerModeLabel
            // 
            _centerModeLabel.AutoSize = true;
            _centerModeLabel.Location = new Point(11, 22);
            _centerModeLabel.Name = "_centerModeLabel";
            _centerModeLabel.Size = new Size(76, 24);
            _centerModeLabel.TabIndex = 70;
            _centerModeLabel.Text = "Center of \r\nExport Range:";
            // 
            // _exportRangeBox
            // 
            _exportRangeBox.Location = new Point(124, 57);
            _exportRangeBox.Name = "_exportRangeBox";
            _exportRangeBox.Size = new Size(96, 19);
            _exportRangeBox.TabIndex = 10;
            _exportRangeBox.TextAlign = HorizontalAlignment.Right;
            _exportRangeBox.Enter += _rasterLevelMaxBox_Enter;
            _exportRangeBox.KeyPress += _yAxisBox_KeyPress;
            _exportRangeBox.Leave += _exportRangeBox_Leave;
            _exportRangeBox.PreviewKeyDown += _exportRangeBox_PreviewKeyDown;
            // 
            // _exportRangeLabel
            // 
            _exportRangeLabel.AutoSize = true;
            _exportRangeLabel.Location = new Point(11, 60);
            _exportRangeLabel.Name = "_exportRangeLabel";
            _exportRangeLabel.Size = new Size(103, 12);
            _exportRangeLabel.TabIndex = 69;
            _exportRangeLabel.Text = "Export Range (ms):";
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(_rasterLevelMaxBox);
            tabPage2.Controls.Add(_rasterLevelMaxLabel);
            tabPage2.Controls.Add(_bgColorBox);
            tabPage2.Controls.Add(_bgColorLabel);
            tabPage2.Controls.Add(_markerPresentationGroup);
            tabPage2.Controls.Add(_axisLabelGroup);
            tabPage2.Controls.Add(_axisRangeGroup);
            tabPage2.Controls.Add(_axisTitleGroup);
            tabPage2.Location = new Point(4, 22);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(473, 327);
            tabPage2.TabIndex = 0;
            tabPage2.Text = "Raster Plot";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // _rasterLevelMaxBox
            // 
            _rasterLevelMaxBox.Location = new Point(20, 158);
            _rasterLevelMaxBox.Name = "_rasterLevelMaxBox";
            _rasterLevelMaxBox.Size = new Size(96, 19);
            _rasterLevelMaxBox.TabIndex = 1;
            _rasterLevelMaxBox.TextAlign = HorizontalAlignment.Right;
            _rasterLevelMaxBox.Enter += _rasterLevelMaxBox_Enter;
            _rasterLevelMaxBox.KeyPress += _yAxisBox_KeyPress;
            _rasterLevelMaxBox.Leave += _rasterLevelMaxBox_Leave;
            _rasterLevelMaxBox.PreviewKeyDown += _rasterLevelMaxBox_PreviewKeyDown;
            // 
            // _rasterLevelMaxLabel
            // 
            _rasterLevelMaxLabel.AutoSize = true;
            _rasterLevelMaxLabel.Location = new Point(18, 125);
            _rasterLevelMaxLabel.Name = "_rasterLevelMaxLabel";
            _rasterLevelMaxLabel.Size = new Size(143, 24);
            _rasterLevelMaxLabel.TabIndex = 5;
            _rasterLevelMaxLabel.Text = "Raster plot presentation \r\nmaximum value (spikes/s):";
            // 
            // _bgColorBox
            // 
            _bgColorBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _bgColorBox.FormattingEnabled = true;
            _bgColorBox.Items.AddRange(new object[] { "Black", "White", "Red", "Green", "Blue", "Yellow" });
            _bgColorBox.Location = new Point(95, 208);
            _bgColorBox.Name = "_bgColorBox";
            _bgColorBox.Size = new Size(104, 20);
            _bgColorBox.TabIndex = 2;
            // 
            // _bgColorLabel
            // 
            _bgColorLabel.AutoSize = true;
            _bgColorLabel.Location = new Point(18, 206);
            _bgColorLabel.Name = "_bgColorLabel";
            _bgColorLabel.Size = new Size(65, 24);
            _bgColorLabel.TabIndex = 5;
            _bgColorLabel.Text = "Background\r\nColor";
            // 
            // _markerPresentationGroup
            // 
            _markerPresentationGroup.Controls.Add(_colorRadioButton);
            _markerPresentationGroup.Controls.Add(_defaultRadioButton);
            _markerPresentationGroup.Controls.Add(_grayscaleRadioButton);
            _markerPresentationGroup.Location = new Point(18, 15);
            _markerPresentationGroup.Name = "_markerPresentationGroup";
            _markerPresentationGroup.Size = new Size(131, 96);
            _markerPresentationGroup.TabIndex = 0;
            _markerPresentationGroup.TabStop = false;
            _markerPresentationGroup.Text = "Marker Presentation";
            // 
            // _colorRadioButton
            // 
            _colorRadioButton.AutoSize = true;
            _colorRadioButton.Location = new Point(15, 66);
            _colorRadioButton.Name = COLOR_RADIO_BUTTON_NAME;
            _colorRadioButton.Size = new Size(50, 16);
            _colorRadioButton.TabIndex = 4;
            _colorRadioButton.TabStop = true;
            _colorRadioButton.Text = "Color";
            _colorRadioButton.UseVisualStyleBackColor = true;
            // 
            // _defaultRadioButton
            // 
            _defaultRadioButton.AutoSize = true;
            _defaultRadioButton.Location = new Point(15, 22);
            _defaultRadioButton.Name = "_defaultRadioButton";
            _defaultRadioButton.Size = new Size(99, 16);
            _defaultRadioButton.TabIndex = 2;
            _defaultRadioButton.TabStop = true;
            _defaultRadioButton.Text = "Black (default)";
            _defaultRadioButton.UseVisualStyleBackColor = true;
            // 
            // _grayscaleRadioButton
            // 
            _grayscaleRadioButton.AutoSize = true;
            _grayscaleRadioButton.Location = new Point(15, 44);
            _grayscaleRadioButton.Name = GRAYSCALE_RADIO_BUTTON_NAME;
            _grayscaleRadioButton.Size = new Size(74, 16);
            _grayscaleRadioButton.TabIndex = 3;
            _grayscaleRadioButton.TabStop = true;
            _grayscaleRadioButton.Text = "Grayscale";
            _grayscaleRadioButton.UseVisualStyleBackColor = true;
            // 
            // _axisLabelGroup
            // 
            _axisLabelGroup.Controls.Add(_yLabelFontLabel);
            _axisLabelGroup.Controls.Add(_xLabelFontLabel);
            _axisLabelGroup.Controls.Add(_yAxisLabelFontButton);
            _axisLabelGroup.Controls.Add(_yAxisLabelSettingLabel);
            _axisLabelGroup.Controls.Add(_xAxisLabelFontButton);
            _axisLabelGroup.Controls.Add(_xAxisLabelSettingLabel);
            _axisLabelGroup.Location = new Point(221, 134);
            _axisLabelGroup.Name = "_axisLabelGroup";
            _axisLabelGroup.Size = new Size(234, 112);
            _axisLabelGroup.TabIndex = 5;
            _axisLabelGroup.TabStop = false;
            _axisLabelGroup.Text = "Axis Label Font";
            // 
            // _yLabelFontLabel
            // 
            _yLabelFontLabel.AutoSize = true;
            _yLabelFontLabel.Location = new Point(31, 84);
            _yLabelFontLabel.Name = "_yLabelFontLabel";
            _yLabelFontLabel.Size = new Size(0, 12);
            _yLabelFontLabel.TabIndex = 32;
            // 
            // _xLabelFontLabel
            // 
            _xLabelFontLabel.AutoSize = true;
            _xLabelFontLabel.Location = new Point(31, 42);
            _xLabelFontLabel.Name = "_xLabelFontLabel";
            _xLabelFontLabel.Size = new Size(0, 12);
            _xLabelFontLabel.TabIndex = 29;
            // 
            // _yAxisLabelFontButton
            // 
            _yAxisLabelFontButton.Location = new Point(154, 63);
            _yAxisLabelFontButton.Name = "_yAxisLabelFontButton";
            _yAxisLabelFontButton.Size = new Size(50, 24);
            _yAxisLabelFontButton.TabIndex = 6;
            _yAxisLabelFontButton.Text = "Font...";
            _yAxisLabelFontButton.UseVisualStyleBackColor = true;
            _yAxisLabelFontButton.Click += _FontSettingsButton_Click;
            // 
            // _yAxisLabelSettingLabel
            // 
            _yAxisLabelSettingLabel.AutoSize = true;
            _yAxisLabelSettingLabel.Location = new Point(11, 66);
            _yAxisLabelSettingLabel.Name = "_yAxisLabelSettingLabel";
            _yAxisLabelSettingLabel.Size = new Size(139, 12);
            _yAxisLabelSettingLabel.TabIndex = 31;
            _yAxisLabelSettingLabel.Text = "&Y Axis Label Font Setting:";
            // 
            // _xAxisLabelFontButton
            // 
            _xAxisLabelFontButton.Location = new Point(154, 21);
            _xAxisLabelFontButton.Name = "_xAxisLabelFontButton";
            _xAxisLabelFontButton.Size = new Size(50, 24);
            _xAxisLabelFontButton.TabIndex = 5;
            _xAxisLabelFontButton.Text = "Font...";
            _xAxisLabelFontButton.UseVisualStyleBackColor = true;
            _xAxisLabelFontButton.Click += _FontSettingsButton_Click;
            // 
            // _xAxisLabelSettingLabel
            // 
            _xAxisLabelSettingLabel.AutoSize = true;
            _xAxisLabelSettingLabel.Location = new Point(11, 24);
            _xAxisLabelSettingLabel.Name = "_xAxisLabelSettingLabel";
            _xAxisLabelSettingLabel.Size = new Size(139, 12);
            _xAxisLabelSettingLabel.TabIndex = 28;
            _xAxisLabelSettingLabel.Text = "&X Axis Label Font Setting:";
            // 
            // _axisRangeGroup
            // 
            _axisRangeGroup.Controls.Add(_rasterCahnnelCheckBox);
            _axisRangeGroup.Controls.Add(_yAxisMaxBox);
            _axisRangeGroup.Controls.Add(_yAxisMinBox);
            _axisRangeGroup.Controls.Add(_yAxisAutoCheckBox);
            _axisRangeGroup.Controls.Add(_yAxisMaxLabel);
            _axisRangeGroup.Controls.Add(_yAxisMinLabel);
            _axisRangeGroup.Controls.Add(_yAxisRangeLabel);
            _axisRangeGroup.Location = new Point(18, 254);
            _axisRangeGroup.Name = "_axisRangeGroup";
            _axisRangeGroup.Size = new Size(437, 67);
            _axisRangeGroup.TabIndex = 7;
            _axisRangeGroup.TabStop = false;
            _axisRangeGroup.Text = "Axis Range";
            // 
            // _rasterCahnnelCheckBox
            // 
            _rasterCahnnelCheckBox.AutoSize = true;
            _rasterCahnnelCheckBox.Checked = true;
            _rasterCahnnelCheckBox.CheckState = CheckState.Checked;
            _rasterCahnnelCheckBox.Location = new Point(11, 47);
            _rasterCahnnelCheckBox.Name = "_rasterCahnnelCheckBox";
            _rasterCahnnelCheckBox.Size = new Size(209, 16);
            _rasterCahnnelCheckBox.TabIndex = 10;
            _rasterCahnnelCheckBox.Text = "Show data-containing channels only";
            _rasterCahnnelCheckBox.UseVisualStyleBackColor = true;
            // 
            // _yAxisMaxBox
            // 
            _yAxisMaxBox.Enabled = false;
            _yAxisMaxBox.Location = new Point(271, 22);
            _yAxisMaxBox.Name = "_yAxisMaxBox";
            _yAxisMaxBox.Size = new Size(96, 19);
            _yAxisMaxBox.TabIndex = 8;
            _yAxisMaxBox.TextAlign = HorizontalAlignment.Right;
            _yAxisMaxBox.KeyPress += _yAxisBox_KeyPress;
            _yAxisMaxBox.PreviewKeyDown += _axisBox_PreviewKeyDown;
            // 
            // _yAxisMinBox
            // 
            _yAxisMinBox.Enabled = false;
            _yAxisMinBox.Location = new Point(126, 22);
            _yAxisMinBox.Name = "_yAxisMinBox";
            _yAxisMinBox.Size = new Size(96, 19);
            _yAxisMinBox.TabIndex = 7;
            _yAxisMinBox.TextAlign = HorizontalAlignment.Right;
            _yAxisMinBox.KeyPress += _yAxisBox_KeyPress;
            _yAxisMinBox.PreviewKeyDown += _axisBox_PreviewKeyDown;
            // 
            // _yAxisAutoCheckBox
            // 
            _yAxisAutoCheckBox.AutoSize = true;
            _yAxisAutoCheckBox.Checked = true;
            _yAxisAutoCheckBox.CheckState = CheckState.Checked;
            _yAxisAutoCheckBox.Location = new Point(382, 24);
            _yAxisAutoCheckBox.Name = "_yAxisAutoCheckBox";
            _yAxisAutoCheckBox.Size = new Size(48, 16);
            _yAxisAutoCheckBox.TabIndex = 9;
            _yAxisAutoCheckBox.Text = "Auto";
            _yAxisAutoCheckBox.UseVisualStyleBackColor = true;
            _yAxisAutoCheckBox.CheckedChanged += _yAxisAutoCheckBox_CheckedChanged;
            // 
            // _yAxisMaxLabel
            // 
            _yAxisMaxLabel.AutoSize = true;
            _yAxisMaxLabel.Location = new Point(237, 25);
            _yAxisMaxLabel.Name = "_yAxisMaxLabel";
            _yAxisMaxLabel.Size = new Size(28, 12);
            _yAxisMaxLabel.TabIndex = 17;
            _yAxisMaxLabel.Text = "Max:";
            // 
            // _yAxisMinLabel
            // 
            _yAxisMinLabel.AutoSize = true;
            _yAxisMinLabel.Location = new Point(95, 25);
            _yAxisMinLabel.Name = "_yAxisMinLabel";
            _yAxisMinLabel.Size = new Size(25, 12);
            _yAxisMinLabel.TabIndex = 15;
            _yAxisMinLabel.Text = "Min:";
            // 
            // _yAxisRangeLabel
            // 
            _yAxisRangeLabel.AutoSize = true;
            _yAxisRangeLabel.Location = new Point(11, 25);
            _yAxisRangeLabel.Name = "_yAxisRangeLabel";
            _yAxisRangeLabel.Size = new Size(75, 12);
            _yAxisRangeLabel.TabIndex = 14;
            _yAxisRangeLabel.Text = "Y Axis Range";
            // 
            // _axisTitleGroup
            // 
            _axisTitleGroup.Controls.Add(_yTitleFontLabel);
            _axisTitleGroup.Controls.Add(_xTitleFontLabel);
            _axisTitleGroup.Controls.Add(_yAxisTitleFontButton);
            _axisTitleGroup.Controls.Add(_yAxisTitleLabel);
            _axisTitleGroup.Controls.Add(_xAxisTitleFontButton);
            _axisTitleGroup.Controls.Add(_xAxisTitleLabel);
            _axisTitleGroup.Location = new Point(221, 14);
            _axisTitleGroup.Name = "_axisTitleGroup";
            _axisTitleGroup.Size = new Size(234, 112);
            _axisTitleGroup.TabIndex = 3;
            _axisTitleGroup.TabStop = false;
            _axisTitleGroup.Text = "Axis Title Font";
            // 
            // _yTitleFontLabel
            // 
            _yTitleFontLabel.AutoSize = true;
            _yTitleFontLabel.Location = new Point(31, 83);
            _yTitleFontLabel.Name = "_yTitleFontLabel";
            _yTitleFontLabel.Size = new Size(0, 12);
            _yTitleFontLabel.TabIndex = 25;
            // 
            // _xTitleFontLabel
            // 
            _xTitleFontLabel.AutoSize = true;
            _xTitleFontLabel.Location = new Point(31, 42);
            _xTitleFontLabel.Name = "_xTitleFontLabel";
            _xTitleFontLabel.Size = new Size(0, 12);
            _xTitleFontLabel.TabIndex = 22;
            // 
            // _yAxisTitleFontButton
            // 
            _yAxisTitleFontButton.Location = new Point(154, 63);
            _yAxisTitleFontButton.Name = "_yAxisTitleFontButton";
            _yAxisTitleFontButton.Size = new Size(50, 24);
            _yAxisTitleFontButton.TabIndex = 4;
            _yAxisTitleFontButton.Text = "Font...";
            _yAxisTitleFontButton.UseVisualStyleBackColor = true;
            _yAxisTitleFontButton.Click += _FontSettingsButton_Click;
            // 
            // _yAxisTitleLabel
            // 
            _yAxisTitleLabel.AutoSize = true;
            _yAxisTitleLabel.Location = new Point(11, 66);
            _yAxisTitleLabel.Name = "_yAxisTitleLabel";
            _yAxisTitleLabel.Size = new Size(68, 12);
            _yAxisTitleLabel.TabIndex = 24;
            _yAxisTitleLabel.Text = "&Y Axis Title:";
            // 
            // _xAxisTitleFontButton
            // 
            _xAxisTitleFontButton.Location = new Point(154, 21);
            _xAxisTitleFontButton.Name = "_xAxisTitleFontButton";
            _xAxisTitleFontButton.Size = new Size(50, 24);
            _xAxisTitleFontButton.TabIndex = 3;
            _xAxisTitleFontButton.Text = "Font...";
            _xAxisTitleFontButton.UseVisualStyleBackColor = true;
            _xAxisTitleFontButton.Click += _FontSettingsButton_Click;
            // 
            // _xAxisTitleLabel
            // 
            _xAxisTitleLabel.AutoSize = true;
            _xAxisTitleLabel.Location = new Point(11, 24);
            _xAxisTitleLabel.Name = "_xAxisTitleLabel";
            _xAxisTitleLabel.Size = new Size(68, 12);
            _xAxisTitleLabel.TabIndex = 21;
            _xAxisTitleLabel.Text = "&X Axis Title:";
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(_informationCSVGroup);
            tabPage3.Controls.Add(_chartCSVGroup);
            tabPage3.Controls.Add(_chartImageGroup);
            tabPage3.Controls.Add(_exportTraceGroup);
            tabPage3.Location = new Point(4, 22);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new Size(473, 327);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "Batch Export";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // _informationCSVGroup
            // 
            _informationCSVGroup.Controls.Add(_detailsTextBox);
            _informationCSVGroup.Controls.Add(_individualTextBox);
            _informationCSVGroup.Controls.Add(_summaryTextBox);
            _informationCSVGroup.Controls.Add(_detailsCheckBox);
            _informationCSVGroup.Controls.Add(_individualCheckBox);
            _informationCSVGroup.Controls.Add(_summaryCheckBox);
            _informationCSVGroup.Location = new Point(18, 221);
            _informationCSVGroup.Name = "_informationCSVGroup";
            _informationCSVGroup.Size = new Size(350, 97);
            _informationCSVGroup.TabIndex = 10;
            _informationCSVGroup.TabStop = false;
            _informationCSVGroup.Text = "Information CSV";
            // 
            // _detailsTextBox
            // 
            _detailsTextBox.Location = new Point(139, 70);
            _detailsTextBox.Name = "_detailsTextBox";
            _detailsTextBox.Size = new Size(200, 19);
            _detailsTextBox.TabIndex = 15;
            // 
            // _individualTextBox
            // 
            _individualTextBox.Location = new Point(139, 44);
            _individualTextBox.Name = "_individualTextBox";
            _individualTextBox.Size = new Size(200, 19);
            _individualTextBox.TabIndex = 13;
            // 
            // _summaryTextBox
            // 
            _summaryTextBox.Location = new Point(139, 18);
            _summaryTextBox.Name = "_summaryTextBox";
            _summaryTextBox.Size = new Size(200, 19);
            _summaryTextBox.TabIndex = 11;
            // 
            // _detailsCheckBox
            // 
            _detailsCheckBox.AutoSize = true;
            _detailsCheckBox.Location = new Point(8, 73);
            _detailsCheckBox.Name = "_detailsCheckBox";
            _detailsCheckBox.Size = new Size(60, 16);
            _detailsCheckBox.TabIndex = 14;
            _detailsCheckBox.Text = "Details";
            _detailsCheckBox.UseVisualStyleBackColor = true;
            // 
            // _individualCheckBox
            // 
            _individualCheckBox.AutoSize = true;
            _individualCheckBox.Location = new Point(8, 47);
            _individualCheckBox.Name = "_individualCheckBox";
            _individualCheckBox.Size = new Size(109, 16);
            _individualCheckBox.TabIndex = 12;
            _individualCheckBox.Text = "Individual values";
            _individualCheckBox.UseVisualStyleBackColor = true;
            // 
            // _summaryCheckBox
            // 
            _summaryCheckBox.AutoSize = true;
            _summaryCheckBox.Location = new Point(8, 20);
            _summaryCheckBox.Name = "_summaryCheckBox";
            _summaryCheckBox.Size = new Size(108, 16);
            _summaryCheckBox.TabIndex = 10;
            _summaryCheckBox.Text = "Summary values";
            _summaryCheckBox.UseVisualStyleBackColor = true;
            // 
            // _chartCSVGroup
            // 
            _chartCSVGroup.Controls.Add(_burstTextBox);
            _chartCSVGroup.Controls.Add(_chartTextBox);
            _chartCSVGroup.Controls.Add(_burstCheckBox);
            _chartCSVGroup.Controls.Add(_chartCheckBox);
            _chartCSVGroup.Location = new Point(18, 143);
            _chartCSVGroup.Name = "_chartCSVGroup";
            _chartCSVGroup.Size = new Size(350, 71);
            _chartCSVGroup.TabIndex = 6;
            _chartCSVGroup.TabStop = false;
            _chartCSVGroup.Text = "Chart CSV";
            // 
            // _burstTextBox
            // 
            _burstTextBox.Location = new Point(139, 44);
            _burstTextBox.Name = "_burstTextBox";
            _burstTextBox.Size = new Size(200, 19);
            _burstTextBox.TabIndex = 9;
            // 
            // _chartTextBox
            // 
            _chartTextBox.Location = new Point(139, 18);
            _chartTextBox.Name = "_chartTextBox";
            _chartTextBox.Size = new Size(200, 19);
            _chartTextBox.TabIndex = 7;
            // 
            // _burstCheckBox
            // 
            _burstCheckBox.AutoSize = true;
            _burstCheckBox.Location = new Point(8, 46);
            _burstCheckBox.Name = "_burstCheckBox";
            _burstCheckBox.Size = new Size(52, 16);
            _burstCheckBox.TabIndex = 8;
            _burstCheckBox.Text = "Burst";
            _burstCheckBox.UseVisualStyleBackColor = true;
            // 
            // _chartCheckBox
            // 
            _chartCheckBox.AutoSize = true;
            _chartCheckBox.Location = new Point(8, 21);
            _chartCheckBox.Name = "_chartCheckBox";
            _chartCheckBox.Size = new Size(52, 16);
            _chartCheckBox.TabIndex = 6;
            _chartCheckBox.Text = "Chart";
            _chartCheckBox.UseVisualStyleBackColor = true;
            // 
            // _chartImageGroup
            // 
            _chartImageGroup.Controls.Add(_spikeEventsTextBox);
            _chartImageGroup.Controls.Add(_spikeEventsCheckBox);
            _chartImageGroup.Controls.Add(_pngBtn);
            _chartImageGroup.Controls.Add(_bmpBtn);
            _chartImageGroup.Controls.Add(_emfBtn);
            _chartImageGroup.Controls.Add(label1);
            _chartImageGroup.Location = new Point(18, 66);
            _chartImageGroup.Name = "_chartImageGroup";
            _chartImageGroup.Size = new Size(350, 71);
            _chartImageGroup.TabIndex = 1;
            _chartImageGroup.TabStop = false;
            _chartImageGroup.Text = "Chart Image";
            // 
            // _spikeEventsTextBox
            // 
            _spikeEventsTextBox.Location = new Point(139, 44);
            _spikeEventsTextBox.Name = "_spikeEventsTextBox";
            _spikeEventsTextBox.Size = new Size(200, 19);
            _spikeEventsTextBox.TabIndex = 5;
            // 
            // _spikeEventsCheckBox
            // 
            _spikeEventsCheckBox.AutoSize = true;
            _spikeEventsCheckBox.Location = new Point(8, 46);
            _spikeEventsCheckBox.Name = "_spikeEventsCheckBox";
            _spikeEventsCheckBox.Size = new Size(90, 16);
            _spikeEventsCheckBox.TabIndex = 4;
            _spikeEventsCheckBox.Text = "Spike events";
            _spikeEventsCheckBox.UseVisualStyleBackColor = true;
            // 
            // _pngBtn
            // 
            _pngBtn.AutoSize = true;
            _pngBtn.Location = new Point(157, 19);
            _pngBtn.Name = "_pngBtn";
            _pngBtn.Size = new Size(41, 16);
            _pngBtn.TabIndex = 3;
            _pngBtn.TabStop = true;
            _pngBtn.Text = "png";
            _pngBtn.UseVisualStyleBackColor = true;
            // 
            // _bmpBtn
            // 
            _bmpBtn.AutoSize = true;
            _bmpBtn.Location = new Point(104, 19);
            _bmpBtn.Name = "_bmpBtn";
            _bmpBtn.Size = new Size(44, 16);
            _bmpBtn.TabIndex = 2;
            _bmpBtn.TabStop = true;
            _bmpBtn.Text = "bmp";
            _bmpBtn.UseVisualStyleBackColor = true;
            // 
            // _emfBtn
            // 
            _emfBtn.AutoSize = true;
            _emfBtn.Location = new Point(54, 19);
            _emfBtn.Name = "_emfBtn";
            _emfBtn.Size = new Size(42, 16);
            _emfBtn.TabIndex = 1;
            _emfBtn.TabStop = true;
            _emfBtn.Text = "emf";
            _emfBtn.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(7, 21);
            label1.Name = "label1";
            label1.Size = new Size(47, 12);
            label1.TabIndex = 0;
            label1.Text = "Format: ";
            // 
            // _exportTraceGroup
            // 
            _exportTraceGroup.Controls.Add(_allInOneBtn);
            _exportTraceGroup.Controls.Add(_allInEachBtn);
            _exportTraceGroup.Controls.Add(_singleBtn);
            _exportTraceGroup.Location = new Point(18, 15);
            _exportTraceGroup.Name = "_exportTraceGroup";
            _exportTraceGroup.Size = new Size(350, 44);
            _exportTraceGroup.TabIndex = 0;
            _exportTraceGroup.TabStop = false;
            _exportTraceGroup.Text = "Export Trace";
            // 
            // _allInOneBtn
            // 
            _allInOneBtn.AutoSize = true;
            _allInOneBtn.Location = new Point(179, 18);
            _allInOneBtn.Name = "_allInOneBtn";
            _allInOneBtn.Size = new Size(80, 16);
            _allInOneBtn.TabIndex = 2;
            _allInOneBtn.TabStop = true;
            _allInOneBtn.Text = "All (in one)";
            _allInOneBtn.UseVisualStyleBackColor = true;
            // 
            // _allInEachBtn
            // 
            _allInEachBtn.AutoSize = true;
            _allInEachBtn.Location = new Point(79, 18);
            _allInEachBtn.Name = "_allInEachBtn";
            _allInEachBtn.Size = new Size(86, 16);
            _allInEachBtn.TabIndex = 1;
            _allInEachBtn.TabStop = true;
            _allInEachBtn.Text = "All (in each)";
            _allInEachBtn.UseVisualStyleBackColor = true;
            // 
            // _singleBtn
            // 
            _singleBtn.AutoSize = true;
            _singleBtn.Location = new Point(8, 18);
            _singleBtn.Name = "_singleBtn";
            _singleBtn.Size = new Size(54, 16);
            _singleBtn.TabIndex = 0;
            _singleBtn.TabStop = true;
            _singleBtn.Text = "Single";
            _singleBtn.UseVisualStyleBackColor = true;
            // 
            // _xAxisMaxBox
            // 
            _xAxisMaxBox.Enabled = false;
            _xAxisMaxBox.Location = new Point(293, 366);
            _xAxisMaxBox.Name = "_xAxisMaxBox";
            _xAxisMaxBox.Size = new Size(96, 19);
            _xAxisMaxBox.TabIndex = 21;
            _xAxisMaxBox.TextAlign = HorizontalAlignment.Right;
            _xAxisMaxBox.KeyPress += _xAxisBox_KeyPress;
            _xAxisMaxBox.Leave += _xAxisMaxBox_Leave;
            _xAxisMaxBox.PreviewKeyDown += _xAxisMaxBox_PreviewKeyDown;
            // 
            // _xAxisMinBox
            // 
            _xAxisMinBox.Enabled = false;
            _xAxisMinBox.Location = new Point(148, 366);
            _xAxisMinBox.Name = "_xAxisMinBox";
            _xAxisMinBox.Size = new Size(96, 19);
            _xAxisMinBox.TabIndex = 20;
            _xAxisMinBox.TextAlign = HorizontalAlignment.Right;
            _xAxisMinBox.KeyPress += _xAxisBox_KeyPress;
            _xAxisMinBox.Leave += _xAxisMinBox_Leave;
            _xAxisMinBox.PreviewKeyDown += _xAxisMinBox_PreviewKeyDown;
            // 
            // _xAxisAutoCheckBox
            // 
            _xAxisAutoCheckBox.AutoSize = true;
            _xAxisAutoCheckBox.Checked = true;
            _xAxisAutoCheckBox.CheckState = CheckState.Checked;
            _xAxisAutoCheckBox.Location = new Point(404, 368);
            _xAxisAutoCheckBox.Name = "_xAxisAutoCheckBox";
            _xAxisAutoCheckBox.Size = new Size(48, 16);
            _xAxisAutoCheckBox.TabIndex = 22;
            _xAxisAutoCheckBox.Text = "Auto";
            _xAxisAutoCheckBox.UseVisualStyleBackColor = true;
            _xAxisAutoCheckBox.CheckedChanged += _xAxisAutoCheckBox_CheckedChanged;
            // 
            // _xAxisMaxLabel
            // 
            _xAxisMaxLabel.AutoSize = true;
            _xAxisMaxLabel.Location = new Point(259, 369);
            _xAxisMaxLabel.Name = "_xAxisMaxLabel";
            _xAxisMaxLabel.Size = new Size(28, 12);
            _xAxisMaxLabel.TabIndex = 11;
            _xAxisMaxLabel.Text = "Max:";
            // 
            // _xAxisMinLabel
            // 
            _xAxisMinLabel.AutoSize = true;
            _xAxisMinLabel.Location = new Point(117, 369);
            _xAxisMinLabel.Name = "_xAxisMinLabel";
            _xAxisMinLabel.Size = new Size(25, 12);
            _xAxisMinLabel.TabIndex = 9;
            _xAxisMinLabel.Text = "Min:";
            // 
            // _xAxisRangeLabel
            // 
            _xAxisRangeLabel.AutoSize = true;
            _xAxisRangeLabel.Location = new Point(33, 369);
            _xAxisRangeLabel.Name = "_xAxisRangeLabel";
            _xAxisRangeLabel.Size = new Size(75, 12);
            _xAxisRangeLabel.TabIndex = 8;
            _xAxisRangeLabel.Text = "X Axis Range";
            // 
            // _setDefaultButton
            // 
            _setDefaultButton.Location = new Point(201, 403);
            _setDefaultButton.Name = "_setDefaultButton";
            _setDefaultButton.Size = new Size(80, 23);
            _setDefaultButton.TabIndex = 23;
            _setDefaultButton.Text = "Set &Default";
            _setDefaultButton.UseVisualStyleBackColor = true;
            _setDefaultButton.Click += _setDefaultButton_Click;
            // 
            // ChartPropertiesDialog
            // 
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = _cancelButton;
            ClientSize = new Size(481, 441);
            Controls.Add(_setDefaultButton);
            Controls.Add(_preferencesTab);
            Controls.Add(_cancelButton);
            Controls.Add(_okButton);
            Controls.Add(_xAxisMaxBox);
            Controls.Add(_xAxisRangeLabel);
            Controls.Add(_xAxisMinLabel);
            Controls.Add(_xAxisMinBox);
            Controls.Add(_xAxisMaxLabel);
            Controls.Add(_xAxisAutoCheckBox);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ChartPropertiesDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Preferences";
            _axisRangeGroup2.ResumeLayout(false);
            _axisRangeGroup2.PerformLayout();
            _chartTypeGroup.ResumeLayout(false);
            _chartTypeGroup.PerformLayout();
            _axisLabelGroup2.ResumeLayout(false);
            _axisLabelGroup2.PerformLayout();
            _axisTitleGroup2.ResumeLayout(false);
            _axisTitleGroup2.PerformLayout();
            _preferencesTab.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            _burstExtractionGroup.ResumeLayout(false);
            _burstExtractionGroup.PerformLayout();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            _markerPresentationGroup.ResumeLayout(false);
            _markerPresentationGroup.PerformLayout();
            _axisLabelGroup.ResumeLayout(false);
            _axisLabelGroup.PerformLayout();
            _axisRangeGroup.ResumeLayout(false);
            _axisRangeGroup.PerformLayout();
            _axisTitleGroup.ResumeLayout(false);
            _axisTitleGroup.PerformLayout();
            tabPage3.ResumeLayout(false);
            _informationCSVGroup.ResumeLayout(false);
            _informationCSVGroup.PerformLayout();
            _chartCSVGroup.ResumeLayout(false);
            _chartCSVGroup.PerformLayout();
            _chartImageGroup.ResumeLayout(false);
            _chartImageGroup.PerformLayout();
            _exportTraceGroup.ResumeLayout(false);
            _exportTraceGroup.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
