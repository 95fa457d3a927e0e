using System;
using System.Runtime.InteropServices;

namespace HanPhoto.Win32Api
{
    /// <summary>
    /// Window calls for the picture window the engine draws in.
    /// </summary>
    static class User32
    {
        /// <summary>
        /// Style bits, combined with |, for a visible child window that does not paint over its own
        /// child windows.
        /// </summary>
        public const int WS_CHILD = 0x40000000;
        public const int WS_VISIBLE = 0x10000000;
        public const int WS_CLIPCHILDREN = 0x02000000;

        /// <summary>
        /// CharSet.Unicode binds to CreateWindowExW, so the names are passed as UTF-16. Returns
        /// IntPtr.Zero on failure, and Marshal.GetLastWin32Error gives the cause.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr CreateWindowEx(int dwExStyle, string lpClassName, string lpWindowName, int dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);

        /// <summary>
        /// A window can only be destroyed from the thread that created it.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DestroyWindow(IntPtr hwnd);
    }
}
