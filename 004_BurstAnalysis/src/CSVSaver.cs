/*
 * Writes numeric data to comma-separated text files, putting the caller's label line first. Every
 * method sets the given progress bar to a visible marquee while writing and hides it again on both
 * success and failure. Any exception is replaced by a BAException that names the file. The
 * single-channel methods write one value, or one x,y pair, per line. The all-channel methods write
 * one row per sample index with each channel in its own columns, leave empty fields where a
 * channel has run out, and stop once every channel is exhausted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Timers;
using System.Collections.Concurrent;

namespace Burst_Analysis
{
    class CSVSaver
    {
        public void SaveSingleChannel(string fileName, double[] x, double[] y, string label, ToolStripProgressBar progressBar)
        {
            try
            {
                progressBar.Style = ProgressBarStyle.Marquee;
                progressBar.Visible = true;
                // Only as many rows as the shorter array holds are written, so extra points in the
                // longer one are dropped; an x of length 5 with a y of length 3 gives 3 rows.
                int n = x.Length >= y.Length ? y.Length : x.Length;
                // The StreamWriter replaces any existing file, and the using block closes it
                // before the progress bar is reset, even when an exception is thrown.
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    // The label is written exactly as given, so any column headers and their
                    // commas must already be in it.
                    sw.WriteLine(label);
                    for (int i = 0; i < n; i++)
                    {
                        // ToString formats with the current culture, so the decimal separator
                        // follows the machine's settings.
                        sw.WriteLine(x[i].ToString() + "," + y[i].ToString());
                    }
                }
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Visible = false;
                return;
            }
            catch (Exception)
            {
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Visible = false;
                // The original exception is discarded; only the file name reaches the caller.
                throw new BAException("Can't save the file: " + fileName);
            }
        }
        public void SaveSingleChannel(string fileName, double[] x, string label, ToolStripProgressBar progressBar)
        {
            try
            {
                progressBar.Style = ProgressBarStyle.Marquee;
                progressBar.Visible = true;
                int n = x.Length;
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    sw.WriteLine(label);
                    for (int i = 0; i < n; i++)
                    {
                        sw.WriteLine(x[i].ToString());
                    }
                }
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Visible = false;
                return;
            }
            catch (Exception)
            {
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Visible = false;
                throw new BAException("Can't save the file: " + fileName);
            }
        }
        public void SaveAllChannels(string fileName, List<double>[] x, List<double>[] y, string label, ToolStripProgressBar progressBar)
        {
            try
            {
                progressBar.Style = ProgressBarStyle.Marquee;
                progressBar.Visible = true;
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    sw.WriteLine(label);
                    // The channel count comes from x alone, so y must have at least as many
                    // entries; with zero channels the loop never runs and only the label is
                    // written.
                    int noChannels = x.Length;
                    int countNulls = 0;
                    int count = 0;
                    string lineToWrite = null;
                    // countNulls counts the channels with no value at the current index, and the
                    // loop ends at the first index where all of them are empty. Example: channel 0
                    // has two x and two y values, and channel 1 has one x and no y. Index 0 gives
                    // "x,y,x,", index 1 gives "x,y,,", and at index 2 both channels count as
                    // empty, so the loop stops.
                    while (countNulls < noChannels)
                    {
                        countNulls = 0;
                        lineToWrite = null;
                        // A channel's x and y lists may differ in length; the missing side becomes
                        // an empty field, so each channel always occupies two columns.
                        if (x[0].Count > count || y[0].Count > count)
                        {
                            lineToWrite = (x[0].Count > count ? x[0][count].ToString() : "") + "," + (y[0].Count > count ? y[0][count].ToString() : "");
                        }
                        else
                        {
                            lineToWrite = ",";
                            countNulls++;
                        }
                        for (int i = 1; i < noChannels; i++)
                        {
                            if (x[i].Count > count || y[i].Count > count)
                            {
                                lineToWrite += ("," + (x[i].Count > count ? x[i][count].ToString() : "") + "," + (y[i].Count > count ? y[i][count].ToString() : ""));
                            }
                            else
                            {
                                lineToWrite += ",,";
                                countNulls++;
                            }
                        }
                        // This skips the final all-empty row that ends the loop, so no trailing
                        // line of bare commas is written.
                        if (countNulls < noChannels)
                        {
                            sw.WriteLine(lineToWrite);
                        }
                        count++;
                    }
                }
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Visible = false;
                return;
            }
            catch (Exception)
            {
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Visible = false;
                // This message differs in wording from the single-channel one.
                throw new BAException("Can't write csv file:" + fileName + ".");
            }
        }
        public void SaveAllChannels(string fileName, List<double>[] x, string label, ToolStripProgressBar progressBar)
        {
            try
            {
                progressBar.Style = ProgressBarStyle.Marquee;
                progressBar.Visible = true;
                using (StreamWriter sw = new StreamWriter(fileName))
                {
                    sw.WriteLine(label);
                    int noChannels = x.Length;
                    int countNulls = 0;
                    int count = 0;
                    string lineToWrite = null;
                    // This uses the same stopping rule as the paired version, but each channel
                    // occupies one column.
                    while (countNulls < noChannels)
                    {
                        countNulls = 0;
                        lineToWrite = null;
                        if (x[0].Count > count)
                        {
                            lineToWrite = x[0][count].ToString();
                        }
                        else
                        {
                            // An exhausted first channel leaves the row starting with an empty
                            // field, which keeps later channels in their columns.
                            lineToWrite = "";
                            countNulls++;
                        }
                        for (int i = 1; i < noChannels; i++)
                        {
                            if (x[i].Count > count)
                            {
                                lineToWrite = lineToWrite + "," + x[i][count].ToString();
                            }
                            else
                            {
                                // A single comma keeps this channel's column empty; lists of
                                // lengths 3 and 1 give rows "a,b", "a,", "a,".
                                lineToWrite += ",";
                                countNulls++;
                            }
                        }
                        if (countNulls < noChannels)
                        {
                            sw.WriteLine(lineToWrite);
                        }
                        count++;
                    }
                }
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Visible = false;
                return;
            }
            catch (Exception)
            {
                progressBar.Style = ProgressBarStyle.Continuous;
                progressBar.Visible = false;
                throw new BAException("Can't write csv file:" + fileName + ".");
            }
        }
    }
}
