using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

using HanPhoto.Win32Api;

namespace HanPhoto.View
{
    /// <summary>
    /// The frame's document area: a child window that the photo engine draws the picture in and
    /// whose messages (paint, size, mouse) go to the engine first.
    /// </summary>
    public sealed class HanPhotoMainView : HwndHost
    {
        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            IntPtr hwnd = User32.CreateWindowEx(0, "static", string.Empty, User32.WS_CHILD | User32.WS_VISIBLE | User32.WS_CLIPCHILDREN,
                0, 0, (int)ActualWidth, (int)ActualHeight, hwndParent.Handle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            HanPhotoApp.Instance.PhotoEngineSite.SetViewHandle(hwnd);
            HanPhotoApp.Instance.PhotoEngineSite.SetViewSize((int)ActualWidth, (int)ActualHeight);
            return new HandleRef(this, hwnd);
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            User32.DestroyWindow(hwnd.Handle);
        }

        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (HanPhotoApp.Instance.PhotoEngineSite.ProcessMessage(hwnd, msg, wParam, lParam))
            {
                handled = true;
                return IntPtr.Zero;
            }
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }
    }
}
