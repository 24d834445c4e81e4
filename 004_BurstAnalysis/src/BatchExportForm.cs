/*
 * Lets the user set up a batch export and then starts it. On load, the dialog copies every setting
 * held by the main form's BatchExportManager into its controls. On OK, it checks the postfix
 * boxes, writes the control values back into that same manager, and calls
 * MainForm.SaveResultsInBatch with the chosen folder and image format before closing. The manager
 * is the one store of settings: the dialog reads it at load and writes to it only after validation
 * passes, and Cancel closes without touching it. Each export check box decides whether its postfix
 * box can be edited.
 */
using System;
using System.Windows.Forms;

namespace Burst_Analysis
{
    public partial class BatchExportForm : Form
    {
        /// <summary>
        /// Owner whose BatchExportManager supplies the starting settings and receives the edited
        /// ones; it also runs the export on OK.
        /// </summary>
        MainForm m_mainForm;

        /// <summary>
        /// Folder handed to the manager and to SaveResultsInBatch on OK. Only the Load handler and
        /// the folder dialog set it, so text typed directly into textBoxFolderName is not the path
        /// that gets used.
        /// </summary>
        string m_strSaveFolderPath;
        /// <summary>
        /// Image format text from the combo box. Only the SelectedIndexChanged handler assigns it,
        /// and OK copies it into the manager unchanged.
        /// </summary>
        string m_strSelectedImageFormat;

        /// <summary>
        /// Only keeps the owner; the controls are filled in the Load handler, not here.
        /// </summary>
        public BatchExportForm(MainForm mainForm)
        {
            this.m_mainForm = mainForm;

            InitializeComponent();
        }

        /// <summary>
        /// Copies the stored folder into the field first, so pressing OK without browsing saves to
        /// the same folder again.
        /// </summary>
        private void BatchExportForm_Load(object sender, EventArgs e)
        {
            this.m_strSaveFolderPath = this.m_mainForm.BatchExportManager.SaveFolderPath;

            this.InitializeAllFormControls();
        }

        /// <summary>
        /// Pushes every manager setting into its matching control. Check boxes are set before the
        /// postfix boxes, so wherever their CheckedChanged handlers fire, each postfix box's
        /// read-only state is settled before its text is assigned. Setting SelectedItem changes the
        /// combo selection, and when it does, the SelectedIndexChanged handler records the format
        /// in m_strSelectedImageFormat.
        /// </summary>
        private void InitializeAllFormControls()
        {
            BatchExportManager batchExportManager = this.m_mainForm.BatchExportManager;

            this.textBoxFolderName.Text = batchExportManager.SaveFolderPath;
            this.comboBoxImageFormat.SelectedItem = batchExportManager.ImageFormat;           

            this.checkBoxSpikesImageSave.Checked = batchExportManager.IsSpikesImageSaved;
            this.checkBoxNumBurstsImageSave.Checked = batchExportManager.IsNumBurstsImageSaved;
            this.checkBoxNumSpikesImageSave.Checked = batchExportManager.IsNumSpikesImageSaved;
            this.checkBoxIBIImageSave.Checked = batchExportManager.IsIBIImageSaved;
            this.checkBoxDurationImageSave.Checked = batchExportManager.IsDurationImageSaved;

            this.checkBoxNumBurstsSaveAsCSV.Checked = batchExportManager.IsNumBurstsSaved;
            this.checkBoxNumSpikesSaveAsCSV.Checked = batchExportManager.IsNumSpikesSaved;
            this.checkBoxIBISaveAsCSV.Checked = batchExportManager.IsIBISaved;
            this.checkBoxDurationSaveAsCSV.Checked = batchExportManager.IsDurationSaved;
            this.checkBoxInformationSave.Checked = batchExportManager.IsInformationSaved;

            this.numericTextBox_spikesImagePostfix.Text = batchExportManager.SpikesImagePostfix;
            this.numericTextBox_numBurstsImagePostfix.Text = batchExportManager.NumBurstsImagePostfix;
            this.numericTextBox_numSpikesImagePostfix.Text = batchExportManager.NumSpikesImagePostfix;
            this.numericTextBox_ibiImagePostfix.Text = batchExportManager.IbiImagePostfix;
            this.numericTextBox_durationImagePostfix.Text = batchExportManager.DurationImagePostfix;

            this.numericTextBox_numBurstsPostfix.Text = batchExportManager.NumBurstsPostfix;
            this.numericTextBox_numSpikesPostfix.Text = batchExportManager.NumSpikesPostfix;
            this.numericTextBox_ibiPostfix.Text = batchExportManager.IbiPostfix;
            this.numericTextBox_durationPostfix.Text = batchExportManager.DurationPostfix;
            this.numericTextBox_informationPostfix.Text = batchExportManager.InformationPostfix;

            // A mode with no matching case, such as NONE, leaves the three radio buttons as they
            // already were.
            switch (batchExportManager.ExportTraceMode)
            {
                case ExportTraceMode.SingleTrace:
                    this.RadioButton_ExportTraceMode_SingleTrace.Checked = true;
                    break;

                case ExportTraceMode.AllInEach:
                    this.RadioButton_ExportTraceMode_AllInEach.Checked = true;
                    break;

                case ExportTraceMode.AllInOne:
                    this.RadioButton_ExportTraceMode_AllInOne.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Validation runs first, and the early return keeps the dialog open with nothing written.
        /// Postfixes are copied into the manager before SaveResultsInBatch runs, because the
        /// manager's save methods build file names from its postfix fields.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (this.CheckPostFixInput() == false)
            {
                return;
            }

            this.m_mainForm.BatchExportManager.SaveFolderPath = this.m_strSaveFolderPath;
            this.m_mainForm.BatchExportManager.ExportTraceMode = this.GetExportTraceMode();
            this.m_mainForm.BatchExportManager.ImageFormat = this.m_strSelectedImageFormat;

            this.m_mainForm.BatchExportManager.IsSpikesImageSaved = this.checkBoxSpikesImageSave.Checked;
            this.m_mainForm.BatchExportManager.IsNumBurstsImageSaved = this.checkBoxNumBurstsImageSave.Checked;
            this.m_mainForm.BatchExportManager.IsNumSpikesImageSaved = this.checkBoxNumSpikesImageSave.Checked;
            this.m_mainForm.BatchExportManager.IsIBIImageSaved = this.checkBoxIBIImageSave.Checked;
            this.m_mainForm.BatchExportManager.IsDurationImageSaved = this.checkBoxDurationImageSave.Checked;

            this.m_mainForm.BatchExportManager.IsNumBurstsSaved = this.checkBoxNumBurstsSaveAsCSV.Checked;
            this.m_mainForm.BatchExportManager.IsNumSpikesSaved = this.checkBoxNumSpikesSaveAsCSV.Checked;
            this.m_mainForm.BatchExportManager.IsIBISaved = this.checkBoxIBISaveAsCSV.Checked;
            this.m_mainForm.BatchExportManager.IsDurationSaved = this.checkBoxDurationSaveAsCSV.Checked;
            this.m_mainForm.BatchExportManager.IsInformationSaved = this.checkBoxInformationSave.Checked;

            this.SetPostfixStringFromControl();
            this.m_mainForm.SaveResultsInBatch(this.m_strSaveFolderPath, this.m_strSelectedImageFormat);

            //closing BatchExport form
            this.Close();
        }

        /// <summary>
        /// Checks the ten postfix and check box pairs in dialog order. The &amp;&amp; stops at the
        /// first failure, so the user sees at most one warning per OK click.
        /// </summary>
        private bool CheckPostFixInput()
        {
            return
                this.CheckPostFixStrings(numericTextBox_spikesImagePostfix, checkBoxSpikesImageSave) &&
                this.CheckPostFixStrings(numericTextBox_numBurstsImagePostfix, checkBoxNumBurstsImageSave) &&
                this.CheckPostFixStrings(numericTextBox_numSpikesImagePostfix, checkBoxNumSpikesImageSave) &&
                this.CheckPostFixStrings(numericTextBox_ibiImagePostfix, checkBoxIBIImageSave) &&
                this.CheckPostFixStrings(numericTextBox_durationImagePostfix, checkBoxDurationImageSave) &&
                this.CheckPostFixStrings(numericTextBox_numBurstsPostfix, checkBoxNumBurstsSaveAsCSV) &&
                this.CheckPostFixStrings(numericTextBox_numSpikesPostfix, checkBoxNumSpikesSaveAsCSV) &&
                this.CheckPostFixStrings(numericTextBox_ibiPostfix, checkBoxIBISaveAsCSV) &&
                this.CheckPostFixStrings(numericTextBox_durationPostfix, checkBoxDurationSaveAsCSV) &&
                this.CheckPostFixStrings(numericTextBox_informationPostfix, checkBoxInformationSave);
        }

        /// <summary>
        /// Fails only when the export is checked and the postfix is exactly empty. A postfix of
        /// spaces passes, and an empty postfix on an unchecked export is allowed. The warning names
        /// the export by its check box caption.
        /// </summary>
        private bool CheckPostFixStrings(NumericTextBox textBox, CheckBox checkBox)
        {
            string strWarning = string.Empty;

            if (textBox.Text == string.Empty && checkBox.Checked == true)
            {
                strWarning = "You selected export :" + checkBox.Text + " file, but Post fix string is empty.\n";
                strWarning += "Please write Post fix." + checkBox.Text;

                MessageBox.Show(this, strWarning, "Wrong input", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies all ten postfix texts, including those whose exports are unchecked, so an edited
        /// postfix is kept in the manager even for an unselected output.
        /// </summary>
        private void SetPostfixStringFromControl()
        {
            BatchExportManager batchExportManager = this.m_mainForm.BatchExportManager;

            batchExportManager.SpikesImagePostfix = this.numericTextBox_spikesImagePostfix.Text;
            batchExportManager.NumBurstsImagePostfix = this.numericTextBox_numBurstsImagePostfix.Text;
            batchExportManager.NumSpikesImagePostfix = this.numericTextBox_numSpikesImagePostfix.Text;
            batchExportManager.IbiImagePostfix = this.numericTextBox_ibiImagePostfix.Text;
            batchExportManager.DurationImagePostfix = this.numericTextBox_durationImagePostfix.Text;

            batchExportManager.NumBurstsPostfix = this.numericTextBox_numBurstsPostfix.Text;
            batchExportManager.NumSpikesPostfix = this.numericTextBox_numSpikesPostfix.Text;
            batchExportManager.IbiPostfix = this.numericTextBox_ibiPostfix.Text;
            batchExportManager.DurationPostfix = this.numericTextBox_durationPostfix.Text;
            batchExportManager.InformationPostfix = this.numericTextBox_informationPostfix.Text;
        }

        /// <summary>
        /// Returns the first checked radio button in this order, or NONE when none is checked.
        /// </summary>
        private ExportTraceMode GetExportTraceMode()
        {
            if (this.RadioButton_ExportTraceMode_SingleTrace.Checked == true)
            {
                return ExportTraceMode.SingleTrace;
            }
            else if (this.RadioButton_ExportTraceMode_AllInEach.Checked == true)
            {
                return ExportTraceMode.AllInEach;
            }
            else if (this.RadioButton_ExportTraceMode_AllInOne.Checked == true)
            {
                return ExportTraceMode.AllInOne;
            }
            return ExportTraceMode.NONE;
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens the dialog at the current text box path. On OK, the text box and
        /// m_strSaveFolderPath are updated together; on cancel, neither changes.
        /// </summary>
        private void BtnFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderDialog = new FolderBrowserDialog())
            {
                folderDialog.Description = "Select Folder";
                folderDialog.SelectedPath = this.textBoxFolderName.Text;

                if (folderDialog.ShowDialog() == DialogResult.OK)
                {
                    this.textBoxFolderName.Text = folderDialog.SelectedPath;
                    this.m_strSaveFolderPath = folderDialog.SelectedPath;
                }
            }
        }

        private void comboBoxImageFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item text is stored as it is. The manager appends it after a '.' and saves only
            // for emf, bmp or png, so the items must be those words in lower case with no dot.
            this.m_strSelectedImageFormat = this.comboBoxImageFormat.SelectedItem.ToString();
        }

        private void TableLayoutPanel6_Resize(object sender, EventArgs e)
        {
            // Keeps the folder text box 32 pixels narrower and 1 pixel shorter than its panel; a
            // 400 x 25 panel gives a 368 x 24 box.
            this.textBoxFolderName.Size = new System.Drawing.Size(this.tableLayoutPanel6.Width - 32, this.tableLayoutPanel6.Height - 1);
        }

        private void checkBoxNumBurstsImageSave_CheckedChanged(object sender, EventArgs e)
        {
            // The net effect is ReadOnly = !Checked: the postfix box can be edited only while its
            // export is selected. The handlers below follow the same pattern for their own pairs.
            this.numericTextBox_numBurstsImagePostfix.ReadOnly = true;

            if (this.checkBoxNumBurstsImageSave.Checked)
            {
                this.numericTextBox_numBurstsImagePostfix.ReadOnly = false;
            }
        }

        private void checkBoxNumSpikesImageSave_CheckedChanged(object sender, EventArgs e)
        {
            this.numericTextBox_numSpikesImagePostfix.ReadOnly = true;

            if (this.checkBoxNumSpikesImageSave.Checked)
            {
                this.numericTextBox_numSpikesImagePostfix.ReadOnly = false;
            }
        }

        private void checkBoxIBIImageSave_CheckedChanged(object sender, EventArgs e)
        {
            this.numericTextBox_ibiImagePostfix.ReadOnly = true;

            if (this.checkBoxIBIImageSave.Checked)
            {
                this.numericTextBox_ibiImagePostfix.ReadOnly = false;
            }
        }

        private void checkBoxDurationImageSave_CheckedChanged(object sender, EventArgs e)
        {
            this.numericTextBox_durationImagePostfix.ReadOnly = true;

            if (this.checkBoxDurationImageSave.Checked)
            {
                this.numericTextBox_durationImagePostfix.ReadOnly = false;
            }
        }

        private void checkBoxNumBurstsSaveAsCSV_CheckedChanged(object sender, EventArgs e)
        {
            this.numericTextBox_numBurstsPostfix.ReadOnly = true;

            if (this.checkBoxNumBurstsSaveAsCSV.Checked)
            {
                this.numericTextBox_numBurstsPostfix.ReadOnly = false;
            }
        }

        private void checkBoxNumSpikesSaveAsCSV_CheckedChanged(object sender, EventArgs e)
        {
            this.numericTextBox_numSpikesPostfix.ReadOnly = true;

            if (this.checkBoxNumSpikesSaveAsCSV.Checked)
            {
                this.numericTextBox_numSpikesPostfix.ReadOnly = false;
            }
        }

        private void checkBoxIBISaveAsCSV_CheckedChanged(object sender, EventArgs e)
        {
            this.numericTextBox_ibiPostfix.ReadOnly = true;

            if (this.checkBoxIBISaveAsCSV.Checked)
            {
                this.numericTextBox_ibiPostfix.ReadOnly = false;
            }
        }

        private void checkBoxDurationSaveAsCSV_CheckedChanged(object sender, EventArgs e)
        {
            this.numericTextBox_durationPostfix.ReadOnly = true;

            if (this.checkBoxDurationSaveAsCSV.Checked)
            {
                this.numericTextBox_durationPostfix.ReadOnly = false;
            }
        }

        private void checkBoxInformationSave_CheckedChanged(object sender, EventArgs e)
        {
            this.numericTextBox_informationPostfix.ReadOnly = true;

            if (this.checkBoxInformationSave.Checked)
            {
                this.numericTextBox_informationPostfix.ReadOnly = false;
            }
        }

        private void numericTextBox_informationPostfix_TextChanged(object sender, EventArgs e)
        {
            // Typing into the information postfix while it is editable selects the information
            // export. While the box is read-only, as its CheckedChanged handler leaves it for an
            // unchecked export, text changes leave the check box alone.
            if (this.numericTextBox_informationPostfix.ReadOnly == false)
            {
                this.checkBoxInformationSave.Checked = true;
            }
        }
    }
}
