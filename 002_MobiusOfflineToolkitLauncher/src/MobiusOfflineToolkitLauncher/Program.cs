/*
 * Starts the Launcher form on an STA thread with visual styles, returning at once without showing
 * it whenever DualLaunchPreventer.CheckDualLaunch returns true.
 */
namespace MobiusOfflineToolkitLauncher {

    using System;
    using System.Windows.Forms;

    static class Program {

        [STAThread]
        static void Main() {
            if (DualLaunchPreventer.CheckDualLaunch()) {
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Launcher());
        }

    } // class Program

} // namespace MobiusOfflineToolkitLauncher
