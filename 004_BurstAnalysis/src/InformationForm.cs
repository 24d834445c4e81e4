/*
 * Shows the burst table in a read-only grid and lets the user copy selected cells or save the
 * whole table as a comma-separated file. The grid's own column headers are hidden, so the first
 * row of the bound DataTable carries the column titles. WriteResultsToTable has Information refill
 * that table, then rebinds and styles the grid. Ctrl+C and the context menu both go to
 * CopyResults; saving is only reachable from the menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Burst_Analysis.data;

namespace Burst_Analysis
{
    /// <summary>
    /// Information form: table of every burst
    /// </summary>
    public class InformationForm : Form
    {
        /// <summary>
        /// Table shown in the grid (row 0: header)
        /// </summary>
        public DataTable _informationTable;

        private IContainer components;
        private ContextMenuStrip _resultContextMenu;
        private ToolStripMenuItem copyResultsMenu;
        private ToolStripMenuItem saveAsCSVMenu;
        private DataGridView _informationDGV;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isSmallForm">Small form flag</param>
        /// <param name="frameForm">Main form</param>
        public InformationForm(bool isSmallForm, MainForm frameForm)
        {
            InitializeComponent();
            this.Font = new Font("Arial", 8);
            // The grid starts bound to an empty table with no columns; columns appear only once
            // SetResults adds them.
            _informationTable = new DataTable();
            _informationDGV.DataSource = _informationTable;
        }

        /// <summary>
        /// Writes the bursts of every trace and channel to the table
        /// </summary>
        /// <param name="traceDataList">Data list</param>
        /// <param name="information">Information whose results are shown</param>
        public void WriteResultsToTable(List<TraceData> traceDataList, Information information)
        {
            information.SetResults(traceDataList);

            _informationTable = information.ResultsTable;
            // Clearing DataSource first makes the grid rebuild its columns and rows even when the
            // table object is the one it was already bound to.
            _informationDGV.DataSource = null;
            _informationDGV.DataSource = _informationTable;
            _informationDGV.ClearSelection();
            // Row 0 is the title row written by SetResults, which always adds it, so freezing and
            // shading it keeps the titles in view while scrolling.
            _informationDGV.Rows[0].Frozen = true;
            _informationDGV.Rows[0].DefaultCellStyle.BackColor = Color.LightGray;
            _informationDGV.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        private void CopyResults()
        {
            if (_informationDGV.SelectedCells.Count == 0)
            {
                MessageBox.Show(this, "Select cells.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // ClipboardCopyMode excludes header text, so only the values of the selected cells are
            // copied; selecting row 0 copies the titles as ordinary cells.
            Clipboard.SetDataObject(_informationDGV.GetClipboardContent());
        }

        private void _informationDGV_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control alone, so Ctrl+Shift+C does not reach CopyResults.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                this.CopyResults();
            }
        }

        private void copyResultsMenu_Click(object sender, EventArgs e)
        {
            this.CopyResults();
        }

        private void saveAsCSVMenu_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "CSV (*.csv)|*.csv";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Passing false overwrites an existing file.
                    using (StreamWriter writer = new StreamWriter(saveFileDialog.FileName, false))
                    {
                        foreach (DataRow row in _informationTable.Rows)
                        {
                            // Every row is written, the title row first, with cell values joined
                            // as stored; numbers were formatted with the invariant culture, so
                            // their decimal point is not a comma, and the missing first interval
                            // becomes an empty field.
                            writer.WriteLine(string.Join(",", row.ItemArray));
                        }
                    }
                }
                catch (Exception)
                {
                    // Any failure opening or writing the file ends in this one message.
                    MessageBox.Show(this, "Cannot create a file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this._resultContextMenu = new ContextMenuStrip(this.components);
            this.copyResultsMenu = new ToolStripMenuItem();
            this.saveAsCSVMenu = new ToolStripMenuItem();
            this._informationDGV = new DataGridView();
            this._resultContextMenu.SuspendLayout();
            ((ISupportInitialize)(this._informationDGV)).BeginInit();
            this.SuspendLayout();
            // 
            // _resultContextMenu
            // 
            this._resultContextMenu.Items.AddRange(new ToolStripItem[] {
            this.copyResultsMenu,
            this.saveAsCSVMenu});
            this._resultContextMenu.Name = "_resultContextMenu";
            this._resultContextMenu.Size = new Size(145, 48);
            // 
            // copyResultsMenu
            // 
            this.copyResultsMenu.Name = "copyResultsMenu";
            this.copyResultsMenu.Size = new Size(144, 22);
            this.copyResultsMenu.Text = "&Copy Results";
            this.copyResultsMenu.Click += new EventHandler(this.copyResultsMenu_Click);
            // 
            // saveAsCSVMenu
            // 
            this.saveAsCSVMenu.Name = "saveAsCSVMenu";
            this.saveAsCSVMenu.Size = new Size(144, 22);
            this.saveAsCSVMenu.Text = "&Save Results...";
            this.saveAsCSVMenu.Click += new EventHandler(this.saveAsCSVMenu_Click);
            // 
            // _informationDGV
            // 
            this._informationDGV.AllowUserToAddRows = false;
            this._informationDGV.AllowUserToDeleteRows = false;
            this._informationDGV.BackgroundColor = Color.White;
            this._informationDGV.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this._informationDGV.ColumnHeadersVisible = false;
            this._informationDGV.ContextMenuStrip = this._resultContextMenu;
            this._informationDGV.Dock = DockStyle.Fill;
            this._informationDGV.Location = new Point(0, 0);
            this._informationDGV.Name = "_informationDGV";
            this._informationDGV.ReadOnly = true;
            this._informationDGV.RowHeadersVisible = false;
            this._informationDGV.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this._informationDGV.Size = new Size(492, 273);
            this._informationDGV.TabIndex = 0;
            this._informationDGV.KeyDown += new KeyEventHandler(this._informationDGV_KeyDown);
            // 
            // InformationForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(492, 273);
            this.ControlBox = false;
            this.Controls.Add(this._informationDGV);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InformationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Information";
            this._resultContextMenu.ResumeLayout(false);
            ((ISupportInitialize)(this._informationDGV)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
