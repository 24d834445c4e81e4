/*
 * Holds the chosen program name and window size, saved and restored as XML.
 */
namespace MobiusOfflineToolkitLauncher {

    using System.Drawing;

    public class CommonAppSettings {
        public string m_applicationName = null;
        public Size m_displaySize;
    } // class CommonAppSettings

} // namespace MobiusOfflineToolkitLauncher
