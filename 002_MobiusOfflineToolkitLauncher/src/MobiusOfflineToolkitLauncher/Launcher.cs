/*
 * Shows a small dialog where the user picks an analysis program and a window size, then starts
 * that program from the "bin" folder beside the launcher. On construction it builds executable
 * paths in the same row order as the program list. It fills the controls with defaults, then
 * applies the choices stored in AppSettings.xml when that file can be read. Start saves the
 * current choices back to that file, runs the program and closes the dialog. If the executable is
 * missing, it only shows an error.
 */
namespace MobiusOfflineToolkitLauncher {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public class Launcher : System.Windows.Forms.Form {
        /// <summary>
        /// Stored one directory above Application.UserAppDataPath, both when reading and when
        /// writing.
        /// </summary>
        public const string APP_SETTINGS_FILE_NAME = "AppSettings.xml";
        private System.Windows.Forms.RadioButton _smallRadioButton;
        private System.Windows.Forms.RadioButton _largeRadioButton;
        private System.Windows.Forms.Button _startButton;
        private System.Windows.Forms.Label _windowSizeLabel;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.ComboBox _applicationComboBox;
        private System.Windows.Forms.Label _applicationLabel;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Index i holds the full path for PROGRAM_LIST row i, for example
        /// "&lt;startup&gt;\bin\FFTAnalysis.exe" at index 2.
        /// </summary>
        private string[] m_appPathList = null;

        public Launcher() {
            // Must run first, because the later steps use controls created here.
            this.InitializeComponent();

            this.Font = new Font("Arial", 9);

            CreateAppPathList();
            InitializeControls();
        } // constructor

        private void CreateAppPathList() {
            m_appPathList = new string[ConstProvider.PROGRAM_LIST.GetLength(0)];

            string startupPath = Application.StartupPath;
            for (int i = 0; i < ConstProvider.PROGRAM_LIST.GetLength(0); i++) {
                string appFileName = ConstProvider.PROGRAM_LIST[i, 1];
                m_appPathList[i] = Path.Combine(startupPath, "bin", appFileName);
            }
        }

        private void InitializeControls() {
            try {
                DefaultInitialization();
                // On any failure below, such as malformed XML, the catch restores defaults.
                string settingFilePath = Path.GetDirectoryName(Application.UserAppDataPath) + "\\" + APP_SETTINGS_FILE_NAME;
                if (File.Exists(settingFilePath)) {
                    CommonAppSettings appSettings = ReadAppSettings(settingFilePath);
                    // The combo box is already filled by DefaultInitialization, so the saved name
                    // is matched against those items.
                    _applicationComboBox.SelectedItem = appSettings.m_applicationName;
                    // Only an exact 1920 x 1080 match selects the large button; any other stored
                    // size falls back to small.
                    if (appSettings.m_displaySize == ConstProvider.LARGE_DISPLAY_SIZE) {
                        _largeRadioButton.Checked = true;
                    } else {
                        _smallRadioButton.Checked = true;
                    }
                }
            } catch (Exception) {
                DefaultInitialization();
            }
        } // method InitializeControls

        private void DefaultInitialization() {
            // Clearing first keeps the second call from the catch block from adding duplicate
            // items.
            _applicationComboBox.Items.Clear();
            for (int i = 0; i < ConstProvider.PROGRAM_LIST.GetLength(0); i++)
                _applicationComboBox.Items.Add(ConstProvider.PROGRAM_LIST[i, 0]);
            // Selects the first program so SelectedIndex is valid for the Start button.
            _applicationComboBox.SelectedIndex = 0;
            _smallRadioButton.Checked = true;
        }

        private CommonAppSettings ReadAppSettings(string appSettingsFilePath) {
            XmlSerializer serializer = new XmlSerializer(typeof(CommonAppSettings));
            using (FileStream fileStream = new FileStream(appSettingsFilePath, FileMode.Open)) {
                // The using block closes the file even when deserialization throws.
                return (CommonAppSettings)serializer.Deserialize(fileStream);
            }
        } // method ReadAppSettings

        private void _startButton_Click(object sender, EventArgs e) {
            // Valid because the combo items and m_appPathList share PROGRAM_LIST's row order.
            string appPath = m_appPathList[_applicationComboBox.SelectedIndex];
            if (File.Exists(appPath)) {
                // Settings are saved only for an existing executable. SaveAppSettings handles its
                // own errors, so launching continues even if saving fails.
                SaveAppSettings();
                Process.Start(appPath);
                Close();
            } else {
                MessageBox.Show("This executable file cannot be found." + appPath, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // method _startButton_Click

        private void _cancelButton_Click(object sender, EventArgs e) {
            Close();
        }

        private void SaveAppSettings() {
            try {
                string configUserFilePath = Path.GetDirectoryName(Application.UserAppDataPath) + "\\" + APP_SETTINGS_FILE_NAME;
                XmlSerializer serializer = new XmlSerializer(typeof(CommonAppSettings));
                // FileMode.Create replaces any earlier settings file.
                FileStream fileStream = new FileStream(configUserFilePath, FileMode.Create);
                serializer.Serialize(fileStream, GetAppSettings());
                fileStream.Close();
            } catch (Exception) {
                MessageBox.Show("The application settings cannot be saved.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        } // method SaveAppSettings

        private CommonAppSettings GetAppSettings() {
            CommonAppSettings appSettings = new CommonAppSettings();
            appSettings.m_applicationName = (string)_applicationComboBox.SelectedItem;
            // Produces the same Size values that InitializeControls compares against when reading.
            appSettings.m_displaySize = _largeRadioButton.Checked ? ConstProvider.LARGE_DISPLAY_SIZE : ConstProvider.SMALL_DISPLAY_SIZE;
            return appSettings;
        } // method GetAppSettings

        #region Public methods

        /// <summary>
        /// Applies Path.GetDirectoryName level times, so "a\b\c\d" with level 2 gives "a\b". A
        /// level of zero or less returns the path unchanged.
        /// </summary>
        public static string GetParentDirectory(string path, int level) {
            string parentDirectory = path;
            for (int i = 0; i < level; i++) {
                parentDirectory = Path.GetDirectoryName(parentDirectory);
            }
            return parentDirectory;
        }

        #endregion Public methods

        #region Constructor and Destructor

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enter triggers Start and Esc triggers Exit. The form caption is the title
        /// DualLaunchPreventer searches for.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Launcher));
            this._smallRadioButton = new System.Windows.Forms.RadioButton();
            this._largeRadioButton = new System.Windows.Forms.RadioButton();
            this._startButton = new System.Windows.Forms.Button();
            this._windowSizeLabel = new System.Windows.Forms.Label();
            this._cancelButton = new System.Windows.Forms.Button();
            this._applicationComboBox = new System.Windows.Forms.ComboBox();
            this._applicationLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _smallRadioButton
            // 
            this._smallRadioButton.AutoSize = true;
            this._smallRadioButton.Checked = true;
            this._smallRadioButton.Location = new System.Drawing.Point(29, 92);
            this._smallRadioButton.Name = "_smallRadioButton";
            this._smallRadioButton.Size = new System.Drawing.Size(85, 16);
            this._smallRadioButton.TabIndex = 3;
            this._smallRadioButton.TabStop = true;
            this._smallRadioButton.Text = "1280 x 1024";
            this._smallRadioButton.UseVisualStyleBackColor = true;
            // 
            // _largeRadioButton
            // 
            this._largeRadioButton.AutoSize = true;
            this._largeRadioButton.Location = new System.Drawing.Point(133, 92);
            this._largeRadioButton.Name = "_largeRadioButton";
            this._largeRadioButton.Size = new System.Drawing.Size(85, 16);
            this._largeRadioButton.TabIndex = 4;
            this._largeRadioButton.Text = "1920 x 1080";
            this._largeRadioButton.UseVisualStyleBackColor = true;
            // 
            // _startButton
            // 
            this._startButton.Location = new System.Drawing.Point(143, 124);
            this._startButton.Name = "_startButton";
            this._startButton.Size = new System.Drawing.Size(75, 23);
            this._startButton.TabIndex = 5;
            this._startButton.Text = "&Start";
            this._startButton.UseVisualStyleBackColor = true;
            this._startButton.Click += new System.EventHandler(this._startButton_Click);
            // 
            // _windowSizeLabel
            // 
            this._windowSizeLabel.AutoSize = true;
            this._windowSizeLabel.Location = new System.Drawing.Point(27, 73);
            this._windowSizeLabel.Name = "_windowSizeLabel";
            this._windowSizeLabel.Size = new System.Drawing.Size(70, 12);
            this._windowSizeLabel.TabIndex = 2;
            this._windowSizeLabel.Text = "Window Size:";
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(235, 124);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 6;
            this._cancelButton.Text = "&Exit";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
            // 
            // _applicationComboBox
            // 
            this._applicationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._applicationComboBox.FormattingEnabled = true;
            this._applicationComboBox.Location = new System.Drawing.Point(29, 38);
            this._applicationComboBox.Name = "_applicationComboBox";
            this._applicationComboBox.Size = new System.Drawing.Size(281, 20);
            this._applicationComboBox.TabIndex = 1;
            // 
            // _applicationLabel
            // 
            this._applicationLabel.AutoSize = true;
            this._applicationLabel.Location = new System.Drawing.Point(27, 18);
            this._applicationLabel.Name = "_applicationLabel";
            this._applicationLabel.Size = new System.Drawing.Size(64, 12);
            this._applicationLabel.TabIndex = 0;
            this._applicationLabel.Text = "Application:";
            // 
            // Launcher
            // 
            this.AcceptButton = this._startButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(339, 165);
            this.Controls.Add(this._applicationLabel);
            this.Controls.Add(this._applicationComboBox);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._windowSizeLabel);
            this.Controls.Add(this._startButton);
            this.Controls.Add(this._largeRadioButton);
            this.Controls.Add(this._smallRadioButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Launcher";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Mobius Offline Toolkit";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Constructor and Destructor
    } // class Launcher
} // namespace MobiusOfflineToolkitLauncher
