/*
 * Modal progress dialog whose bar maximum is set at construction and whose bar is exposed for the
 * caller to advance; Cancel shows a cancelling message, pauses one second, then cancels the shared
 * token source.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace FFTAnalysis {
  public partial class FFTProgressForm : Form {
    private CancellationTokenSource m_cancellationTokenSource;

    public ProgressBar FFTProgressBar => _fftProgressBar;

    public FFTProgressForm(int maximumVal, CancellationTokenSource cancellationTokenSource) {
      InitializeComponent();
      _fftProgressBar.Maximum = maximumVal;
      m_cancellationTokenSource = cancellationTokenSource;
    }

    private void CancelButton_Click(object sender, EventArgs e) {
      _progressLabel.Text = "Now cancelling...";
      // The label is repainted at once because the pause blocks this thread and would otherwise
      // delay the new text.
      _progressLabel.Update();
      System.Threading.Thread.Sleep(1000);
      m_cancellationTokenSource.Cancel();
    }
  }  // public partial class FFTProgressForm
}
