using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace Talretec.Office.Dlg
{
    // Inside the namespace, so that the framework's NativeMethods wins over the native
    // utility's global one.
    using Talretec.Controls.Native;

    /// <summary>
    /// Pictures of the windows on the desktop, for inserting a screenshot.
    /// </summary>
    public static class ScreenShotUtil
    {
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const uint PW_RENDERFULLCONTENT = 0x00000002;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool IsIconic(IntPtr hWnd);

        /// <summary>
        /// The visible, titled top-level windows of other processes, front to back, as
        /// (title, handle). Minimized, owned and tool windows are left out.
        /// </summary>
        public static IList<KeyValuePair<string, IntPtr>> EnumWindows()
        {
            List<KeyValuePair<string, IntPtr>> windows = new List<KeyValuePair<string, IntPtr>>();
            int currentProcessId = Process.GetCurrentProcess().Id;

            NativeMethods.EnumWindows(delegate (IntPtr hWnd, IntPtr lParam)
            {
                if (IsCapturable(hWnd, currentProcessId))
                {
                    windows.Add(new KeyValuePair<string, IntPtr>(GetTitle(hWnd), hWnd));
                }
                return true;
            }, IntPtr.Zero);

            return windows;
        }

        /// <summary>
        /// A GDI bitmap of the whole window (the caller deletes it with DeleteObject), or
        /// IntPtr.Zero when the window cannot be drawn.
        /// </summary>
        public static IntPtr CreateWindowScreenShot(IntPtr hWnd)
        {
            if (hWnd == IntPtr.Zero || NativeMethods.IsWindow(hWnd) == false)
            {
                return IntPtr.Zero;
            }

            RECT rect;
            if (NativeMethods.GetWindowRect(hWnd, out rect) == false)
            {
                return IntPtr.Zero;
            }

            int width = rect.right - rect.left;
            int height = rect.bottom - rect.top;
            if (width <= 0 || height <= 0)
            {
                return IntPtr.Zero;
            }

            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    IntPtr hdc = graphics.GetHdc();
                    bool printed;
                    try
                    {
                        printed = NativeMethods.PrintWindow(hWnd, hdc, PW_RENDERFULLCONTENT);
                    }
                    finally
                    {
                        graphics.ReleaseHdc(hdc);
                    }

                    // Windows that do not answer PrintWindow are copied from the screen instead.
                    if (printed == false)
                    {
                        graphics.CopyFromScreen(rect.left, rect.top, 0, 0, new System.Drawing.Size(width, height));
                    }
                }
                return bitmap.GetHbitmap();
            }
        }

        private static bool IsCapturable(IntPtr hWnd, int currentProcessId)
        {
            if (NativeMethods.IsWindowVisible(hWnd) == false || IsIconic(hWnd))
            {
                return false;
            }
            if (NativeMethods.GetWindow(hWnd, NativeMethods.GW_OWNER) != IntPtr.Zero)
            {
                return false;
            }
            if ((NativeMethods.GetWindowLong(hWnd, NativeMethods.GWL_EXSTYLE) & WS_EX_TOOLWINDOW) != 0)
            {
                return false;
            }
            if (GetWindowTextLength(hWnd) == 0)
            {
                return false;
            }

            uint processId;
            GetWindowThreadProcessId(hWnd, out processId);
            return processId != (uint)currentProcessId;
        }

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        private static string GetTitle(IntPtr hWnd)
        {
            int length = GetWindowTextLength(hWnd);
            StringBuilder title = new StringBuilder(length + 1);
            GetWindowText(hWnd, title, title.Capacity);
            return title.ToString();
        }
    }
}
