/*
 * Stand-in for Windows' user32.dll under Mono, which has none: a plain replacement of the window
 * manager calls that System.BOI.Common.Win32 imports. There is no Windows window manager here, so
 * ReleaseCapture only reports success and SendMessage prints what was sent to stderr and returns 0.
 * Built as libuser32.so: gcc -shared -fPIC -o libuser32.so user32.c
 */
#include <stdio.h>
#include <stdint.h>

int ReleaseCapture(void)
{
    return 1;
}

int SendMessage(intptr_t hwnd, int msg, int wparam, int lparam)
{
    fprintf(stderr, "user32 stand-in: SendMessage hwnd=0x%lx msg=0x%x wParam=0x%x lParam=0x%x\n", (long)hwnd, msg, wparam, lparam);
    return 0;
}
