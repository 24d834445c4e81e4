/*
 * Shows per-trace burst results in two stacked grids that fill the form. The visible grid is bound
 * to a header table built by SummaryData, and its headers are drawn as merged, light-gray boxes in
 * the CellPainting handler. The hidden grid is bound to the value table. Copying selects the same
 * cells in the hidden grid and puts that grid's content on the clipboard. Saving hands the
 * summary's value table to the MDI parent, and closing the form clears the parent's reference to
 * it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace MultiChBurstAnalysis
{
    public partial class IndividualResultsTable : Form
    {
        /// <summary>
        /// Clip rectangle taken from the first paint event while it is still empty and kept after
        /// that; MergeRows sets the Graphics clip to it.
        /// </summary>
        Rectangle m_eventRect = new Rectangle();


        public IndividualResultsTable()
        {
            InitializeComponent();
            this.Font = new Font("Arial", 8);
        }

        private void _individualResultsDGV_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl+C with no Shift or Alt triggers this, so the copy comes from the hidden
            // value grid and not the visible grid, whose clipboard copying is disabled.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                this.CopyResults();
            }
        }

        /// <summary>
        /// Needs at least one selected cell in the visible grid, otherwise a warning is shown and
        /// the clipboard is left unchanged.
        /// </summary>
        private void CopyResults()
        {
            // Clears the cells mirrored by an earlier copy so that only the current selection is
            // copied.
            this._individualResultsDGV2.ClearSelection();

            if (this._individualResultsDGV.SelectedCells.Count == 0)
            {
                Utilities.ShowWariningMessage("Select cells.");
                return;
            }

            foreach (DataGridViewCell outCell in this._individualResultsDGV.SelectedCells)
            {
                // The same column and row index is selected in the hidden grid, so both tables
                // must line up cell for cell; an index beyond the hidden grid's size makes the
                // indexer throw.
                this._individualResultsDGV2[outCell.ColumnIndex, outCell.RowIndex].Selected = true;
            }

            Clipboard.SetDataObject(this._individualResultsDGV2.GetClipboardContent());
        }



        private void IndividualResultsTable_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The form runs as an MDI child of MainForm; setting the parent's property to null
            // tells it this window is gone.
            MainForm mainForm = (MainForm)this.MdiParent;
            mainForm.IndividualResultsTable = null;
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
                // Saves the value table held by the summary data, not the header table bound to
                // the visible grid; any failure is shown as an error message and is not
                // propagated.
                mainForm.SaveResultsAsCSV(DataManager.Instance.SummaryData.IndividualResultsTable);
            }
            catch(System.Exception ex)
            {
                Utilities.ShowErrorMessage(ex);
            }
        }

        /// <summary>
        /// Write individual results to the table.
        /// </summary>
        public void WriteResultsToTable(SummaryData summaryData)
        {
            // Draw the table nmaes
            DataSet headerDataSet = new DataSet();
            DataTable headerDataTable = new DataTable();
            // Trace numbers are 1-based: with 3 traces the array is {1, 2, 3}.
            int[] traceNums = new int[DataManager.Instance.InputData.DataParameters.NumTraces];
            for (int i = 0; i < traceNums.Length; i++)
            {
                traceNums[i] = i + 1;
            }

            // SummaryData fills headerDataTable in place for these trace numbers before the table
            // is wrapped in a DataSet.
            summaryData.CreateIndividualResultsTable(headerDataTable, traceNums, true);

            headerDataSet.Tables.Add(headerDataTable);

            this._individualResultsDGV.DataSource = headerDataSet;
            this._individualResultsDGV.DataMember = headerDataSet.Tables[0].TableName;
            this._individualResultsDGV.ClearSelection();
            // Freezing row 1 also freezes row 0 above it, so both header rows stay in view while
            // scrolling; the header table must therefore have at least two rows.
            this._individualResultsDGV.Rows[1].Frozen = true;

            // Get parameters

            int numGeneralItems = ConstProvider.NUM_GENERAL_ITEMS;
            int numChannels = DataManager.Instance.InputData.DataParameters.NumChannels;

            // Alignment settings
            this._individualResultsDGV[numGeneralItems, 0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            // Row 0 of the first channel column and of the column numChannels further right start
            // left-aligned captions; with 7 general items and 4 channels these are columns 7 and
            // 11.
            this._individualResultsDGV[numGeneralItems + numChannels, 0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            // The second header row is centered in every column.
            this._individualResultsDGV.Rows[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;


            // Set column widths automatically
            this.SetColumnWidth(numGeneralItems, numChannels);


            // Draw the values of the program output
            DataSet valueDataSet = new DataSet();
            // A DataTable can belong to only one DataSet, so the summary's table must not already
            // be in another DataSet when this runs.
            valueDataSet.Tables.Add(DataManager.Instance.SummaryData.IndividualResultsTable);

            // The hidden grid holds the values and is used only as the source for copying.
            this._individualResultsDGV2.DataSource = valueDataSet;
            this._individualResultsDGV2.DataMember = valueDataSet.Tables[0].TableName;
        }

        /// <summary>
        /// This method automatically sets column widths of the _individualResultsDGV.
        /// </summary>
        /// <param name="numGeneralItems"></param>
        /// <param name="numChannels"></param>
        private void SetColumnWidth(int numGeneralItems, int numChannels)
        {
            // Auto-sizing to all cells first gives content-based widths, which the two loops below
            // scan for the widest column of each channel block.
            this._individualResultsDGV.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            int maxChBurstDurationWidth = 0;
            int maxChBurstIntervalWidth = 0;

            //Get the max value
            for (int i = numGeneralItems + 1; i < numGeneralItems + numChannels; i++)
            {
                int colWidth = this._individualResultsDGV.Columns[i].Width;
                if (colWidth > maxChBurstDurationWidth)
                {
                    maxChBurstDurationWidth = colWidth;
                }
            }

            for (int i = numGeneralItems + numChannels + 1; i < numGeneralItems + numChannels * 2; i++)
            {
                int colWidth = this._individualResultsDGV.Columns[i].Width;
                if (colWidth > maxChBurstIntervalWidth)
                {
                    maxChBurstIntervalWidth = colWidth;
                }
            }

            //Set pre-defined column width

            int numColumn = this._individualResultsDGV.Columns.Count;

            // Fixed widths: columns 0-1 get 45 px, columns 2-5 get 80 px and every other column 50
            // px; for example, a 20-column table totals 90 + 320 + 14*50 = 1110 px.
            int[] preDefinedColumnWidths = new int[numColumn];

            for (int i = 0; i < numColumn; i++)
            {
                if (i == 0 || i == 1)
                {
                    preDefinedColumnWidths[i] = 45;
                }
                else if (i >= 2 && i <= 5)
                {
                    preDefinedColumnWidths[i] = 80;
                }
                else
                {
                    preDefinedColumnWidths[i] = 50;
                }
            }

            // Auto-sizing is switched off before the widths are assigned so that the fixed values
            // stay in place.
            this._individualResultsDGV.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            for (int i = 0; i < numColumn; i++)
            {
                this._individualResultsDGV.Columns[i].Width = preDefinedColumnWidths[i];
            }
        }

        // Header decoration: merge columns

        private void _individualResultsDGV_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only the first paint event's clip bounds are stored; later events keep the stored
            // rectangle, which MergeRows uses so its two-row box is not cut to the clip of the
            // current cell.
            if (this.m_eventRect.IsEmpty == true)
            {
                this.m_eventRect = e.ClipBounds;
            }

            // Columns 0-5 span both header rows: the row-0 cell paints one box covering rows 0 and
            // 1, and the row-1 cell is marked handled so that nothing paints over that box.
            if (e.ColumnIndex >= 0 && e.ColumnIndex <= 5)
            {
                if (e.RowIndex == 0)
                {
                    this.MergeRows(sender, e, 2, TextFormatFlags.HorizontalCenter);
                }
                else if (e.RowIndex == 1)
                {
                    e.Handled = true;
                }
            }

            // In row 0, column 6 and column NumChannels+7 each paint a caption box five columns
            // wide; with 64 channels the second box starts at column 71.
            if (e.RowIndex == 0)
            {
                if (e.ColumnIndex == 6)
                {
                    this.MergeColumns(sender, e, 5, TextFormatFlags.Default);
                }
                else if (e.ColumnIndex == 6 + DataManager.Instance.InputData.DataParameters.NumChannels + 1)
                {
                    this.MergeColumns2(sender, e, 5, TextFormatFlags.Default);
                }
                else if ((e.ColumnIndex >= 11 && e.ColumnIndex <= 70) || (e.ColumnIndex >= 75 && e.ColumnIndex <= 134))
                {
                    // Row-0 cells in columns 11-70 and 75-134 are painted by the grid itself in
                    // light gray, with the right border removed so that they read as one band;
                    // column 70 keeps its border to close the first block.
                    if (e.ColumnIndex != 70)
                    {
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                    }

                    e.CellStyle.BackColor = Color.LightGray;
                }
                else if ((e.ColumnIndex >= 7 && e.ColumnIndex <= 10) || (e.ColumnIndex >= 71 && e.ColumnIndex <= 74))
                {
                    // Columns 7-10 and 71-74 lie under the five-column caption boxes, so their
                    // default painting is suppressed; these fixed ranges match the box positions
                    // only when the second box starts at 71, that is, with 64 channels.
                    e.Handled = true;
                }
            }
        }



        /// <summary>
        /// Paints one cell as a box numRowsMerged rows tall. The heights of the cells below are
        /// added to this cell's bounds, then the box is filled gray, outlined in the grid color and
        /// given vertically centered text. The cells below must suppress their own painting, as
        /// CellPainting does for row 1.
        /// </summary>
        private void MergeRows(object sender, DataGridViewCellPaintingEventArgs e, int numRowsMerged, TextFormatFlags horizontalTextAlignment)
        {
            DataGridView paintedDataView = (DataGridView)sender;

            Rectangle borderRect = e.CellBounds;

            for (int i = 1; i < numRowsMerged; i++)
            {
                DataGridViewCell nextrow = paintedDataView[e.ColumnIndex, e.RowIndex + i];
                borderRect.Height = borderRect.Height + nextrow.Size.Height;
            }

            // Moving one pixel left overlaps the neighbouring column's grid line so adjacent boxes
            // share a single border; column 0 has no neighbour on its left.
            if (e.ColumnIndex != 0)
            {
                borderRect.X -= 1;
            }

            // DrawRectangle draws one pixel past the width and height, so the box is shrunk by one
            // pixel to keep the outline inside the cells.
            borderRect.Height -= 1;

            e.Graphics.SetClip(this.m_eventRect);
            e.Graphics.FillRectangle(Brushes.LightGray, borderRect);

            using (Pen gridPen = new Pen(paintedDataView.GridColor))
            {
                e.Graphics.DrawRectangle(gridPen, borderRect);
            }

            TextRenderer.DrawText(e.Graphics, e.FormattedValue.ToString(), e.CellStyle.Font,
                                     borderRect, e.CellStyle.ForeColor, horizontalTextAlignment | TextFormatFlags.VerticalCenter);
            e.Handled = true;
        }

        /// <summary>
        /// Works like MergeRows, but the box spans numColumnsMerged columns and has no outline;
        /// instead the fill is inset one pixel at the top and bottom so the row's existing grid
        /// lines stay visible.
        /// </summary>
        private void MergeColumns(object sender, DataGridViewCellPaintingEventArgs e, int numColumnsMerged, TextFormatFlags horizontalTextAlignment)
        {
            DataGridView paintedDataView = (DataGridView)sender;

            Rectangle borderRect = e.CellBounds;

            for (int i = 1; i < numColumnsMerged; i++)
            {
                DataGridViewCell nextcolumn = paintedDataView[e.ColumnIndex + i, e.RowIndex];
                borderRect.Width = borderRect.Width + nextcolumn.Size.Width;
            }

            borderRect.Height -= 2;
            borderRect.Y += 1;

            e.Graphics.FillRectangle(Brushes.LightGray, borderRect);

            TextRenderer.DrawText(e.Graphics, e.FormattedValue.ToString(), e.CellStyle.Font,
                                     borderRect, e.CellStyle.ForeColor, horizontalTextAlignment | TextFormatFlags.VerticalCenter);
            e.Handled = true;
        }



        /// <summary>
        /// Has the same column span as MergeColumns but is drawn like MergeRows: moved one pixel
        /// left and outlined in the grid color, so this caption box gets a full border.
        /// </summary>
        private void MergeColumns2(object sender, DataGridViewCellPaintingEventArgs e, int numColumnsMerged, TextFormatFlags horizontalTextAlignment)
        {
            DataGridView paintedDataView = (DataGridView)sender;

            Rectangle borderRect = e.CellBounds;

            for (int i = 1; i < numColumnsMerged; i++)
            {
                DataGridViewCell nextcolumn = paintedDataView[e.ColumnIndex + i, e.RowIndex];
                borderRect.Width = borderRect.Width + nextcolumn.Size.Width;
            }

            borderRect.Height -= 1;
            borderRect.X -= 1;

            e.Graphics.FillRectangle(Brushes.LightGray, borderRect);
            using (Pen gridPen = new Pen(paintedDataView.GridColor))
            {
                e.Graphics.DrawRectangle(gridPen, borderRect);
            }

            TextRenderer.DrawText(e.Graphics, e.FormattedValue.ToString(), e.CellStyle.Font,
                                     borderRect, e.CellStyle.ForeColor, horizontalTextAlignment | TextFormatFlags.VerticalCenter);
            e.Handled = true;
        }



        // References: http://stackoverflow.com/questions/1250355/dynamic-header-overlay-for-a-datagridview-control

        /// <summary>
        /// Redraw the table when some interaction (change of scroll bars and/or size of columns) happens
        /// </summary>
        private void _individualResultsDGV_Scroll(object sender, ScrollEventArgs e)
        {
            // Merged boxes reach past single cells, so a partial repaint after a scroll could
            // leave stale pieces; invalidating repaints the whole grid.
            this._individualResultsDGV.Invalidate();
        }

        private void _individualResultsDGV_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Without "this._individualResultsDGV.Invalidate();", double-bordered frozen column appears
            this._individualResultsDGV.Invalidate();
        }

        private void _individualResultsDGV_RowHeightChanged(object sender, DataGridViewRowEventArgs e)
        {
            // The row-0 boxes include row 1's height, so a height change needs a full repaint.
            this._individualResultsDGV.Invalidate();
        }
    }
}
