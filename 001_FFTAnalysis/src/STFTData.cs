/*
 * Stores PSD values for each trace, channel and STFT window, plus window times per trace and one
 * shared frequency axis. SetData copies an STFTManager's results for one trace and channel,
 * rescaling power to a density and times to milliseconds; GetPSDData and GetTimeData copy them
 * back out as new arrays. Array sizes are fixed by the constructor, and each SetData call replaces
 * the frequency axis.
 */
using System;
using System.Collections.Generic;
using FFTCore.FFT;

namespace FFTAnalysis {
  public class STFTData {
    private double[,,,] m_psdDataList;  // [traceNum, channelNum, windowNum, pointsNum] 
    private double[,] m_timeData;  // [traceNum, numWindows]
    private double[] m_frequencyData;

    public STFTData(int numTraces, int numChannels, int numWindows, int numFreqPoints) {
      // Frequency stays null until SetData or the Frequency setter assigns it.
      m_psdDataList = new double[numTraces, numChannels, numWindows, numFreqPoints];
      m_timeData = new double[numTraces, numWindows];
    }

    public double[] Frequency {
      get => m_frequencyData;
      set => m_frequencyData = value;
    }

    public void SetData(int traceNum, int channelNum, 
                         STFTManager stftManager, double[] timeData,
                         SettingsFormParams settingsFormParams) {
      SetPSDData(traceNum, channelNum, stftManager.PowerSpectrumList, settingsFormParams);
      SetTimeData(traceNum, stftManager.Time);
      m_frequencyData = stftManager.FrequencyAxis;
    }

    private void SetPSDData(int traceNum, int channelNum, 
                            List<double[]> powerSpectrumList, SettingsFormParams settingsFormParams) {
      // Resolution is sampling frequency over window length, e.g. 1000 Hz and 500 points give 2 Hz
      // per bin; startIndex skips bins below MinBandFrequency, so 8 Hz gives bin 4, which becomes
      // stored point 0.
      double frequencyResolution = DataManager.Instance.HeaderInfo.SamplingFrequency /
                               settingsFormParams.NumPointsWindow;
      int startIndex = (int)(settingsFormParams.MinBandFrequency / frequencyResolution);

      // Log input is treated as log10 of power: subtracting log10 of the resolution divides by bin
      // width and multiplying by 10 gives dB/Hz; the linear branch divides by bin width directly.
      if (settingsFormParams.IsYAxisLog) {
        for (int windowCount = 0; windowCount < m_psdDataList.GetLength(2); windowCount++) {
          double[] wPowerSpectrum = powerSpectrumList[windowCount];
          // Each window spectrum must hold at least startIndex plus the stored point count
          // entries.
          for (int i = 0; i < m_psdDataList.GetLength(3); i++) {
            m_psdDataList[traceNum, channelNum, windowCount, i] =
              (wPowerSpectrum[startIndex + i] -
                  Math.Log10(frequencyResolution)) * 10.0;
          }
        }
      }
      else {
        for (int windowCount = 0; windowCount < m_psdDataList.GetLength(2); windowCount++) {
          double[] wPowerSpectrum = powerSpectrumList[windowCount];
          for (int i = 0; i < m_psdDataList.GetLength(3); i++) {
            m_psdDataList[traceNum, channelNum, windowCount, i] =
              wPowerSpectrum[startIndex + i] / frequencyResolution;
          }
        }
      }
    }

    private void SetTimeData(int traceNum, double[] timeData) {
      // timeData may not be longer than the window count given to the constructor.
      for (int windowCount = 0; windowCount < timeData.Length; windowCount++)
        m_timeData[traceNum, windowCount] = timeData[windowCount] * 1000.0;  // convert to msec
    }

    public List<double[]> GetPSDData(int traceNum, int channelNum) {
      List<double[]> psdDataList = new List<double[]>();
      // Returns copies, so callers can change the arrays without touching stored data.
      for (int windowNum = 0; windowNum < m_psdDataList.GetLength(2); windowNum++) {
        double[] psdData = new double[m_psdDataList.GetLength(3)];
        for (int i = 0; i < m_psdDataList.GetLength(3); i++) {
          psdData[i] =
            m_psdDataList[traceNum, channelNum, windowNum, i];
        }

        psdDataList.Add(psdData);
      }

      return psdDataList;
    }

    public double[] GetTimeData(int traceNum) {
      double[] timeData = new double[m_timeData.GetLength(1)];
      for (int windowCount = 0; windowCount < m_timeData.GetLength(1); windowCount++)
        timeData[windowCount] = m_timeData[traceNum, windowCount];

      return timeData;
    }
  }  // class STFTData
}
