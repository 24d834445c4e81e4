namespace MultiChBurstAnalysis
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this._mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.chartMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.preferences = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.showSingleChBurstAnalysisManualMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.showMultiChBurstAnalysisManualMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.showFAManualMenu = new System.Windows.Forms.ToolStripMenuItem();
            this._fileNameStrip = new System.Windows.Forms.StatusStrip();
            this._fileNameLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._mainMenuStrip.SuspendLayout();
            this._fileNameStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _mainMenuStrip
            // 
            this._mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenu,
            this.chartMenu,
            this.helpMenu});
            this._mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this._mainMenuStrip.Name = "_mainMenuStrip";
            this._mainMenuStrip.Size = new System.Drawing.Size(1264, 24);
            this._mainMenuStrip.TabIndex = 0;
            this._mainMenuStrip.Text = "menuStrip1";
            // 
            // fileMenu
            // 
            this.fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openFileMenu,
            this.exitMenu});
            this.fileMenu.Name = "fileMenu";
            this.fileMenu.Size = new System.Drawing.Size(39, 20);
            this.fileMenu.Text = "&File";
            // 
            // openFileMenu
            // 
            this.openFileMenu.Name = "openFileMenu";
            this.openFileMenu.Size = new System.Drawing.Size(140, 22);
            this.openFileMenu.Text = "&Open File...";
            this.openFileMenu.Click += new System.EventHandler(this.openFileMenu_Click);
            // 
            // exitMenu
            // 
            this.exitMenu.Name = "exitMenu";
            this.exitMenu.Size = new System.Drawing.Size(140, 22);
            this.exitMenu.Text = "&Exit";
            this.exitMenu.Click += new System.EventHandler(this.exitMenu_Click);
            // 
            // chartMenu
            // 
            this.chartMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferences});
            this.chartMenu.Name = "chartMenu";
            this.chartMenu.Size = new System.Drawing.Size(41, 20);
            this.chartMenu.Text = "&Edit";
            // 
            // preferences
            // 
            this.preferences.Name = "preferences";
            this.preferences.Size = new System.Drawing.Size(154, 22);
            this.preferences.Text = "&Preferences...";
            this.preferences.Click += new System.EventHandler(this.preferences_Click);
            // 
            // helpMenu
            // 
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showSingleChBurstAnalysisManualMenu,
            this.showMultiChBurstAnalysisManualMenu,
            this.showFAManualMenu});
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Size = new System.Drawing.Size(45, 20);
            this.helpMenu.Text = "&Help";
            // 
            // showSingleChBurstAnalysisManualMenu
            // 
            this.showSingleChBurstAnalysisManualMenu.Name = "showSingleChBurstAnalysisManualMenu";
            this.showSingleChBurstAnalysisManualMenu.Size = new System.Drawing.Size(246, 22);
            this.showSingleChBurstAnalysisManualMenu.Text = "&Single-Channel Burst Analysis";
            this.showSingleChBurstAnalysisManualMenu.Click += new System.EventHandler(this.showSingleChBurstAnalysisManualMenu_Click);
            // 
            // showMultiChBurstAnalysisManualMenu
            // 
            this.showMultiChBurstAnalysisManualMenu.Name = "showMultiChBurstAnalysisManualMenu";
            this.showMultiChBurstAnalysisManualMenu.Size = new System.Drawing.Size(246, 22);
            this.showMultiChBurstAnalysisManualMenu.Text = "&Multi-Channel Burst Analysis";
            this.showMultiChBurstAnalysisManualMenu.Click += new System.EventHandler(this.showMultiChBurstAnalysisManualMenu_Click);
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
            this._fileNameStrip.TabIndex = 2;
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
            this.Controls.Add(this._mainMenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this._mainMenuStrip;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Multi-Channel Burst Analysis Ver 1.4.5";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this._mainMenuStrip.ResumeLayout(false);
            this._mainMenuStrip.PerformLayout();
            this._fileNameStrip.ResumeLayout(false);
            this._fileNameStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip _mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenu;
        private System.Windows.Forms.ToolStripMenuItem openFileMenu;
        private System.Windows.Forms.ToolStripMenuItem exitMenu;
        private System.Windows.Forms.ToolStripMenuItem chartMenu;
        private System.Windows.Forms.ToolStripMenuItem preferences;
        private System.Windows.Forms.ToolStripMenuItem helpMenu;
        private System.Windows.Forms.ToolStripMenuItem showSingleChBurstAnalysisManualMenu;
        private System.Windows.Forms.ToolStripMenuItem showMultiChBurstAnalysisManualMenu;
        private System.Windows.Forms.ToolStripMenuItem showFAManualMenu;
        private System.Windows.Forms.StatusStrip _fileNameStrip;
        private System.Windows.Forms.ToolStripStatusLabel _fileNameLabel;
    }
}
