/* Stand-in for the launcher's Windows process, for Mono on Linux: runs MobiusOfflineToolkitLauncher.exe
   (the .exe beside this host) in the Mono runtime under the process name MobiusOfflineToolkitLauncher.
   Mono names a plain `mono X.exe` process after the runtime binary when another process looks it up,
   so DualLaunchPreventer's Process.GetProcessesByName would not see a running launcher otherwise.
   Mono starts other managed programs (Start) through the running runtime binary, this host: those get
   plain mono. Built as out/MobiusOfflineToolkitLauncher beside the launcher. */
#include <string.h>
#include <unistd.h>

int mono_main(int argc, char *argv[]);

int main(int argc, char **argv) {
    if (argc > 1) {
        argv[0] = "mono";
        execvp("mono", argv);
        return 127;
    }
    char exe[4096];
    ssize_t n = readlink("/proc/self/exe", exe, sizeof exe - 5);
    if (n < 0) {
        return 1;
    }
    strcpy(exe + n, ".exe");
    char *args[] = { argv[0], exe, NULL };
    return mono_main(2, args);
}
