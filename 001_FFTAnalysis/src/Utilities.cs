using System;
using System.Drawing;
using System.IO;


namespace FFTAnalysis
{
    /// <summary>
    /// Static helpers for array scans, NaN/string conversion, message boxes and Color/Font to
    /// ColorData/FontData mapping.
    /// </summary>
    class Utilities
    {

        /// <summary>
        /// Get the minimum value of a double array.
        /// </summary>
        /// <param name="data">double array</param>
        /// <returns>the minimum value</returns>
        public static double GetMin(double[] data)
        {
            // An empty array returns Double.MaxValue. NaN elements never compare smaller, so they
            // are skipped. A null array throws.
            double min = Double.MaxValue;

            for (int i = 0; i < data.Length; i++)
            {
                if (min > data[i])
                {
                    min = data[i];
                }
            }

            return min;
        }


        /// <summary>
        /// Get the maximum value of a double array.
        /// </summary>
        /// <param name="data">double array</param>
        /// <returns>the maximum value</returns>
        public static double GetMax(double[] data)
        {
            // An empty array returns Double.MinValue, the most negative finite double, not
            // negative infinity. NaN elements are skipped.
            double max = Double.MinValue;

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
        /// Get a section of double arrays.
        /// </summary>
        /// <param name="array">original array</param>
        /// <param name="index">start index</param>
        /// <param name="count">length of section</param>
        /// <returns>section of the original array</returns>
        public static double[] GetSubArray(double[] array, int index, int count)
        {
            // A negative count throws when the array is allocated. index + count past the end of
            // the source makes Array.Copy throw.
            double[] subArray = new double[count];
            System.Array.Copy(array, index, subArray, 0, count);
            return subArray;
        }


        /// <summary>
        /// Convert double to string value
        /// </summary>
        /// <param name="val">a double data</param>
        /// <returns>a strig data</returns>
        public static string ConvertDoubleToString(double val)
        {
            // NaN maps to an empty string, and ConvertStringToDouble maps empty back to NaN, so
            // blank fields round-trip. Formatting uses the current culture.
            if (Double.IsNaN(val))
            {
                return string.Empty;
            }
            else
            {
                return val.ToString();
            }
        }


        /// <summary>
        /// Convert a string data into a double data.
        /// </summary>
        /// <param name="str">a string data</param>
        /// <returns>a double data</returns>
        public static double ConvertStringToDouble(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return double.NaN;
            }
            else
            {
                // Parse uses the current culture and throws on non-numeric text. Whitespace-only
                // text is not treated as empty.
                return double.Parse(str);
            }
        }


        /// <summary>
        /// Get a parent directory of a given path.
        /// </summary>
        /// <param name="path">Directory Path</param>
        /// <param name="level">Numbers of level to ascend</param>
        /// <returns>The parent directory path</returns>
        public static string GetParentDirectory(string path, int level)
        {
            // Level 0 returns the path unchanged. Example: "C:\a\b\c.txt" with level 2 gives
            // "C:\a". Going past the root yields null.
            string parentDirectory = path;
            for (int i = 0; i < level; i++)
            {
                parentDirectory = Path.GetDirectoryName(parentDirectory);
            }
            return parentDirectory;
        }


        /// <summary>
        /// Show exception messages
        /// </summary>
        /// <param name="ex">Exception</param>
        public static void ShowExceptionMessage(System.Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message, "Error",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }


        /// <summary>
        /// Show error messages
        /// </summary>
        /// <param name="errorMessage">Error message</param>
        public static void ShowErrorMessage(string errorMessage)
        {
            System.Windows.Forms.MessageBox.Show(errorMessage, "Error",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }


        /// <summary>
        /// Show warning messages
        /// </summary>
        /// <param name="errorMessage">warning message</param>
        public static void ShowWariningMessage(string errorMessage)
        {
            System.Windows.Forms.MessageBox.Show(errorMessage, "Warning",
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }


        /// <summary>
        /// Create a new Color object using ColorData object
        /// </summary>
        /// <param name="colorData">ColorData object</param>
        /// <returns>Color object</returns>
        public static Color SetColorData(ColorData colorData)
        {
            // Alpha is copied too, so a transparent ColorData stays transparent.
            Color color = new Color();
            color = Color.FromArgb(colorData.A, colorData.R,
                colorData.G, colorData.B);
            return color;
        }


        /// <summary>
        /// Create a new Font object using FontData object
        /// </summary>
        /// <param name="fontData">FontData object</param>
        /// <returns>Font object</returns>
        public static Font SetFontData(FontData fontData)
        {
            return new Font(fontData.FontName, fontData.FontSize,
                fontData.FontStyle);
        }


        /// <summary>
        /// Create ColorData object using Color object
        /// </summary>
        /// <param name="color">Color object</param>
        /// <returns>ColorData object</returns>
        public static ColorData ConvertColorStruct(Color color)
        {
            return new ColorData()
            {
                A = color.A,
                R = color.R,
                G = color.G,
                B = color.B
            };
        }


        /// <summary>
        /// Create FontData object using Font object
        /// </summary>
        /// <param name="font">Font object</param>
        /// <returns>FontData object</returns>
        public static FontData ConvertFontStruct(Font font)
        {
            // Size is rounded to a whole number with banker's rounding: 10.5 gives 10 and 11.5
            // gives 12. Fractional sizes do not survive a round trip.
            return new FontData()
            {
                FontName = font.Name,
                FontSize = (int)Math.Round(font.Size),
                FontStyle = font.Style
            };
        }

    }
}
