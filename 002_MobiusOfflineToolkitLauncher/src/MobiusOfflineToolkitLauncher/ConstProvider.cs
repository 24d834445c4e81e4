/*
 * Supplies the launcher's fixed data: program choices and the two window sizes offered.
 */
namespace MobiusOfflineToolkitLauncher {

    using System.Drawing;

    internal static class ConstProvider {
        /// <summary>
        /// Each row pairs a display name (column 0) with an executable file name (column 1). Row
        /// order fixes the combo box index that selects the path.
        /// </summary>
        public static readonly string[,] PROGRAM_LIST = {
                                         {"Single-Channel Burst Analysis", "SingleChBurstAnalysis.exe"},
                                         {"Multi-Channel Burst Analysis", "MultiChBurstAnalysis.exe"},
                                         {"FFT Analysis", "FFTAnalysis.exe"}
                                         };
        public static readonly Size SMALL_DISPLAY_SIZE = new Size(1280, 1024);
        public static readonly Size LARGE_DISPLAY_SIZE = new Size(1920, 1080);
    } // class ConstProvider

} // namespace MobiusOfflineToolkitLauncher
