/*
 * Dialog with a progress bar whose maximum is set at construction and which is exposed for the
 * caller to advance. Its Cancel button signals the CancellationTokenSource passed in, which the
 * running work has to check in order to stop.
 */
using System;
using System.Windows.Forms;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// This form indicates the program progress, which supposes to be used for long-time process loop.
    /// </summary>
    public partial class ProgressForm : Form
    {
        private System.Threading.CancellationTokenSource m_cancellationTokenSource;

        public ProgressBar ProgressBar
        {
            get { return this._progressBar; }
        }

        public ProgressForm(int maximumVal, System.Threading.CancellationTokenSource cancellationTokenSource)
        {
            InitializeComponent();
            this._progressBar.Maximum = maximumVal;
            this.m_cancellationTokenSource = cancellationTokenSource;
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this._progressLabel.Text = "Now cancelling...";
            // Update repaints the label right away, because the one-second Sleep blocks the UI
            // thread before cancellation is requested.
            this._progressLabel.Update();
            System.Threading.Thread.Sleep(1000);
            this.m_cancellationTokenSource.Cancel();
        }
    }
}
