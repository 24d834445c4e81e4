/*
 * Gathers the application's fixed values in one static class: settings folder and file names,
 * display and form sizes, default trace and channel numbers, a step frequency list, and chart,
 * series and spectrogram names and limits. Other classes read them by name. For example,
 * SpectrogramDisplayParams sets its default maximum level from NUM_LEVELS_SPECTROGRAM.
 */
using System.Drawing;

namespace FFTAnalysis
{
    static class ConstProvider
    {
        // Names, values and constants
        public const string APP_SETTINGS_FOLDER_NAME = "Mobius Offline Toolkit Launcher";
        public const string APP_SETTINGS_FILE_NAME = "AppSettings.xml";

        public static readonly Size SMALL_DISPLAY_SIZE = new Size(1280, 1024);
        public static readonly Size LARGE_DISPLAY_SIZE = new Size(1920, 1080);
        public static readonly double[] EFFECTIVE_CLIENT_RATIOS = { 99.8, 97.2 };
        public static readonly Size MINIMAL_FORM_SIZE = new Size(1024, 768);
        public static readonly double[,] FORM_LOC_AND_SIZE_SETTINGS = new double[,] { { -1, -1, -1, -1 }, { double.NaN, -1, 30, 60 }, { double.NaN, -1, double.NaN, 60 } };
        public static readonly Size FORM_MARGIN = new Size(2, 2);

        /// <summary>
        /// This has the same shape as FORM_LOC_AND_SIZE_SETTINGS, three rows of four values, but
        /// holds whole numbers.
        /// </summary>
        public static readonly int[,] DEFAULT_FORM_LOC_AND_SIZE = new int[,] { { 2, 2, 210, 820 }, { 294, 2, 600, 400 }, { 896, 2, 600, 400 } };

        public const int DEFAULT_TRACE_NUM = 1;
        public const int NUM_CHANNELS = 64;
        public const int DEFAULT_CHANNEL_NUM = 1;
        public const double FFT_TIME_OFFSET = 0.025;

        /// <summary>
        /// Each entry is half the one before it, starting at 625. The later entries are rounded, so
        /// 0.610351563 stands for 0.6103515625, which is 1.220703125 halved.
        /// </summary>
        public static readonly double[] STEP_FREQUENCY_LIST = { 625.0, 312.5, 156.25, 78.125, 39.0625, 19.53125, 9.765625, 4.8828125, 2.44140625, 1.220703125, 0.610351563, 0.305175781, 0.152587891, 0.076293945 };

        public const int NUM_CHARTS = 2;

        public const string AVERAGED_PSD_CHART_AREA_NAME = "AveragedPSDArea";
        public const string AVERAGED_PSD_SERIES_NAME = "averagedPSD";
        public const string SPECTROGRAM_SERIES_NAME = "spectrogram";
        public const string SPECTROGRAM_IMAGE_NAME = "Spectrogram";
        public const int NUM_LEVELS_SPECTROGRAM = 256;
        public const string LOWER_THRESHOLD_LINE_NAME = "lowerThresholdLine";
        public const string UPPER_THRESHOLD_LINE_NAME = "upperThresholdLine";

        public const int MIN_LUT_BAR_WIDTH = 10;
        public const int MAX_LUT_BAR_WIDTH = 50;
        /// <summary>
        /// This is a .NET custom date format with a literal 0d: prefix, so a time of 01:02:03.004
        /// prints as 0d:01:02:03:004.
        /// </summary>
        public const string OA_TIME_FORMAT = "'0d:'HH:mm:ss:fff";
    }
}
