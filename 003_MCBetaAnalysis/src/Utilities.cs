/*
 * Provides static helpers: statistics over double arrays that drop NaN values first, message-box
 * display of errors and warnings, and walking up a path a given number of directory levels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MultiChBurstAnalysis
{
    /// <summary>
    /// Common helper methods for statistics and messages.
    /// </summary>
    internal class Utilities
    {
        public static double GetMin(double[] data)
        {
            // An empty array returns double.MaxValue unchanged; GetMax likewise returns
            // double.MinValue.
            double min = double.MaxValue;
            for (int i = 0; i < data.Length; i++)
            {
                if (min > data[i])
                {
                    min = data[i];
                }
            }
            return min;
        }

        public static double GetMax(double[] data)
        {
            double max = double.MinValue;
            for (int i = 0; i < data.Length; i++)
            {
                if (max < data[i])
                {
                    max = data[i];
                }
            }
            return max;
        }

        /// <summary>
        /// Being dynamic, it accepts any array whose elements can be added to a double; an empty
        /// array gives NaN rather than 0.
        /// </summary>
        public static double GetTotal(dynamic dataArray)
        {
            if (dataArray.Length == 0)
            {
                return double.NaN;
            }
            double total = 0;
            foreach (var value in dataArray)
            {
                total += value;
            }
            return total;
        }

        public static double GetMean(double[] dataArray)
        {
            // NaNs are removed first, so the mean of {1, NaN, 3} is 2.
            double[] data = CloneAndRemoveNaNs(dataArray);
            if (data.Length == 0)
            {
                return double.NaN;
            }
            return GetTotal(data) / data.Length;
        }

        public static double GetSD(double[] dataArray)
        {
            double[] data = CloneAndRemoveNaNs(dataArray);
            // Fewer than two valid values give NaN because the divisor n - 1 would be zero.
            if (data.Length < 2)
            {
                return double.NaN;
            }
            double mean = GetMean(data);
            double sumOfSquares = 0;
            foreach (double value in data)
            {
                sumOfSquares += Math.Pow(value - mean, 2);
            }
            // Sample standard deviation: {1, 3} has mean 2 and squares summing to 2, and 2/(2-1) =
            // 2, which gives sqrt(2).
            return Math.Sqrt(sumOfSquares / (data.Length - 1));
        }

        public static double GetMedian(double[] dataArray)
        {
            double[] data = CloneAndRemoveNaNs(dataArray);
            int count = data.Length;
            if (count == 0)
            {
                return double.NaN;
            }
            // Sorting the NaN-free copy leaves the caller's array untouched.
            Array.Sort(data);
            int middle = count / 2;
            if (count % 2 != 0)
            {
                return data[middle];
            }
            // For an even count the two middle values are averaged: {1, 2, 4, 8} gives (2+4)/2 =
            // 3.
            return (data[middle] + data[middle - 1]) / 2;
        }

        private static double[] CloneAndRemoveNaNs(double[] array)
        {
            List<double> list = array.ToList();
            list.RemoveAll(double.IsNaN);
            return list.ToArray();
        }

        public static void ShowErrorMessage(Exception ex)
        {
            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static string GetErrorMessage(Exception ex)
        {
            // Message and stack trace are joined with a blank line between them; when both are
            // empty the result is an empty string.
            if (!string.IsNullOrEmpty(ex.Message) && !string.IsNullOrEmpty(ex.StackTrace))
            {
                return ex.Message + "\r\n\r\n" + ex.StackTrace;
            }
            if (!string.IsNullOrEmpty(ex.Message) && string.IsNullOrEmpty(ex.StackTrace))
            {
                return ex.Message;
            }
            if (string.IsNullOrEmpty(ex.Message) && !string.IsNullOrEmpty(ex.StackTrace))
            {
                return "Error ocurred.\r\n\r\n" + ex.StackTrace;
            }
            return "";
        }

        public static void ShowErrorMessage(string errorMessage)
        {
            MessageBox.Show(errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        public static void ShowWariningMessage(string errorMessage)
        {
            MessageBox.Show(errorMessage, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Each step drops one trailing path segment: "a\b\c.txt" with level 2 gives "a", and level
        /// 0 returns the path as given.
        /// </summary>
        public static string GetParentDirectory(string path, int level)
        {
            string directory = path;
            for (int i = 0; i < level; i++)
            {
                directory = Path.GetDirectoryName(directory);
            }
            return directory;
        }

        public Utilities()
        {
        }
    }
}
