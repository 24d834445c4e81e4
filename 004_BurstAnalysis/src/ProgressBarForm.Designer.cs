using Burst_Analysis;
using System;
using System.Threading;
using System.Windows.Forms;
namespace Burst_Analysis
{
    public class ProgressForm : System.Windows.Forms.Form// Drag form to edit it
    {
        #region Component Designer generated code
        CancellationTokenSource m_cancellationTokenSource;


        public ProgressBar ProgressBar { get {return _progressBar;} }

        public ProgressForm(int maximumVal, CancellationTokenSource cancellationTokenSource) : base()
        {
            InitializeComponent();
            _progressBar.Maximum = maximumVal;
            m_cancellationTokenSource = cancellationTokenSource;
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Show the label and wait a second.
            this._progressLabel.Text = "Now cancelling...";
            this._progressLabel.Update();
            System.Threading.Thread.Sleep(1000);

            // Cancel through the source
            m_cancellationTokenSource.Cancel();
        }

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if ((components != null)) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private ProgressBar _progressBar;
        private Label _progressLabel;
        private Button _cancelButton;
        [System.Diagnostics.DebuggerStepThrough()]

        private void InitializeComponent()
        {
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this._progressLabel = new System.Windows.Forms.Label();
            this._cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            //_progressBar
            //
            this._progressBar.Location = new System.Drawing.Point(15, 36);
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(200, 20);
            this._progressBar.Step = 1;
            this._progressBar.TabIndex = 0;
            //
            //_progressLabel
            //
            this._progressLabel.AutoSize = true;
            this._progressLabel.Location = new System.Drawing.Point(14, 15);
            this._progressLabel.Name = "_progressLabel";
            this._progressLabel.Size = new System.Drawing.Size(147, 12);
            this._progressLabel.TabIndex = 1;
            this._progressLabel.Text = "Burst detection in process...";
            //
            //_cancelButton
            //
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(141, 70);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 2;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            this._cancelButton.Click += new System.EventHandler(CancelButton_Click);
            //
            //ProgressForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 12.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = _cancelButton;
            this.ClientSize = new System.Drawing.Size(229, 103);
            this.ControlBox = false;
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._progressLabel);
            this.Controls.Add(this._progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Progress";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
