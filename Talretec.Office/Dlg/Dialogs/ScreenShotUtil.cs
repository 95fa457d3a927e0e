using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Pictures of the windows on the desktop, for inserting a screenshot.
    /// </summary>
    public static class ScreenShotUtil
    {
        private const int GWL_EXSTYLE = -20;
        private const uint GW_OWNER = 4;
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const uint PW_RENDERFULLCONTENT = 0x00000002;

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        private static extern bool EnumTopLevelWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        private static extern bool PrintWindow(IntPtr hwnd, IntPtr hdcBlt, uint nFlags);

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

            EnumTopLevelWindows(delegate (IntPtr hWnd, IntPtr lParam)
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
            if (hWnd == IntPtr.Zero || IsWindow(hWnd) == false)
            {
                return IntPtr.Zero;
            }

            RECT rect;
            if (GetWindowRect(hWnd, out rect) == false)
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
                        printed = PrintWindow(hWnd, hdc, PW_RENDERFULLCONTENT);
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
            if (IsWindowVisible(hWnd) == false || IsIconic(hWnd))
            {
                return false;
            }
            if (GetWindow(hWnd, GW_OWNER) != IntPtr.Zero)
            {
                return false;
            }
            if ((GetWindowLong(hWnd, GWL_EXSTYLE) & WS_EX_TOOLWINDOW) != 0)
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
