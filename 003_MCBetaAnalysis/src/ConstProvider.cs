/*
 * Gathers fixed values used across the program: the settings folder and file names, chart and
 * series names, a time-format pattern, display and form sizes, and two tables of child-form
 * geometry, one in ratios and one in pixels. All members are constants or static read-only fields,
 * so they act as shared defaults, but the array contents can still be written through the field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MultiChBurstAnalysis
{
    static class ConstProvider
    {
        // ファイル名
        public const string APP_SETTINGS_FOLDER_NAME = "Mobius Offline Toolkit Launcher";
        public const string APP_SETTINGS_FILE_NAME = "AppSettings.xml";

        public const int NUM_CHART_AREAS = 2;
        public const string RASTER_PLOT_NAME = "rasterPlot";
        public const string FIRING_RATE_CHART_NAME = "firingRateChart";
        public const string SMOOTHED_FIRING_RATE_CHART_NAME = "smoothedFiringRateChart";
        public const string EVENT_CHART_NAME = "eventChart";
        public const string THRESHOLD_LINE_NAME = "thresholdLine";
        public const string LOW_THRESHOLD_LINE_NAME = "lowThresholdLine";
        /// <summary>
        /// Custom DateTime pattern: the quoted text is a literal prefix, followed by hours,
        /// minutes, seconds and milliseconds, all separated by colons.
        /// </summary>
        public const string OA_TIME_FORMAT = "'0d:'HH:mm:ss:fff";
        // Number of columns of channel numbers, traceNumber and foundBurstNum in _individualResultsDGV.
        public const int NUM_GENERAL_ITEMS = 7;


        public static readonly Size SMALL_DISPLAY_SIZE = new Size(1280, 1024);
        public static readonly Size LARGE_DISPLAY_SIZE = new Size(1920, 1080);


        /// <summary>
        /// Four rows of four doubles each; several entries are NaN or negative instead of a ratio,
        /// so any code reading this table has to handle those values.
        /// </summary>
        public static readonly double[,] CHILD_FORM_PARAMS_BY_RATIO = new double[,]
        {
            { 0.2, 0.3,   -1.0, 63.7 },
            {  -1, 0.3, Double.NaN, 63.7 },
            { 0.2, 64.3,  36.6, Double.NaN },
            {  37, 64.3, Double.NaN, Double.NaN }
        };

        // List of form parameters - four double variables in each element: top, left, width, and height
        public static readonly int[,] DEFAULT_CHILD_FORM_PARAMS = new int[,]
        {
            { 2, 2, 210, 570 },
            { 216, 2, 1161, 977 },
            { 2, 2, 508, 200 },
            { 2, 2, 508, 312 }
        };

        // TopとLeftの値を表示面積に対する（実際に使われている面積の）割合で表している。
        public static readonly double[] EFFECTIVE_CLIENT_RATIOS = new double[] { 99.8, 95.2 }; //picLogo.Top: 10px, picLogo.Bottom: 50px


        /// <summary>
        /// Smallest form size, 1024x768, which is below both display sizes above.
        /// </summary>
        public static readonly Size MINIMAL_FORM_SIZE = new Size(1024, 768);
    }
}
