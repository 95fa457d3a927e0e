/*
 * Places a Win32 child window inside the WPF layout through a private HwndHost subclass. The host
 * is created on the first GetNativeImpl call. WPF calls BuildWindowCore when the host joins a
 * window, which creates an empty child of the parent handle, and calls DestroyWindowCore when the
 * host goes away. Handle exposes that child window so others can draw into it, and Dispose tears
 * the host down.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Gives a native child window a place in the layout, for an engine that draws into a window
    /// handle.
    /// </summary>
    public class HwndHostWidget : Widget
    {
        private ChildWindowHost impl;
        private bool disposed;

        public HwndHostWidget(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// The handle of the child window, once the widget is shown.
        /// </summary>
        public IntPtr Handle
        {
            // Zero until the host exists, and HwndHost itself reports zero until its window has
            // been built.
            get { return this.impl != null ? this.impl.Handle : IntPtr.Zero; }
        }

        public override FrameworkElement GetNativeImpl()
        {
            if (this.impl == null)
            {
                this.impl = new ChildWindowHost();
            }
            return this.impl;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing && this.impl != null)
            {
                this.impl.Dispose();
                // Clearing the field makes Handle report zero after disposal.
                this.impl = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        private sealed class ChildWindowHost : HwndHost
        {
            private const int WS_CHILD = 0x40000000;
            private const int WS_VISIBLE = 0x10000000;
            private const int WS_CLIPCHILDREN = 0x02000000;

            protected override HandleRef BuildWindowCore(HandleRef hwndParent)
            {
                // The window starts at zero size, and the host's layout sizes and places it.
                // WS_CHILD ties it to the parent handle, and WS_CLIPCHILDREN keeps its painting
                // off any windows placed inside it.
                IntPtr hwnd = CreateWindowEx(0, "static", string.Empty, WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN, 0, 0, 0, 0, hwndParent.Handle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
                return new HandleRef(this, hwnd);
            }

            protected override void DestroyWindowCore(HandleRef hwnd)
            {
                // Releases the window created in BuildWindowCore.
                DestroyWindow(hwnd.Handle);
            }

            [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
            private static extern IntPtr CreateWindowEx(int dwExStyle, string lpClassName, string lpWindowName, int dwStyle, int x, int y, int nWidth, int nHeight, IntPtr hWndParent, IntPtr hMenu, IntPtr hInstance, IntPtr lpParam);

            [DllImport("user32.dll", SetLastError = true)]
            private static extern bool DestroyWindow(IntPtr hwnd);
        }
    }
}
