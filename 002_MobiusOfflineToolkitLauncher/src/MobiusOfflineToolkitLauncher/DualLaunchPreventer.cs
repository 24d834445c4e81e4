/*
 * Detects whether another process with the same name as the current one is running. If one is
 * found, it restores the window titled "Mobius Offline Toolkit" and brings it to the foreground.
 * That title matches the launcher form's caption.
 */
namespace MobiusOfflineToolkitLauncher {

    using System;
    using System.Runtime.InteropServices;
    using System.Diagnostics;

    /// <summary>
    /// Only holds user32 imports and one static check, so it needs no instance.
    /// </summary>
    class DualLaunchPreventer {

        #region Windows API

        private const int SW_SHOWNORMAL = 1;

        [DllImport("user32.dll")]
        private static extern int ShowWindow(
            IntPtr hWnd,
            int nCmdShow);

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(String lpClassName, String lpWindowName);

        #endregion Windows API

        #region Public methods

        // checks already launched this program
        // @return : true(already running) or false(not running)
        public static bool CheckDualLaunch() {

            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes;
            int currentPID;
            IntPtr windowHandle = IntPtr.Zero;

            //プロセス名指定で関連付けられているプロセスを検索し、存在する場合はアウト
            processes = Process.GetProcessesByName(currentProcess.ProcessName);
            currentPID = currentProcess.Id;
            // The window is looked up by title alone, once, before scanning the processes, so the
            // same handle is used whatever matching process is found.
            windowHandle = FindWindow(null, "Mobius Offline Toolkit");

            foreach (Process process in processes) {
                // GetProcessesByName also returns the current process, so only a different PID
                // counts as a second launch.
                if (currentPID != process.Id) {
                    // Restore the window
                    ShowWindow(windowHandle, SW_SHOWNORMAL);

                    // Display in foreground
                    SetForegroundWindow(windowHandle);
                    return true;
                }
            }

            // Reached when the current process is the only one with this name.
            return false;
        }

        #endregion Public methods

    } // class DualLaunchPreventer

} // namespace MobiusOfflineToolkitLauncher
