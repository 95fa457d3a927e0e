/*
 * Declares P/Invoke bindings into user32, shell32 and gdi32, plus the broadcast handle and message
 * code PostMessage needs to announce font changes to all top-level windows.
 */
using System;
using System.Runtime.InteropServices;

namespace EvriLor.Update.UpdateControl.Util
{
    /// <summary>
    /// The Windows functions the updater calls to tell the system about changed fonts and file
    /// associations.
    /// </summary>
    internal class LoadDllBase
    {
        /// <summary>
        /// Windows treats handle 0xffff as every top-level window.
        /// </summary>
        public static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);
        public const int WM_FONTCHANGE = 0x001D;

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("shell32.dll")]
        public static extern void SHChangeNotify(int eventId, int flags, IntPtr item1, IntPtr item2);

        /// <summary>
        /// Returns how many fonts the file added; zero means failure, and SetLastError lets
        /// Marshal.GetLastWin32Error report why.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int AddFontResource(string fileName);

        [DllImport("gdi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool RemoveFontResource(string fileName);
    }
}
