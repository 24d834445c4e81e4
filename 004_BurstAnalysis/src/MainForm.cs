/*
 * Provides the MDI main window that loads spike data, runs burst detection and lays out the
 * parameter, spike-event, four chart and information child forms. The constructor reads a window
 * size from launcher settings and clamps it to the screen, loads chart and detection parameters
 * from XML, then builds the child forms from ratio tables. Opening a CSV clears earlier results
 * and refills the shared trace list. Execute checks the selected channel's parameters, runs
 * detection for all channels on a worker task with a progress form, builds the per-trace
 * burst-count series, and then calls UpdateCharts and fills the information table. UpdateCharts
 * redraws each chart for the selected channel and the 1-based selected trace, and clears any chart
 * whose data is missing. On close, the parameters and trace count are written back if traces were
 * loaded, the launcher is started and the application exits.
 */
namespace Burst_Analysis
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms.DataVisualization.Charting;

    using Burst_Analysis.data;
    using System.ComponentModel;
    using System.IO;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Diagnostics;

    using Path = System.IO.Path;

    /// <summary>
    /// Main form of 'Single-Channel Burst Analysis'
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Parameters from xml file
        /// </summary>
        private ParamFromFile _paramFromFile;

        /// <summary>
        /// This is management class of input data
        /// </summary>
        private InputFile _input;

        /// <summary>
        /// This is save data of the csv file
        /// </summary>
        private List<TraceData> _traceDataList;

        /// <summary>
        /// Chart parameters
        /// </summary>
        private ChartDisplayParam[,,] _chartDisplayParams;

        /// <summary>
        /// Detection parameters
        /// </summary>
        private BurstDetectionParameters[] _detectionParam;

        /// <summary>
        /// Dispay size
        /// </summary>
        private bool _isSmallForm;

        /// <summary>
        /// Parameter form
        /// </summary>
        private ParameterForm _paraForm;

        /// <summary>
        /// SpikeEvent form
        /// </summary>
        private SpikeEventForm _spikeEventForm;

        /// <summary>
        /// Number of spikes in a burst form
        /// </summary>
        private ChartForm _numberOfSpikesInABurstForm;

        /// <summary>
        /// Duration of a burst form
        /// </summary>
        private ChartForm _durationOfABurstForm;

        /// <summary>
        /// Inter-burst interval form
        /// </summary>
        private ChartForm _interBurstIntervalForm;

        /// <summary>
        /// Number of bursts in a trace form
        /// </summary>
        private ChartForm _numberOfBurstsInATraceForm;

        /// <summary>
        /// Information form
        /// </summary>
        private InformationForm _infoForm;

        /// <summary>
        /// The loaded input file; null until a CSV has been opened, and replaced on each open.
        /// </summary>
        public InputFile InputFile => this._input;

        /// <summary>
        /// Charts of this application.
        /// </summary>
        ChartMaker _chartMaker;

        /// <summary>
        /// Maker of chart data.
        /// </summary>
        internal ChartMaker ChartMaker
        {
            get { return _chartMaker; }
            set { _chartMaker = value; }
        }

        /// <summary>
        /// Chart parameters
        /// </summary>
        public ChartDisplayParam[, ,] ChartDisplayParams
        {
            // Indexed as [channel, chart kind, trace index]. UpdateCharts uses chart kinds 0, 1, 2
            // and 4 (the kinds given to the ChartForm constructors) and trace index
            // SelectedTraceNo - 1.
            get { return _chartDisplayParams; }
            set { _chartDisplayParams = value; }
        }

        /// <summary>
        /// Detection parameters
        /// </summary>
        public BurstDetectionParameters[] DetectionParam
        {
            // One entry per channel: UpdateParam and CheckParametersForBurstDetection index it by
            // channel, and ResetDetectionParams overwrites every entry.
            get { return _detectionParam; }
            set { _detectionParam = value; }
        }

        /// <summary>
        /// SpikeEvent form
        /// </summary>
        public SpikeEventForm SpikeEventForm
        {
            get { return _spikeEventForm; }
            set { _spikeEventForm = value; }
        }

        /// <summary>
        /// Parameter form
        /// </summary>
        public ParameterForm ParaForm
        {
            get { return _paraForm; }
            set { _paraForm = value; }
        }

        /// <summary>
        /// Get NumberOfSpikesInABurst chart from
        /// </summary>
        public ChartForm NumberOfSpikesInABurstForm => _numberOfSpikesInABurstForm;

        /// <summary>
        /// Get _durationOfABurstForm chart from
        /// </summary>
        public ChartForm DurationOfABurstForm => _durationOfABurstForm;

        /// <summary>
        /// Get InterBurstIntervalForm chart from
        /// </summary>
        public ChartForm InterBurstIntervalForm => _interBurstIntervalForm;

        /// <summary>
        /// Get NumberOfBurstsInATraceForm chart from
        /// </summary>
        public ChartForm NumberOfBurstsInATraceForm => _numberOfBurstsInATraceForm;


        /// <summary>
        /// Selected ch
        /// </summary>
        private int _selectedChannel;

        /// <summary>
        /// Selected trace
        /// </summary>
        private int _selectedTraceNo;

        /// <summary>
        /// Max trace number
        /// </summary>
        private int _maxTraceNumber;

        /// <summary>
        /// Initial Position of Information form
        /// </summary>
        private Rectangle _informationFormPosition;

        /// <summary>
        /// Selected ch
        /// </summary>
        public int SelectedChannel
        {
            // Written by UpdateCharts and Execute from the parameter form's current selection, so
            // it reflects the last redraw or run.
            get { return _selectedChannel; }
            set { _selectedChannel = value; }
        }

        /// <summary>
        /// Selected trace
        /// </summary>
        public int SelectedTraceNo
        {
            // 1-based trace number; every lookup into TraceDataList subtracts 1, so 0 or a value
            // above the trace count fails there.
            get { return _selectedTraceNo; }
            set { _selectedTraceNo = value; }
        }

        /// <summary>
        /// _maxTraceNumber
        /// </summary>
        public int MaxTraceNumber
        {
            // Set to the trace count after a CSV is read; it bounds the trace selector and scales
            // the progress total in Execute.
            get { return _maxTraceNumber; }
            set { _maxTraceNumber = value; }
        }

        /// <summary>
        /// Information of this application.
        /// </summary>
        private Information _infomation;

        /// <summary>
        /// Indicates whether a file readed or not.
        /// </summary>
        private bool _fileReaded;

        /// <summary>
        /// Gets Information form
        /// </summary>
        public InformationForm InfomationForm
        {
            get { return _infoForm; }
            set { _infoForm = value; }
        }

        /// <summary>
        /// Initial Position of Information form
        /// </summary>
        public Rectangle InformationFormPosition
        {
            // Recorded when the child forms are laid out, so Execute can rebuild the information
            // form in the same place if it is null.
            get { return _informationFormPosition; }
            set { _informationFormPosition = value; }
        }

        /// <summary>
        /// Information of this application.
        /// </summary>
        public Information Infomation
        {
            // Null until detection succeeds; opening a file or a failed detection sets it back to
            // null.
            get { return _infomation; }
        }

        /// <summary>
        /// _fileReaded
        /// </summary>
        public bool FileReaded
        {
            // Set to true only after a CSV has been read without an exception.
            get { return _fileReaded; }
            set { _fileReaded = value; }
        }

        /// <summary>
        /// _traceDataList
        /// </summary>
        public List<TraceData> TraceDataList
        {
            // One TraceData per trace, each holding TraceData.CHANNEL_COUNT channels. Opening a
            // file clears this list and refills it rather than creating a new one.
            get { return _traceDataList; }
            set { _traceDataList = value; }
        }

        /// <summary>
        /// Seven layout slots filled row by row from the ratio table; InitializeChildForms reads
        /// slots 0 to 2.
        /// </summary>
        private FormLocationAndSize[] m_formLocationAndSizeList;

        /// <summary>
        /// Created in the constructor with this form as its owner; export settings such as the save
        /// folder live here.
        /// </summary>
        private BatchExportManager m_batchExportManager;

        /// <summary>
        /// The cancellation token source.
        /// </summary>
        private CancellationTokenSource m_cancellationTokenSource;

        /// <summary>
        /// The progress form.
        /// </summary>
        private ProgressForm m_progressForm;

        /// <summary>
        /// Stock the tab number where the cursor was positioned last time before closing the dialog.
        /// </summary>
        private int m_chartPropertiesDialogSelectedTab;

        /// <summary>
        /// Disposed in Dispose together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip _menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingForAllChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem batchExportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem singleChannelBurstAnalysisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multiChannelBurstAnalysisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showFAManualMenu;
        private System.Windows.Forms.StatusStrip _fileNameStrip;
        private System.Windows.Forms.ToolStripStatusLabel _fileNameLabel;

        /// <summary>
        /// For export property.
        /// </summary>
        public BatchExportManager BatchExportManager
        {
            get { return m_batchExportManager; }
            set { m_batchExportManager = value; }
        }

        /// <summary>
        /// Constructor of MainForm.
        /// </summary>
        public MainForm()
        {
            // The export manager is built before any parameter loading or layout work.
            m_batchExportManager = new BatchExportManager(this);

            // The size comes from launcher settings, clamped to the working area. It is computed
            // before InitializeComponent and applied after it, so the designer's ClientSize is
            // overwritten.
            Point applicationFormSize = GetMainFormSize();
            // The trace XML is loaded before the parameter XML. Both are read before the chart and
            // detection parameters are copied out below.
            this._paramFromFile = new ParamFromFile(this);
            this._paramFromFile.SetTraceXmlFile();
            this._paramFromFile.SetParamFromXmlFile();
            this.InitializeComponent();
            this._chartDisplayParams = this._paramFromFile.ChartDisplayParams;
            this._detectionParam = this._paramFromFile.Param;

            this.Width = applicationFormSize.X;
            this.Height = applicationFormSize.Y;
            this.Font = new Font("Arial", 9);
            // _detectionParam must already be assigned, because a reset writes through that field,
            // while the zero check reads the array passed in.
            this.InitializeProgram(this._paramFromFile.Param);
            // Layout must follow the Width and Height assignments, because SetChildFormParams
            // measures ClientSize.
            this.InitializeForm(applicationFormSize);
            // The parameter form now exists and supplies the starting trace number.
            this._selectedTraceNo = this._paraForm.GetTrace();

            // Created last. FormClosed and SetPreferences read its Count, so it must not be null
            // once the form is shown.
            this._traceDataList = new List<TraceData>();
        }

        private Point GetMainFormSize()
        {
            // Only the display size is used from the launcher settings; CheckInitialFormSize turns
            // it into a usable size.
            LancherReader launcherReader = new LancherReader();

            launcherReader.SetParamFromXmlFile();

            return CheckInitialFormSize(launcherReader.CommonAppSetting.m_displaySize);
        }

        /// <summary>
        /// CheckInitialFormSize.
        /// </summary>
        private Point CheckInitialFormSize(System.Drawing.Size displaySize)
        {
            // Each dimension is first capped at the primary screen's working area and then raised
            // to the minimal form size, so the minimum wins on a very small screen. For example, a
            // stored width of 2560 on a 1920-pixel working area becomes 1920.
            Point size = new Point();

            int maxWidth = Screen.PrimaryScreen.WorkingArea.Width;
            int maxHeight = Screen.PrimaryScreen.WorkingArea.Height;

            size.X = (displaySize.Width > maxWidth) ? maxWidth : displaySize.Width;
            size.Y = (displaySize.Height > maxHeight) ? maxHeight : displaySize.Height;

            var minWidth = ConstProvider.MINIMAL_FORM_SIZE.Width;
            var minHeight = ConstProvider.MINIMAL_FORM_SIZE.Height;

            if (size.X < minWidth)
            {
                size.X = minWidth;
            }
            if (size.Y < minHeight)
            {
                size.Y = minHeight;
            }

            return size;
        }

        /// <summary>
        /// Do initialize of setting FormParams
        /// </summary>
        private void InitializeProgram(BurstDetectionParameters[] param)
        {
            // Manual start position stops Windows from choosing where the main window appears.
            this.StartPosition = FormStartPosition.Manual;

            // A zero start interval on the first channel is taken to mean the parameters were
            // never set, so every channel gets the defaults. This needs at least one entry in the
            // array.
            if (param[0].MaxIntervalToStartBurst == 0)
            {
                this.ResetDetectionParams();
            }
        }

        /// <summary>
        /// reset parameterForm value
        /// </summary>
        public void ResetDetectionParams()
        {
            // Called before parameters load, this would find nothing to reset, so it returns
            // quietly.
            if (_detectionParam == null)
            {
                return;
            }

            // Every channel gets the same defaults. The end interval of 350 is larger than the
            // start interval of 300, which satisfies the ordering rule in
            // CheckParametersForBurstDetection.
            for (int i = 0; i < _detectionParam.Length; i++)
            {
                _detectionParam[i].MaxIntervalToStartBurst = 300;
                _detectionParam[i].MaxIntervalToEndBurst = 350;
                _detectionParam[i].MinNumberOfSpikesInABurst = 3;
                _detectionParam[i].MinDurationOfABurst = 50;
                _detectionParam[i].MinIntervalBetweenBurst = 100;
            }
        }

        /// <summary>
        /// Initialize all childs form.
        /// </summary>
        private void InitializeForm(Point point)
        {
            this.SetChildFormParams(point);
            this.InitializeChildForms(point);
        }

        /// <summary>
        /// Set child forms' params.
        /// </summary>
        private void SetChildFormParams(Point mainFormSize)
        {
            // Fixed at seven slots. A ratio table with more rows would overrun the array, and one
            // with fewer rows would leave null slots.
            m_formLocationAndSizeList = new FormLocationAndSize[7];

            // ClientSize already reflects the Width and Height set in the constructor.
            Size formSize = this.ClientSize;
            double[,] formParams = ConstProvider.CHILD_FORM_PARAMS_BY_RATIO;
            int[,] defaultParams = ConstProvider.DEFAULT_CHILD_FORM_PARAMS;
            int columns = formParams.GetLength(1);

            // Each table row is copied into flat arrays in the order X, Y, width, height, which is
            // the order ConvertFormRatioToRealSize reads.
            for (int i = 0; i < formParams.GetLength(0); i++)
            {
                double[] ratios = new double[columns];
                int[] defaultParam = new int[columns];

                for (int j = 0; j < columns; j++)
                {
                    ratios[j] = formParams[i, j];
                    defaultParam[j] = defaultParams[i, j];
                }

                m_formLocationAndSizeList[i] = ConvertFormRatioToRealSize(formSize, ratios, defaultParam);
            }
        }

        /// <summary>
        /// Convert form ratio to real size.
        /// </summary>
        private FormLocationAndSize ConvertFormRatioToRealSize(Size formClientSize, double[] formRatios, int[] defaultParams)
        {
            // Ratios are percentages of the effective client area. A value of -1 selects the
            // matching pixel default, and NaN for width or height stretches to the far edge minus
            // a 0.5% margin. With an effective width of 1200 and an X ratio of 20, X is 240; a NaN
            // width then gives 1200 - 240 - 6 = 954.
            Size effectiveClientSize = this.GetEffectiveClientSize(formClientSize);

            int maxWidth = effectiveClientSize.Width;
            int maxHeight = effectiveClientSize.Height;
            int formLocationX;
            int	formLocationY;
            int formWidth;
            int formHeight;

            // An exact -1 comparison; any other value, negative ones included, is treated as a
            // percentage.
            if (formRatios[0] == -1)
            {
                formLocationX = defaultParams[0];
            }
            else
            {
                formLocationX = (int)(maxWidth * (formRatios[0] * 0.01));
            }
            if (formRatios[1] == -1)
            {
                formLocationY = defaultParams[1];
            }
            else
            {
                formLocationY = (int)(maxHeight * (formRatios[1] * 0.01));
            }
            // Width is worked out after X because the NaN case subtracts the X position.
            if (formRatios[2] == -1)
            {
                formWidth = defaultParams[2];
            }
            else if (double.IsNaN(formRatios[2]))
            {
                // Width until the end of screen.
                formWidth = maxWidth - formLocationX - (int)(maxWidth * 0.005);
            }
            else
            {
                formWidth = (int)(maxWidth * (formRatios[2] * 0.01));
            }
            // Height is worked out after Y for the same reason.
            if (formRatios[3] == -1)
            {
                formHeight = defaultParams[3];
            }
            else if (double.IsNaN(formRatios[3]))
            {
                // Height until the end of screen.
                formHeight = maxHeight - formLocationY - (int)(maxHeight * 0.005);
            }
            else
            {
                formHeight = (int)(maxHeight * (formRatios[3] * 0.01));
            }

            return new FormLocationAndSize(new Point(formLocationX, formLocationY), new Size(formWidth, formHeight));
        }

        /// <summary>
        /// Get effective client size.
        /// </summary>
        private Size GetEffectiveClientSize(Size formClientSize)
        {
            // Scales each client dimension by its percentage constant and rounds down. For
            // example, a width of 1264 at a ratio of 90 gives floor(1137.6) = 1137.
            return new Size((int)Math.Floor(formClientSize.Width * ConstProvider.EFFECTIVE_CLIENT_RATIOS[0] * 0.01),
                (int)Math.Floor(formClientSize.Height * ConstProvider.EFFECTIVE_CLIENT_RATIOS[1] * 0.01));
        }

        /// <summary>
        /// Do initialize of Form
        /// </summary>
        private void InitializeChildForms(Point point)
        {
            // ParameterForm
            this._paraForm = new ParameterForm(false, this._detectionParam[0], this, this._selectedTraceNo);
            // Slot 0 positions the parameter form.
            this._paraForm.Location = m_formLocationAndSizeList[0].FormLocation;
            this._paraForm.Size = m_formLocationAndSizeList[0].FormSize;
            this.ShowAsChildForm(this._paraForm);

            // SpikeEvent
            this._spikeEventForm = new SpikeEventForm(this);
            // Slot 1 positions the spike-event form, and the chart grid below is measured from it.
            this._spikeEventForm.Location = m_formLocationAndSizeList[1].FormLocation;
            this._spikeEventForm.Size = m_formLocationAndSizeList[1].FormSize;
            this.ShowAsChildForm(this._spikeEventForm);

            // ChartForm
            this._numberOfBurstsInATraceForm = new ChartForm(false, this, 4, _selectedTraceNo);
            // The charts form a two-by-two grid under the spike-event form. Each chart is half
            // that form's width minus 2, with 3-pixel row gaps and a height taken from slot 2. For
            // a 1000-pixel spike-event form, each chart is 498 pixels wide and the right column
            // starts 502 pixels past slot 2's X.
            int formX = m_formLocationAndSizeList[1].FormLocation.X;
            int leftFormX = formX;
            int formY = m_formLocationAndSizeList[1].FormLocation.Y + m_formLocationAndSizeList[1].FormSize.Height + 3;
            int formWidth = (int)(m_formLocationAndSizeList[1].FormSize.Width * 0.5 - 2);
            int formHeight = m_formLocationAndSizeList[2].FormSize.Height;
            this.SetForm(new Point(formX, formY), formWidth, formHeight, this._numberOfBurstsInATraceForm);
            this._numberOfBurstsInATraceForm.Text = "Number of bursts in a trace";

            // InterBurstInterval
            this._interBurstIntervalForm = new ChartForm(false, this, 2, _selectedTraceNo);
            // The right column is offset from slot 2's X, while the left column keeps slot 1's X.
            formX = m_formLocationAndSizeList[2].FormLocation.X + formWidth + 4;
            this.SetForm(new Point(formX, formY), formWidth, formHeight, this._interBurstIntervalForm);
            this._interBurstIntervalForm.Text = "Inter-burst interval";

            // NumberOfSpikesInABurst
            this._numberOfSpikesInABurstForm = new ChartForm(false, this, 0, _selectedTraceNo);
            // The second row starts one chart height plus 3 pixels lower and reuses the left and
            // right X values.
            formY = formY + formHeight + 3;
            this.SetForm(new Point(leftFormX, formY), formWidth, formHeight, this._numberOfSpikesInABurstForm);
            this._numberOfSpikesInABurstForm.Text = "Number of spikes in a burst";

            // DurationOfABurst
            this._durationOfABurstForm = new ChartForm(false, this, 1, _selectedTraceNo);
            this.SetForm(new Point(formX, formY), formWidth, formHeight, this._durationOfABurstForm);
            this._durationOfABurstForm.Text = "Duration of a burst";

            // InformationForm
            this._infoForm = new InformationForm(false, this);
            // The information form sits under the grid and spans the full spike-event width.
            formY = formY + formHeight + 3;
            this.SetForm(new Point(leftFormX, formY), m_formLocationAndSizeList[1].FormSize.Width, formHeight, this._infoForm);
            this._infoForm.Text = "Information";
            this.ShowAsChildForm(this._infoForm);

            // Saved so Execute can recreate the information form at the same bounds.
            _informationFormPosition = new Rectangle(leftFormX, formY, m_formLocationAndSizeList[1].FormSize.Width, formHeight);
        }

        /// <summary>
        /// Show child form.
        /// </summary>
        public void ShowAsChildForm(Form form)
        {
            // Making the form an MDI child with TopLevel off keeps it inside the main window's
            // client area.
            form.MdiParent = this;
            form.TopLevel = false;
            form.Show();
            form.BringToFront();
        }

        /// <summary>
        /// method to show an error message
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            // The message box is modal and owned by this form, so it stays in front of the main
            // window.
            MessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        private void SetSmallForm()
        {
            // Fixed pixel units for the compact layout; SetChildForms derives every position and
            // size from them.
            int xSpace = 4;
            int ySpace = 2;
            int yInitial = 25;
            int xUnit = 208;
            int yUnit = 85;

            // Set before SetChildForms, because the flag is passed to each new child form's
            // constructor.
            this._isSmallForm = true;

            this.SetChildForms(xSpace, ySpace, yInitial, xUnit, yUnit);
        }

        private void SetBigForm()
        {
            // Fixed pixel units for the larger layout.
            int xSpace = 4;
            int ySpace = 2;
            int yInitial = 25;
            int xUnit = 315;
            int yUnit = 90;

            this._isSmallForm = false;

            this.SetChildForms(xSpace, ySpace, yInitial, xUnit, yUnit);
        }

        /// <summary>
        /// Builds a fresh instance of every child form at fixed pixel positions. The parameter form
        /// starts on trace 1.
        /// </summary>
        private void SetChildForms(int xSpace, int ySpace, int yInitial, int xUnit, int yUnit)
        {
            // Set form for parameter from
            this._paraForm = new ParameterForm(this._isSmallForm, this._detectionParam[0], this, 1);
            // At a width of 1280, the parameter form is taller. With the big units, Y is 25 + 6 +
            // 630 - 54 = 607 and the height is 315 + 342 = 657.
            if (this.Width == 1280)
            {
                this.SetForm(new Point(xSpace, yInitial + (3 * ySpace) + 2 * xUnit - 54), xUnit, xUnit + 342, this._paraForm);
            }
            else
            {
                this.SetForm(new Point(xSpace, yInitial + (3 * ySpace) + 2 * xUnit - 108), xUnit, xUnit + 124, this._paraForm);
            }

            // Set form for spike event
            this._spikeEventForm = new SpikeEventForm(this);
            // The spike-event form spans five units plus one gap, to the right of the parameter
            // column.
            this.SetForm(new Point((2 * xSpace) + xUnit, yInitial + ySpace), 5 * xUnit + xSpace, yUnit + 60, this._spikeEventForm);
            this._spikeEventForm.Text = "Spike events";

            // Set form for burst number form
            this._numberOfBurstsInATraceForm = new ChartForm(this._isSmallForm, this, 4, _selectedTraceNo);
            // The charts are 2.5 units wide and 3 units tall. The left column starts after one
            // unit and the right column at 3.5 units.
            this.SetForm(new Point(xUnit + 2 * xSpace, yInitial + 2 * ySpace + 1 * yUnit + 60), (int)(2.5 * xUnit), 3 * yUnit, this._numberOfBurstsInATraceForm);
            this._numberOfBurstsInATraceForm.Text = "Number of bursts in a trace";


            // Set form for spike degree form
            this._numberOfSpikesInABurstForm = new ChartForm(this._isSmallForm, this, 0, _selectedTraceNo);
            this.SetForm(new Point(xUnit + 2 * xSpace, yInitial + 3 * ySpace + 4 * yUnit + 60), (int)(2.5 * xUnit), 3 * yUnit, this._numberOfSpikesInABurstForm);
            this._numberOfSpikesInABurstForm.Text = "Number of spikes in a burst";


            // Set form for interval form
            this._interBurstIntervalForm = new ChartForm(this._isSmallForm, this, 2, _selectedTraceNo);
            this.SetForm(new Point((int)(3.5 * xUnit) + 3 * xSpace, yInitial + 2 * ySpace + yUnit + 60), (int)(2.5 * xUnit), 3 * yUnit, this._interBurstIntervalForm);
            this._interBurstIntervalForm.Text = "Inter-burst interval";


            // Set form for duration form
            this._durationOfABurstForm = new ChartForm(this._isSmallForm, this, 1, _selectedTraceNo);
            this.SetForm(new Point((int)(3.5 * xUnit) + 3 * xSpace, yInitial + 3 * ySpace + 4 * yUnit + 60), (int)(2.5 * xUnit), 3 * yUnit, this._durationOfABurstForm);
            this._durationOfABurstForm.Text = "Duration of a burst";


            // Set form for information form
            this._infoForm = new InformationForm(this._isSmallForm, this);
            this.SetForm(new Point(xUnit + 2 * xSpace, yInitial + 4 * ySpace + 7 * yUnit + 60), 5 * xUnit + xSpace, 3 * yUnit, this._infoForm);
            this._infoForm.Text = "Information";

            // Recorded with the same bounds as the information form just placed, for later
            // recreation by Execute.
            _informationFormPosition = new Rectangle(xUnit + 2 * xSpace, yInitial + 4 * ySpace + 7 * yUnit + 60, 5 * xUnit + xSpace, 3 * yUnit);
        }

        private void ClearChart()
        {
            // Clears the four charts and the information table but not the spike-event chart,
            // which callers clear separately.
            this._numberOfSpikesInABurstForm.ClearChart();
            this._durationOfABurstForm.ClearChart();
            this._interBurstIntervalForm.ClearChart();
            this._numberOfBurstsInATraceForm.ClearChart();
            this._infoForm._informationTable.Clear();
        }

        /// <summary>
        /// This method is to set size and locate the child windows
        /// </summary>
        private void SetForm(Point location, int width, int height, Form form)
        {
            // Like ShowAsChildForm, but sets the location and size before showing the form.
            form.MdiParent = this;
            form.TopLevel = false;
            form.Location = location;
            form.Width = width;
            form.Height = height;
            form.Show();
            form.BringToFront();
        }

        private void StartLauncher()
        {
            // The launcher executable is looked for in the parent directory of the startup folder.
            string launcherFilePath = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.StartupPath), "MobiusOfflineToolkitLauncher.exe");

            // A missing launcher shows an error instead of letting Process.Start throw.
            if (!File.Exists(launcherFilePath))
            {
                this.ShowErrorMessage("The launcher executable file cannot be found.");
                return;
            }

            System.Diagnostics.Process.Start(launcherFilePath);
        }

        /// <summary>
        /// Close this form
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // An exception while saving or starting the launcher falls into the empty catch, and
            // the finally block still ends the application.
            try
            {
                // Parameters and trace count are written back only when traces were loaded.
                if (this._traceDataList.Count != 0)
                {
                    this._paramFromFile.WriteTraceCountToXmlFile(this._traceDataList.Count);
                    this._paramFromFile.WriteParamToXmlFile(this._traceDataList.Count);
                }
                StartLauncher();
            }
            catch
            {
            }
            finally
            {
                Application.Exit();
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog on every path, including errors.
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = "Open input file.";
                openFileDialog.Filter = "CSV (*.csv) | *.csv| All Files (*.*)|*.*";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Old results are cleared before reading, so a failed read leaves empty
                        // views instead of stale ones.
                        this._spikeEventForm.ClearChart();
                        this.ClearChart();
                        // Cleared in place, so anything holding this list through TraceDataList
                        // sees the new data.
                        this._traceDataList.Clear();
                        this._infomation = null;

                        if (this._input != null)
                        {
                            this._input = null;
                        }
                        // ReadCsv takes the list by reference and fills it with one TraceData per
                        // trace.
                        this._input = new InputFile(openFileDialog.FileName);
                        this._input.ReadCsv(ref this._traceDataList);
                        // The trace count becomes the selector's range, and the selector is reset
                        // to the first trace.
                        this._maxTraceNumber = this._traceDataList.Count;
                        this._paraForm.SetMinMaxTraceNumber(this._maxTraceNumber);
                        this._paraForm.SetTraceNumber(1);
                        this._fileNameLabel.Text = "File: " + System.IO.Path.GetFileName(openFileDialog.FileName);
                        this._paraForm._traceNumBox.Enabled = true;
                        // The parameter form shows channel 0's detection parameters.
                        this._paraForm.SetParam(this._detectionParam[0]);
                        this._fileReaded = true;

                        // The batch-export folder defaults to the folder of the opened file, both
                        // in the parameter form and in the export manager.
                        var inputFileFolderPath = Path.GetDirectoryName(openFileDialog.FileName);
                        this._paraForm._batchExportFolderPath.Text = inputFileFolderPath;
                        m_batchExportManager.SaveFolderPath = inputFileFolderPath;

                        // Export stays hidden until a detection run succeeds.
                        this._paraForm._exportButton.Visible = false;
                        this.batchExportToolStripMenuItem.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                        // The return skips the channel selection below, so the views stay cleared
                        // after a failed read.
                        this.ShowErrorMessage(ex.Message);
                        return;
                    }
                }
            }
            // This also runs when the dialog is cancelled, selecting channel 0 for the current
            // trace.
            this._paraForm.SelectedChannel(0, this._selectedTraceNo);
        }

        public void UpdateCharts()
        {
            // A negative channel from the parameter form means nothing is selected, and no chart
            // is touched.
            int selectedChannel = this._paraForm.GetSelectedChannel();
            int selectTrace = this._selectedTraceNo;
            this._selectedChannel = selectedChannel;

            if (selectedChannel < 0)
            {
                return;
            }
            // Needs loaded traces and a valid 1-based trace number; SelectedTraceNo - 1 indexes
            // the list.
            ChannelData channelData = this._traceDataList[this.SelectedTraceNo - 1].ChannelData[selectedChannel];

            // Before detection has run, BurstData is null, and the charts are left as they are.
            if (channelData.BurstData == null)
            {
                return;
            }

            // The spike-event chart is redrawn only when both spike data and spike-event X values
            // exist.
            if (channelData.SpikeData != null)
            {
                if (channelData.BurstData.ChartData.ChartOfSpikeEvent_X != null)
                {
                    this._spikeEventForm.UpdateChart(selectedChannel, this._chartDisplayParams[0, 0, 0], _selectedTraceNo);
                    this._paraForm.SetTraceText(selectTrace);
                }
            }

            // Number of spikes in a burst
            if (channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_X != null &&
                channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_Y != null)
            {
                this._numberOfSpikesInABurstForm.ChartClear();
                // The trace number is stamped on this channel's display parameters before drawing.
                this._chartDisplayParams[selectedChannel, 0, _selectedTraceNo - 1].TraceNumber = SelectedTraceNo;
                this._numberOfSpikesInABurstForm.Drawchart(selectedChannel, 0,
                    channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_X,
                    channelData.BurstData.ChartData.ChartOfNumberOfSpikesInABurst_Y, this._chartDisplayParams, _traceDataList[SelectedTraceNo - 1], _selectedTraceNo - 1);
            }
            else
            {
                this._numberOfSpikesInABurstForm.ChartClear();
            }

            // Duration of a burst
            if (channelData.BurstData.ChartData.ChartDurationOfABurst_X != null &&
                channelData.BurstData.ChartData.ChartDurationOfABurst_Y != null &&
                channelData.BurstData.ChartData.ChartDurationOfABurst_X.Length != 0 &&
                channelData.BurstData.ChartData.ChartDurationOfABurst_Y.Length != 0)
            {
                this._chartDisplayParams[selectedChannel, 1, _selectedTraceNo - 1].TraceNumber = _selectedTraceNo;
                this._durationOfABurstForm.Drawchart(selectedChannel, 1, channelData.BurstData.ChartData.ChartDurationOfABurst_X,
                    channelData.BurstData.ChartData.ChartDurationOfABurst_Y, this._chartDisplayParams, _traceDataList[SelectedTraceNo - 1], _selectedTraceNo - 1);
            }
            else
            {
                this._durationOfABurstForm.ChartClear();
            }

            // Inter-burst interval
            IBICalclator ibiCalculator = new IBICalclator();
            ibiCalculator.GetIBIList(ref this._traceDataList);

            if (channelData.BurstData.ChartData.ChartInterBurstInterval_X != null &&
                channelData.BurstData.ChartData.ChartInterBurstInterval_Y != null &&
                channelData.BurstData.ChartData.ChartInterBurstInterval_X.Length != 0 &&
                channelData.BurstData.ChartData.ChartInterBurstInterval_Y.Length != 0)
            {
                // Each nonzero interval becomes 1 / (interval / 1000), and a zero interval stays
                // zero, so no division by zero occurs.
                double[] ibi = new double[channelData.IBIData.Ibi.Count];

                for (int i = 0; i < ibi.Length; i++)
                {
                    ibi[i] = (channelData.IBIData.Ibi[i] == 0) ? 0 : 1 / (channelData.IBIData.Ibi[i] / 1000);
                }

                this._chartDisplayParams[selectedChannel, 2, SelectedTraceNo - 1].TraceNumber = SelectedTraceNo;
                // X values come from IBIData.Time and Y values from the converted intervals. The
                // ChartInterBurstInterval arrays only decide whether to draw.
                this._interBurstIntervalForm.Drawchart(selectedChannel, 2,
                    channelData.IBIData.Time.ToArray(),
                    ibi,
                    this._chartDisplayParams, _traceDataList[SelectedTraceNo - 1], _selectedTraceNo - 1);
            }
            else
            {
                this._interBurstIntervalForm.ChartClear();
            }

            // Number of bursts in a trace
            if (channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_X != null &&
                channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y != null)
            {
                // A real line is drawn only when at least one trace has a nonzero burst count and
                // X is non-empty. An empty or all-zero Y draws a single point at (0, 0) instead.
                if ((channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y.Length > 0) &&
                (channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y.Max() != 0))
                {
                    if (channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_X.Length != 0)
                    {
                        this._numberOfBurstsInATraceForm.UpdateChartType(System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line);

                        this._chartDisplayParams[selectedChannel, 4, SelectedTraceNo - 1].TraceNumber = SelectedTraceNo;
                        this._numberOfBurstsInATraceForm.Drawchart(selectedChannel, 4, channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_X,
                            channelData.BurstData.ChartData.ChartNumberOfBurstInATrace_Y, this._chartDisplayParams, _traceDataList[_selectedTraceNo - 1],
                            _selectedTraceNo - 1);

                        this._numberOfBurstsInATraceForm.UpdateChartType(System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line);
                    }
                }
                else
                {
                    // Fresh one-element arrays hold zero, which gives that single point.
                    double[] chartNumberOfBurstInATrace_X = new double[1];
                    double[] chartNumberOfBurstInATrace_Y = new double[1];

                    this._chartDisplayParams[selectedChannel, 4, _selectedTraceNo - 1].TraceNumber = _selectedTraceNo;

                    this._numberOfBurstsInATraceForm.UpdateChartType(System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line);

                    this._numberOfBurstsInATraceForm.Drawchart(selectedChannel, 4, chartNumberOfBurstInATrace_X,
                        chartNumberOfBurstInATrace_Y, this._chartDisplayParams, _traceDataList[SelectedTraceNo - 1],
                        _selectedTraceNo - 1);

                    this._numberOfBurstsInATraceForm.UpdateChartType(System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line);
                }
            }
            else
            {
                this._numberOfBurstsInATraceForm.ChartClear();
            }
            // Repaints the main window and its children after the charts change.
            this.Refresh();
        }

        /// <summary>
        /// Get selected channel
        /// </summary>
        /// <returns>selected channel</returns>
        public int GetSelectedChannel()
        {
            return this._paraForm.GetSelectedChannel();
        }

        public void UpdateParam(int ch)
        {
            // The channel must be a valid index into the detection parameters.
            this._paraForm.SetParam(this._detectionParam[ch]);
        }

        /// <summary>
        /// Burst Detection
        /// </summary>
        public async void Execute()
        {
            // Execute is async void, so every exception is caught inside and shown as a message.
            this.SelectedChannel = this._paraForm.GetSelectedChannel();
            bool burstDetectionSucceeded = false;

            try
            {
                // Validation happens before the window is disabled or any task starts.
                string messageString = this.CheckParametersForBurstDetection();
                if (messageString != null)
                {
                    this.ShowErrorMessage(messageString);
                    return;
                }

                // The window stays disabled during detection, and the finally block re-enables it.
                this.Enabled = false;
                this.m_cancellationTokenSource = new CancellationTokenSource();
                // The progress total is traces times channels. For example, 10 traces with 4
                // channels give 40 steps.
                this.ShowProgressForm(this._maxTraceNumber * TraceData.CHANNEL_COUNT, this.m_cancellationTokenSource);
                // Progress<int> is created on the UI thread, so its callbacks run there and may
                // touch the progress form.
                var progress = new Progress<int>(this.UpdateProgressForm);
                SpikeData spikeData = new SpikeData();
                // Detection runs off the UI thread on the shared trace list. The disabled window
                // keeps the user from changing the list meanwhile.
                burstDetectionSucceeded = await Task.Run<bool>((() => spikeData.GetBurstDataOfAllChannels(this._detectionParam, this._traceDataList, progress,
                    this.m_cancellationTokenSource)));
                int channelIndex;
                int targetTraceIndex;
                if (burstDetectionSucceeded)
                {
                    // Each trace and channel gets a series of every trace's burst count for that
                    // channel. X runs from 1 to N, and Y is the count in each trace. With 3 traces
                    // whose counts on a channel are 2, 0 and 5, each trace stores X = [1, 2, 3]
                    // and Y = [2, 0, 5].
                    for (int traceIndex = 0; traceIndex < this._traceDataList.Count; ++traceIndex)
                    {
                        for (channelIndex = 0; channelIndex < TraceData.CHANNEL_COUNT; ++channelIndex)
                        {
                            // Arrays are allocated only when missing, sized to the current trace
                            // count.
                            if (this._traceDataList[traceIndex].ChannelData[channelIndex].BurstData.ChartData.ChartNumberOfBurstInATrace_X == null)
                                this._traceDataList[traceIndex].ChannelData[channelIndex].BurstData.ChartData.ChartNumberOfBurstInATrace_X = new double[this._traceDataList.Count];
                            if (this._traceDataList[traceIndex].ChannelData[channelIndex].BurstData.ChartData.ChartNumberOfBurstInATrace_Y == null)
                                this._traceDataList[traceIndex].ChannelData[channelIndex].BurstData.ChartData.ChartNumberOfBurstInATrace_Y = new double[this._traceDataList.Count];
                            for (targetTraceIndex = 0; targetTraceIndex < this._traceDataList.Count; ++targetTraceIndex)
                            {
                                this._traceDataList[traceIndex].ChannelData[channelIndex].BurstData.ChartData.ChartNumberOfBurstInATrace_X[targetTraceIndex] = targetTraceIndex + 1;
                                this._traceDataList[traceIndex].ChannelData[channelIndex].BurstData.ChartData.ChartNumberOfBurstInATrace_Y[targetTraceIndex] = this._traceDataList[targetTraceIndex].ChannelData[channelIndex].BurstData.BurstCount;
                            }
                        }
                    }
                    // Runs after the series are built, because UpdateCharts reads them.
                    this.UpdateCharts();

                    // Recreated at the saved bounds if the information form no longer exists;
                    // otherwise its table is emptied first.
                    if (this._infoForm == null)
                    {
                        this._infoForm = new InformationForm(this._isSmallForm, this);
                        this.SetForm(this._informationFormPosition.Location, this._informationFormPosition.Size.Width, this._informationFormPosition.Size.Height, this._infoForm);
                        this._infoForm.Text = "Information";
                    }
                    else
                        this._infoForm._informationTable.Clear();
                    
                    // A new Information object bound to the form receives the results of all
                    // traces.
                    this._infomation = new Information(this._infoForm);
                    this._infoForm.WriteResultsToTable(this._traceDataList, this._infomation);

                    // Export is enabled only after a successful run.
                    this._paraForm._exportButton.Visible = true;
                    this.batchExportToolStripMenuItem.Enabled = true;
                }
                else
                {
                    // After a failed run, the views are cleared and every trace's burst and
                    // interval data is reset, so no partial results remain.
                    this._spikeEventForm.ClearChart();
                    this.ClearChart();
                    this.ClearAnalyzedData();
                    this._infomation = null;
                    this._paraForm.SelectedChannel(0, this._selectedTraceNo);
                    this._paraForm._exportButton.Visible = false;
                    this.batchExportToolStripMenuItem.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                this.ShowErrorMessage(ex.Message);
            }
            finally
            {
                // Runs on every path, including the early validation return. The ?. covers the
                // case where no progress form was created.
                this.Enabled = true;
                this.BringToFront();
                this.m_progressForm?.Close();
            }
        }

        private void ClearAnalyzedData()
        {
            // Every trace and channel gets fresh, empty burst and inter-burst objects instead of
            // null.
            for (int traceIndex = 0; traceIndex < this._traceDataList.Count; ++traceIndex)
            {
                for (int channelIndex = 0; channelIndex < TraceData.CHANNEL_COUNT; ++channelIndex)
                {
                    this._traceDataList[traceIndex].ChannelData[channelIndex].BurstData = new BurstData();
                    this._traceDataList[traceIndex].ChannelData[channelIndex].IBIData = new InterBurstIntervalDat();
                }
            }
        }

        /// <summary>
        /// Shows the progress form.
        /// </summary>
        private void ShowProgressForm(int count, CancellationTokenSource cancellationTokenSource)
        {
            // Shown without blocking, so Execute can go on to await detection. The form holds the
            // same cancellation source that detection receives.
            m_progressForm = new ProgressForm(count, cancellationTokenSource);
            m_progressForm.Show();
        }

        /// <summary>
        /// Update the progress form.
        /// </summary>
        private void UpdateProgressForm(int val)
        {
            // Advances the bar by one step per report.
            m_progressForm.ProgressBar.PerformStep();
        }

        /// <summary>
        /// Check values of detection parameters.
        /// </summary>
        private string CheckParametersForBurstDetection()
        {
            // Only the selected channel's parameters are checked. The first rule that fails
            // returns its message, and null means all passed.
            string messageString = null;
            var selectedCh = this._paraForm.GetSelectedChannel();

            // Negative values fail; zero passes these checks.
            if (this._detectionParam[selectedCh].MaxIntervalToStartBurst < 0)
            {
                messageString = "[Max. interval to start burst] should be positive value.";
                return messageString;
            }
            if (this._detectionParam[selectedCh].MaxIntervalToEndBurst < 0)
            {
                messageString = "[Max. interval to end burst] should be positive value.";
                return messageString;
            }
            if (this._detectionParam[selectedCh].MinNumberOfSpikesInABurst < 0)
            {
                messageString = "[MIN. number of spikes in a burst] should be positive value";
                return messageString;
            }
            if (this._detectionParam[selectedCh].MinDurationOfABurst < 0)
            {
                messageString = "[MIN. duration of a burst] should be positive value";
                return messageString;
            }
            if (this._detectionParam[selectedCh].MinIntervalBetweenBurst < 0)
            {
                messageString = "[MIN. interval between bursts] should be positive value";
                return messageString;
            }
            // The start interval must be strictly less than the end interval: 300 and 350 pass,
            // while equal values fail.
            if (this._detectionParam[selectedCh].MaxIntervalToStartBurst >= this._detectionParam[selectedCh].MaxIntervalToEndBurst)
            {
                messageString = "[MAX. interval to end burst] should be bigger than [Max. interval to start burst].";
            }
            return messageString;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void settingForAllChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reopens the dialog on the tab used last time.
            this.SetPreferences(m_chartPropertiesDialogSelectedTab);
        }

        /// <summary>
        /// Sets the chart preferences.
        /// </summary>
        public void SetPreferences(int tabNumber)
        {
            try
            {
                // The dialog receives the shared display-parameter array and this form.
                using (var dlg = new AllGraphPropertiesDialog(_chartDisplayParams, this, tabNumber))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // The tab is remembered only on OK, and the charts are redrawn only when
                        // traces are loaded.
                        m_chartPropertiesDialogSelectedTab = dlg.SelectedTabIndex;
                        if (this._traceDataList.Count != 0)
                        {
                            this.UpdateCharts();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ShowErrorMessage(ex.Message);
            }
        }

        private void batchExportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The export dialog is modal and owned by this form; the using block disposes it
            // afterwards.
            using (var batchExportForm = new BatchExportForm(this))
            {
                batchExportForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Batch export of the selected channel (OK of the BatchExport form).
        /// </summary>
        public void SaveResultsInBatch(string folderPath, string imageFormat)
        {
            // A missing folder or an empty selection produces a warning and stops the export
            // before any file check.
            if (!Directory.Exists(folderPath))
            {
                string message = "The specified folder for the batch export does not exists. Press the [...] button, and set a proper folder.";
                MessageBox.Show(this, message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (this.m_batchExportManager.IsNoSelection)
            {
                string message = "There is no selection for the reults data to be exported. Please check appropriate boxes, and try the batch export again.";
                MessageBox.Show(this, message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The chosen folder is copied back to the parameter form's path box.
            this._paraForm._batchExportFolderPath.Text = folderPath;
            // Output names are based on the input file name without its extension, so "run.csv"
            // becomes "run".
            string fileName = Path.GetFileNameWithoutExtension(this._input.FileName);

            // Saving goes ahead only when CheckIfFileExists returns true.
            if (this.m_batchExportManager.CheckIfFileExists(this, folderPath, fileName))
            {
                this.m_batchExportManager.SaveResults(this, folderPath, fileName);
            }
        }

        private void singleChannelBurstAnalysisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens a help PDF found through a path relative to the startup folder.
            Process.Start(Application.StartupPath + @"\..\manual\Single-Channel_Burst_Analysis_Help-003.pdf");
        }

        private void multiChannelBurstAnalysisToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(Application.StartupPath + @"\..\manual\Multi-Channel_Burst_Analysis_Help-003.pdf");
        }

        private void showFAManualMenu_Click(object sender, EventArgs e)
        {
            Process.Start(Application.StartupPath + @"\..\manual\FFT_Analysis_Help-001.pdf");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The standard designer disposal pattern: components are released only on an explicit
            // dispose.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Burst_Analysis.MainForm));
            this._menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingForAllChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.batchExportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.singleChannelBurstAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multiChannelBurstAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showFAManualMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._fileNameStrip = new System.Windows.Forms.StatusStrip();
            this._fileNameLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._menuStrip.SuspendLayout();
            this._fileNameStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _menuStrip
            // 
            this._menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem});
            this._menuStrip.Location = new System.Drawing.Point(0, 0);
            this._menuStrip.Name = "_menuStrip";
            this._menuStrip.Size = new System.Drawing.Size(1264, 24);
            this._menuStrip.TabIndex = 0;
            this._menuStrip.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.openToolStripMenuItem.Text = "&Open File...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(137, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.exitToolStripMenuItem.Text = "&Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingForAllChartToolStripMenuItem,
            this.batchExportToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // settingForAllChartToolStripMenuItem
            // 
            this.settingForAllChartToolStripMenuItem.Name = "settingForAllChartToolStripMenuItem";
            this.settingForAllChartToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.settingForAllChartToolStripMenuItem.Text = "&Preferences...";
            this.settingForAllChartToolStripMenuItem.Click += new System.EventHandler(this.settingForAllChartToolStripMenuItem_Click);
            // 
            // batchExportToolStripMenuItem
            // 
            this.batchExportToolStripMenuItem.Enabled = false;
            this.batchExportToolStripMenuItem.Name = "batchExportToolStripMenuItem";
            this.batchExportToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.batchExportToolStripMenuItem.Text = "&Batch Export...";
            this.batchExportToolStripMenuItem.Click += new System.EventHandler(this.batchExportToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.singleChannelBurstAnalysisToolStripMenuItem,
            this.multiChannelBurstAnalysisToolStripMenuItem,
            this.showFAManualMenu});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // singleChannelBurstAnalysisToolStripMenuItem
            // 
            this.singleChannelBurstAnalysisToolStripMenuItem.Name = "singleChannelBurstAnalysisToolStripMenuItem";
            this.singleChannelBurstAnalysisToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.singleChannelBurstAnalysisToolStripMenuItem.Text = "&Single-Channel Burst Analysis";
            this.singleChannelBurstAnalysisToolStripMenuItem.Click += new System.EventHandler(this.singleChannelBurstAnalysisToolStripMenuItem_Click);
            // 
            // multiChannelBurstAnalysisToolStripMenuItem
            // 
            this.multiChannelBurstAnalysisToolStripMenuItem.Name = "multiChannelBurstAnalysisToolStripMenuItem";
            this.multiChannelBurstAnalysisToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.multiChannelBurstAnalysisToolStripMenuItem.Text = "&Multi-Channel Burst Analysis";
            this.multiChannelBurstAnalysisToolStripMenuItem.Click += new System.EventHandler(this.multiChannelBurstAnalysisToolStripMenuItem_Click);
            // 
            // showFAManualMenu
            // 
            this.showFAManualMenu.Name = "showFAManualMenu";
            this.showFAManualMenu.Size = new System.Drawing.Size(246, 22);
            this.showFAManualMenu.Text = "&FFT Analysis";
            this.showFAManualMenu.Click += new System.EventHandler(this.showFAManualMenu_Click);
            // 
            // _fileNameStrip
            // 
            this._fileNameStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this._fileNameStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._fileNameLabel});
            this._fileNameStrip.Location = new System.Drawing.Point(0, 24);
            this._fileNameStrip.Name = "_fileNameStrip";
            this._fileNameStrip.Size = new System.Drawing.Size(1264, 22);
            this._fileNameStrip.TabIndex = 1;
            this._fileNameStrip.Text = "fileName";
            // 
            // _fileNameLabel
            // 
            this._fileNameLabel.Name = "_fileNameLabel";
            this._fileNameLabel.Size = new System.Drawing.Size(36, 17);
            this._fileNameLabel.Text = "File: ";
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1264, 985);
            this.Controls.Add(this._fileNameStrip);
            this.Controls.Add(this._menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this._menuStrip;
            this.Name = "MainForm";
            this.Text = "Single-Channel Burst Analysis Ver 1.4.5";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this._menuStrip.ResumeLayout(false);
            this._menuStrip.PerformLayout();
            this._fileNameStrip.ResumeLayout(false);
            this._fileNameStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
