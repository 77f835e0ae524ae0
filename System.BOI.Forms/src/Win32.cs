using System.Runtime.InteropServices;

namespace System.BOI.Common
{
    /// <summary>
    /// Window manager calls of Windows' user32.dll (under Mono, the stand-in built from stubs/user32.c).
    /// </summary>
    public class Win32
    {
        public const int WM_SIZE = 0x0005;
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_DRAGMOVE = 0xF012;
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
    }
}
