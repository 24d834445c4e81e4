/*
 * A child window of MainForm that shows summary values in a read-only grid. WriteResultsToTable
 * numbers the traces from 1, has SummaryData fill the form's own five-column DataTable, binds it
 * to the grid and clears the selection. Ctrl+C and the Copy menu both put the selected cells on
 * the clipboard. The Save menu passes DataManager's summary table, not the table shown in the
 * grid, to MainForm.SaveResultsAsCSV. Closing the form clears MainForm's reference to it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MultiChBurstAnalysis
{
    public partial class SummaryResultsTable : Form
    {
        // The summary values shown in the table (five columns: item, and four values).
        public DataTable _summaryResultsTable = new DataTable("SummaryResultsTable");


        public SummaryResultsTable()
        {
            InitializeComponent();
            this.Font = new Font("Arial", 8);

            // Columns are added without names, so DataTable gives them the default names Column1
            // to Column5.
            for (int i = 0; i < 5; i++)
            {
                this._summaryResultsTable.Columns.Add();
            }
        }

        private void _summaryResultsDGV_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                this.CopyResults();
            }
        }

        private void CopyResults()
        {
            // With no selection there is nothing to copy, so a warning is shown and the clipboard
            // is left as it was.
            if (this._summaryResultsDGV.SelectedCells.Count == 0)
            {
                Utilities.ShowWariningMessage("Select cells.");
                return;
            }

            // The grid's copy mode leaves out header text, so only the cell values reach the
            // clipboard.
            Clipboard.SetDataObject(this._summaryResultsDGV.GetClipboardContent());
        }

        private void SummaryResultsTable_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Precondition: the form must have been shown with a MainForm as its MdiParent.
            MainForm mainForm = (MainForm)this.MdiParent;
            // Clearing the reference lets MainForm see that this window no longer exists.
            mainForm.SummaryResultsTable = null;
        }

        private void copyResultsMenu_Click(object sender, EventArgs e)
        {
            this.CopyResults();
        }

        private void saveAsCSVMenu_Click(object sender, EventArgs e)
        {
            try
            {
                MainForm mainForm = (MainForm)this.MdiParent;
                // Any exception from the save is shown by the catch below and is not rethrown.
                mainForm.SaveResultsAsCSV(DataManager.Instance.SummaryData.SummaryResultsTable);
            }
            catch(System.Exception ex)
            {
                Utilities.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Write summary results to the table.
        /// </summary>
        public void WriteResultsToTable(SummaryData summaryData)
        {
            // Trace numbers are 1-based; with NumTraces = 3 the array is {1, 2, 3}.
            int[] traceNums = new int[DataManager.Instance.InputData.DataParameters.NumTraces];
            for (int i = 0; i < traceNums.Length; i++)
            {
                traceNums[i] = i + 1;
            }

            // Values rounded for the display
            summaryData.CreateSummaryResultsTable(this._summaryResultsTable, traceNums, true);

            this._summaryResultsDGV.DataSource = this._summaryResultsTable;
            // With no cell selected after binding, an immediate Ctrl+C shows the warning.
            this._summaryResultsDGV.ClearSelection();
        }
    }
}
