namespace MultiChBurstAnalysis
{
    partial class IndividualResultsTable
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this._resultContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyResultsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsCSVMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._individualResultsDGV = new System.Windows.Forms.DataGridView();
            this._individualResultsDGV2 = new System.Windows.Forms.DataGridView();
            this._resultContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._individualResultsDGV)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._individualResultsDGV2)).BeginInit();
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
            // _individualResultsDGV
            // 
            this._individualResultsDGV.AllowUserToAddRows = false;
            this._individualResultsDGV.AllowUserToDeleteRows = false;
            this._individualResultsDGV.BackgroundColor = System.Drawing.Color.White;
            this._individualResultsDGV.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this._individualResultsDGV.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._individualResultsDGV.DefaultCellStyle = dataGridViewCellStyle1;
            this._individualResultsDGV.Dock = System.Windows.Forms.DockStyle.Fill;
            this._individualResultsDGV.Location = new System.Drawing.Point(0, 0);
            this._individualResultsDGV.Name = "_individualResultsDGV";
            this._individualResultsDGV.ReadOnly = true;
            this._individualResultsDGV.RowHeadersVisible = false;
            this._individualResultsDGV.RowTemplate.Height = 21;
            this._individualResultsDGV.RowTemplate.ReadOnly = true;
            this._individualResultsDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._individualResultsDGV.Size = new System.Drawing.Size(492, 273);
            this._individualResultsDGV.TabIndex = 0;
            this._individualResultsDGV.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this._individualResultsDGV_CellPainting);
            this._individualResultsDGV.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this._individualResultsDGV_ColumnWidthChanged);
            this._individualResultsDGV.RowHeightChanged += new System.Windows.Forms.DataGridViewRowEventHandler(this._individualResultsDGV_RowHeightChanged);
            this._individualResultsDGV.Scroll += new System.Windows.Forms.ScrollEventHandler(this._individualResultsDGV_Scroll);
            this._individualResultsDGV.KeyDown += new System.Windows.Forms.KeyEventHandler(this._individualResultsDGV_KeyDown);
            // 
            // _individualResultsDGV2
            // 
            this._individualResultsDGV2.AllowUserToAddRows = false;
            this._individualResultsDGV2.AllowUserToDeleteRows = false;
            this._individualResultsDGV2.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this._individualResultsDGV2.ColumnHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._individualResultsDGV2.DefaultCellStyle = dataGridViewCellStyle2;
            this._individualResultsDGV2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._individualResultsDGV2.Location = new System.Drawing.Point(0, 0);
            this._individualResultsDGV2.Name = "_individualResultsDGV2";
            this._individualResultsDGV2.ReadOnly = true;
            this._individualResultsDGV2.RowHeadersVisible = false;
            this._individualResultsDGV2.RowTemplate.Height = 21;
            this._individualResultsDGV2.RowTemplate.ReadOnly = true;
            this._individualResultsDGV2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this._individualResultsDGV2.Size = new System.Drawing.Size(492, 273);
            this._individualResultsDGV2.TabIndex = 1;
            this._individualResultsDGV2.Visible = false;
            // 
            // IndividualResultsTable
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(492, 273);
            this.ContextMenuStrip = this._resultContextMenu;
            this.Controls.Add(this._individualResultsDGV);
            this.Controls.Add(this._individualResultsDGV2);
            this.Name = "IndividualResultsTable";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Information (individual values)";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.IndividualResultsTable_FormClosed);
            this._resultContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._individualResultsDGV)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._individualResultsDGV2)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenuStrip _resultContextMenu;
        private System.Windows.Forms.ToolStripMenuItem saveAsCSVMenu;
        private System.Windows.Forms.ToolStripMenuItem copyResultsMenu;
        private System.Windows.Forms.DataGridView _individualResultsDGV2;
        public System.Windows.Forms.DataGridView _individualResultsDGV;
    }
}
