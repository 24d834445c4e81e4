/*
 * Child chart window of a MainForm MDI parent that shows averaged PSD and holds the mean, peak and
 * frequency arrays behind it. Its context menu either reopens chart properties and redraws the PSD
 * chart and spectrogram, or writes the PSD table to CSV. Both handlers, and GetDataStrList, read
 * the current trace and channel from the parent's settings form as 1-based numbers and subtract
 * one to index DataManager data. Closing the form clears the parent's reference to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace FFTAnalysis {
  public partial class PSDChartForm : Form {
    /// <summary>
    /// Set by the caller through the properties; GetDataStrList walks all three with one index, so
    /// they must share a length.
    /// </summary>
    private double[] m_meanPSDData;
    private double[] m_peakPSDData;
    private double[] m_frequencyDomain;  // frequency in Hz

    public Chart AveragedPSDChart => _averagedPSDChart;
    public double[] MeanPSDData { get => m_meanPSDData; set => m_meanPSDData = value; }
    public double[] PeakPSDData { get => m_peakPSDData; set => m_peakPSDData = value; }
    public double[] FrequencyDomain { get => m_frequencyDomain; set => m_frequencyDomain = value; }

    public PSDChartForm() {
      InitializeComponent();
    }

    /// <summary>
    /// Drops the parent's reference so it no longer points at this closed form.
    /// </summary>
    private void PSDChartForm_FormClosed(object sender, FormClosedEventArgs e) {
      MainForm parentForm = (MainForm)MdiParent;
      parentForm.PSDChartForm = null;
    }

    private void modifyPSDChartMenu_Click(object sender, EventArgs e) {
      try {
        MainForm parentForm = (MainForm)MdiParent;

        ChartPropertiesDialog chartPropertiesDialog = new ChartPropertiesDialog(parentForm, 0);
        if (chartPropertiesDialog.ShowDialog() == DialogResult.OK) {
          int traceNum = parentForm.SettingsForm.TraceNumber;
          int channelNum = parentForm.SettingsForm.ActiveChannelNum;
          // Charts are redrawn only when the selected trace has been analyzed and IsActiveChannel
          // returns 1 for the channel; the dialog's selected tab is stored either way.
          if (DataManager.Instance.AnalyzedTraceList[traceNum - 1] &&
              DataManager.Instance.HeaderInfo.IsActiveChannel(channelNum - 1) == 1) {
            ChartMaker chartMaker = new ChartMaker();
            
            // always changes the averaged PSD chart setting
            chartMaker.ModifyAveragedPSDChart(parentForm.PSDChartForm.AveragedPSDChart);

            // A change to the spectrogram's core settings needs a full redraw from the STFT data;
            // otherwise only the existing spectrogram chart's display settings are updated.
            if (chartPropertiesDialog.IsSpectrogramCoreChanged)
              chartMaker.DrawSpectrogram(
                  DataManager.Instance.STFTAnalysisData, traceNum - 1, channelNum - 1,
                  parentForm.SpectrogramForm, parentForm.PSDChartForm, parentForm);
            else
              chartMaker.ModifySpectrogram(parentForm.SpectrogramForm.SpectrogramChart, false);
          }

          parentForm.ChartPropertiesDialogSelectedTab = chartPropertiesDialog.SelectedTabIndex;
        }
        chartPropertiesDialog.Dispose();
      }
      catch(Exception) {
        // Any exception from the dialog or the redraw is shown as a settings message instead of
        // being propagated.
        Utilities.ShowErrorMessage("The chart setting(s) might be improper.");
      }
    }

    private void saveAsCSVMenu_Click(object sender, EventArgs e) {
      MainForm parentForm = (MainForm)MdiParent;
      int traceNum = parentForm.SettingsForm.TraceNumber;
      int channelNum = parentForm.SettingsForm.ActiveChannelNum;

      // Same trace and channel check as the modify handler, inverted here to warn and stop before
      // asking for a file name.
      if(DataManager.Instance.AnalyzedTraceList[traceNum - 1] == false ||
         DataManager.Instance.HeaderInfo.IsActiveChannel(channelNum - 1) != 1) {
        Utilities.ShowWariningMessage("There is no PSD data.");
        return;
      }

      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Filter = "CSV (*.csv)|*.csv";
      if (saveFileDialog.ShowDialog() == DialogResult.OK) {
        try {
          // Passing false overwrites an existing file; any failure while building or writing rows
          // is rethrown as FAException with a fixed message.
          using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName, false)) {
            List<String[]> dataStrList = GetDataStrList();
            for (int i = 0; i < dataStrList.Count; i++) {
              string[] line = dataStrList[i];
              string text = String.Join(",", line);
              sw.WriteLine(text);
            }
          }
        }
        catch (Exception) {
          throw new FAException("Cannot create a file.");
        }
      }
    }

    /// <summary>
    /// Builds the CSV rows: a name row, a unit row, a label row of mean, peak and 1-based window
    /// numbers, then one row per frequency point. Every row has 3 + numWindows cells; unset cells
    /// stay null and String.Join writes them as empty. With 4 windows each row has 7 cells, labels
    /// 1 to 4 filling cells 3 to 6.
    /// </summary>
    public List<string[]> GetDataStrList() {
      List<String[]> dataStrList = new List<String[]>();

      MainForm parentForm = (MainForm)MdiParent;
      int traceNum = parentForm.SettingsForm.TraceNumber;
      int channelNum = parentForm.SettingsForm.ActiveChannelNum;

      List<double[]> powerSpectrumList = 
          DataManager.Instance.STFTAnalysisData.GetPSDData(traceNum - 1, channelNum - 1);

      int numWindows = powerSpectrumList.Count;
      string[] line = new string[3 + numWindows];
      line[0] = "Frequency";
      line[1] = "Power Spectrum Density";
      dataStrList.Add(line);

      line = new string[3 + numWindows];
      line[0] = "(Hz)";
      // Unit follows the same log flag that STFTData used when converting the stored values to dB.
      line[1] = (DataManager.Instance.SettingsFormParams.IsYAxisLog) ? "(dB/Hz)" : "(uV^2/Hz)";
      dataStrList.Add(line);

      line = new string[3 + numWindows];
      line[1] = "mean";
      line[2] = "peak";
      for (int windowNum = 0; windowNum < numWindows; windowNum++)
        line[3 + windowNum] = (windowNum + 1).ToString();
      dataStrList.Add(line);

      double frequencyResolution = ChartMaker.GetFrequencyResolution();
      for (int i = 0; i < m_frequencyDomain.Length; i++) {
        line = new string[3 + numWindows];
        // Each frequency is shifted down by half a resolution step, so with a 2 Hz resolution a
        // stored 10 Hz is written as 9.
        line[0] = (m_frequencyDomain[i] - frequencyResolution * 0.5).ToString();
        line[1] = m_meanPSDData[i].ToString();
        line[2] = m_peakPSDData[i].ToString();
        for (int j = 0; j < numWindows; j++) {
          // Window arrays from GetPSDData share the point index i with m_frequencyDomain, so each
          // must hold at least that many points.
          line[3 + j] = powerSpectrumList[j][i].ToString();
        }
        dataStrList.Add(line);
      }

      return dataStrList;
    }
  }  // public partial class PSDChartForm
}
