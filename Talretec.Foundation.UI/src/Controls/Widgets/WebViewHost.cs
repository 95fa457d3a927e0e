using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Hosts an existing native window (a browser window) inside the WPF layout.
    /// </summary>
    public class WebViewHost : HwndHost
    {
        private readonly IntPtr childHandle;
        private IntPtr oldParent;

        public WebViewHost(IntPtr childHandle)
        {
            this.childHandle = childHandle;
        }

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            this.oldParent = SetParent(this.childHandle, hwndParent.Handle);
            return new HandleRef(this, this.childHandle);
        }

        /// <summary>
        /// Gives the window back to its former parent; its owner destroys it.
        /// </summary>
        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            SetParent(hwnd.Handle, this.oldParent);
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
    }
}
