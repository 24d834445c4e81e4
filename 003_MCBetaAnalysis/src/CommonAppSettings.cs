/*
 * Holds the application name and display size, with the size defaulting to the small 1280x1024
 * constant.
 */
namespace MultiChBurstAnalysis
{
    public class CommonAppSettings
    {
        public string m_applicationName;
        public System.Drawing.Size m_displaySize;

        public CommonAppSettings()
        {
            m_applicationName = "Multi-Channel Burst Analysis";
            m_displaySize = ConstProvider.SMALL_DISPLAY_SIZE;
        }
    }
}
