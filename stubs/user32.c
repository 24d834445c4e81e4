/* Stand-in for the three user32.dll functions that the launcher's DualLaunchPreventer calls,
   for Mono on Linux, where there is no user32: no window is ever found, so there is nothing
   to restore or bring to the foreground. Built as libuser32.so beside the launcher. */
#include <stddef.h>

void *FindWindow(const void *className, const void *windowName) { return NULL; }

int ShowWindow(void *hWnd, int nCmdShow) { return 0; }

int SetForegroundWindow(void *hWnd) { return 0; }
