namespace MultiChBurstAnalysis
{
    partial class SummaryResultsTable
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._resultContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyResultsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsCSVMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._summaryResultsDGV = new System.Windows.Forms.DataGridView();
            this._resultContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._summaryResultsDGV)).BeginInit();
            this.SuspendLayout();
            // 
            // _resultContextMenu
            // 
            this._resultContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyResultsMenu,
            this.saveAsCSVMenu});
            this._resultContextMenu.Name = "_resultContextMenu";
            this._resultContextMenu.Size = new System.Drawing.Size(145, 48);
            // 
            // copyResultsMenu
            // 
            this.copyResultsMenu.Name = "copyResultsMenu";
            this.copyResultsMenu.Size = new System.Drawing.Size(144, 22);
            this.copyResultsMenu.Text = "&Copy Results";
            this.copyResultsMenu.Click += new System.EventHandler(this.copyResultsMenu_Click);
            // 
            // saveAsCSVMenu
            // 
            this.saveAsCSVMenu.Name = "saveAsCSVMenu";
            this.saveAsCSVMenu.Size = new System.Drawing.Size(144, 22);
            this.saveAsCSVMenu.Text = "&Save Results...";
            this.saveAsCSVMenu.Click += new System.EventHandler(this.saveAsCSVMenu_Click);
            // 
            // _summaryResultsDGV
            // 
            this._summaryResultsDGV.AllowUserToAddRows = false;
            this._summaryResultsDGV.AllowUserToDeleteRows = false;
            this._summaryResultsDGV.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this._summaryResultsDGV.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._summaryResultsDGV.BackgroundColor = System.Drawing.Color.White;
            this._summaryResultsDGV.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this._summaryResultsDGV.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._summaryResultsDGV.DefaultCellStyle = dataGridViewCellStyle1;
            this._summaryResultsDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this._summaryResultsDGV.Location = new System.Drawing.Point(0, 0);
            this._summaryResultsDGV.Name = "_summaryResultsDGV";
            this._summaryResultsDGV.ReadOnly = true;
            this._summaryResultsDGV.RowHeadersVisible = false;
            this._summaryResultsDGV.RowTemplate.Height = 21;
            this._summaryResultsDGV.RowTemplate.ReadOnly = true;
            this._summaryResultsDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._summaryResultsDGV.Size = new System.Drawing.Size(492, 273);
            this._summaryResultsDGV.TabIndex = 0;
            this._summaryResultsDGV.KeyDown += new System.Windows.Forms.KeyEventHandler(this._summaryResultsDGV_KeyDown);
            // 
            // SummaryResultsTable
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(492, 273);
            this.ContextMenuStrip = this._resultContextMenu;
            this.Controls.Add(this._summaryResultsDGV);
            this.Name = "SummaryResultsTable";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Information (summary values)";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SummaryResultsTable_FormClosed);
            this._resultContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._summaryResultsDGV)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenuStrip _resultContextMenu;
        private System.Windows.Forms.ToolStripMenuItem saveAsCSVMenu;
        private System.Windows.Forms.ToolStripMenuItem copyResultsMenu;
        public System.Windows.Forms.DataGridView _summaryResultsDGV;
    }
}
