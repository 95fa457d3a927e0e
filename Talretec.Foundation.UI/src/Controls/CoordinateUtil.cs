/*
 * Converts between device pixels and DIP using the system DPI, which is read from the screen
 * device context on first use and then cached, and places WPF windows on monitors through the
 * Win32 monitor functions. Public methods take and return DIP: each Win32 call gets its rectangle
 * or point converted to pixels first, and its result converted back. Placement builds on
 * GetWorkingRect, which finds the monitor nearest a rectangle and falls back to the system work
 * area. It also uses a private centring helper that takes a window's rendered size when it has
 * one.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Talretec.Controls
{
    /// <summary>
    /// Converts between device pixels and WPF device-independent units (DIP) at the system DPI,
    /// and places windows on the monitors. Screen positions and rectangles it returns are in DIP.
    /// </summary>
    public static class CoordinateUtil
    {
        /// <summary>
        /// Indices for GetDeviceCaps that return the horizontal and vertical DPI of a device
        /// context.
        /// </summary>
        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;
        /// <summary>
        /// Monitor lookup flags: DEFAULTTONULL yields a zero handle when nothing matches, and
        /// DEFAULTTONEAREST yields the closest monitor instead.
        /// </summary>
        private const uint MONITOR_DEFAULTTONULL = 0;
        private const uint MONITOR_DEFAULTTONEAREST = 2;

        /// <summary>
        /// Mirrors the Win32 RECT layout field by field so it can be passed by reference to the
        /// monitor functions; Right and Bottom are edges, not sizes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        /// <summary>
        /// Mirrors the Win32 MONITORINFO: rcMonitor is the whole monitor, and rcWork is the part
        /// that the taskbar and docked bars leave free.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MONITORINFO
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public uint dwFlags;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromRect(ref RECT lprc, uint dwFlags);

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromPoint(POINT pt, uint dwFlags);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

        /// <summary>
        /// Null until first read; after that, the DPI in force at that moment is kept for the life
        /// of the process.
        /// </summary>
        private static double? pixelsPerInchX;
        private static double? pixelsPerInchY;

        public static double PixelsPerInchX
        {
            get
            {
                if (pixelsPerInchX == null)
                    pixelsPerInchX = GetSystemDpi(LOGPIXELSX);
                return pixelsPerInchX.Value;
            }
        }

        public static double PixelsPerInchY
        {
            get
            {
                if (pixelsPerInchY == null)
                    pixelsPerInchY = GetSystemDpi(LOGPIXELSY);
                return pixelsPerInchY.Value;
            }
        }

        /// <summary>
        /// Device pixels per DIP (1.0 at 96 DPI, 1.5 at 144 DPI).
        /// </summary>
        public static double PixelsPerDip
        {
            // Takes only the horizontal DPI, so a system with different DPI on the two axes gets
            // the X value here.
            get { return PixelsPerInchX / 96.0; }
        }

        public static double DipToPixel(double dip, bool isHorizontal = true)
        {
            // For example, 10 DIP at 144 DPI gives 10 * 144 / 96 = 15 pixels, and PixelToDip turns
            // 15 back into 10.
            return dip * (isHorizontal ? PixelsPerInchX : PixelsPerInchY) / 96.0;
        }

        public static double PixelToDip(double pixel, bool isHorizontal = true)
        {
            return pixel * 96.0 / (isHorizontal ? PixelsPerInchX : PixelsPerInchY);
        }

        public static Point DipPointToPixelPoint(Point dip)
        {
            return new Point(DipToPixel(dip.X, true), DipToPixel(dip.Y, false));
        }

        public static Point PixelPointToDipPoint(Point pixel)
        {
            return new Point(PixelToDip(pixel.X, true), PixelToDip(pixel.Y, false));
        }

        public static Rect DipRectToPixelRect(Rect dip)
        {
            // Converts the two corners rather than the size, so each axis uses its own DPI.
            return new Rect(DipPointToPixelPoint(dip.TopLeft), DipPointToPixelPoint(dip.BottomRight));
        }

        public static Rect PixelRectToDipRect(Rect pixel)
        {
            return new Rect(PixelPointToDipPoint(pixel.TopLeft), PixelPointToDipPoint(pixel.BottomRight));
        }

        /// <summary>
        /// The screen position of a point of the visual (its top-left by default).
        /// </summary>
        public static Point GetScreenPoint(Visual visual, Point point = default(Point))
        {
            // PointToScreen answers in device pixels, hence the conversion back to DIP.
            return PixelPointToDipPoint(visual.PointToScreen(point));
        }

        public static Rect GetScreenRect(FrameworkElement element)
        {
            Point topLeft = GetScreenPoint(element);
            // ActualWidth and ActualHeight are already in DIP, so only the corner needs
            // converting.
            return new Rect(topLeft, new Size(element.ActualWidth, element.ActualHeight));
        }

        public static Rect GetWindowRect(IntPtr hwnd)
        {
            RECT rect;
            // A failed call, such as for a closed handle, gives Rect.Empty, which callers test
            // with IsEmpty.
            if (!GetWindowRect(hwnd, out rect))
                return Rect.Empty;
            return PixelRectToDipRect(ToRect(rect));
        }

        public static Rect GetWindowRect(Window window)
        {
            return GetWindowRect(new WindowInteropHelper(window).Handle);
        }

        /// <summary>
        /// The work area (without the taskbar) of the monitor that holds most of the rectangle.
        /// </summary>
        public static Rect GetWorkingRect(Rect dipRect)
        {
            MONITORINFO info;
            // If no monitor or no monitor info is found, the primary work area from
            // SystemParameters is used.
            if (!GetMonitor(dipRect, MONITOR_DEFAULTTONEAREST, out info))
                return SystemParameters.WorkArea;
            return PixelRectToDipRect(ToRect(info.rcWork));
        }

        public static Rect GetWorkingRect(Window window)
        {
            return GetWorkingRect(GetWindowRect(window));
        }

        public static bool IsPointOnMonitors(Point dipPoint)
        {
            Point pixel = DipPointToPixelPoint(dipPoint);
            // Pixel coordinates are truncated toward zero to the whole pixels that the Win32 call
            // expects.
            POINT pt = new POINT { X = (int)pixel.X, Y = (int)pixel.Y };
            // With DEFAULTTONULL, a point outside every monitor yields a zero handle, so the
            // result is false.
            return MonitorFromPoint(pt, MONITOR_DEFAULTTONULL) != IntPtr.Zero;
        }

        /// <summary>
        /// Moves the rectangle into the work area of its nearest monitor, keeping its size where
        /// it fits (a placement saved on a monitor no longer attached comes back into view).
        /// </summary>
        public static Rect AdjustMonitorsRect(Rect dipRect)
        {
            Rect work = GetWorkingRect(dipRect);
            // Sizes larger than the work area are shrunk to it, then each edge is clamped into it.
            // Example: work 0..1920 wide and a rect at left 1800 with width 400 give left = max(0,
            // min(1800, 1520)) = 1520.
            double width = Math.Min(dipRect.Width, work.Width);
            double height = Math.Min(dipRect.Height, work.Height);
            double left = Math.Max(work.Left, Math.Min(dipRect.Left, work.Right - width));
            double top = Math.Max(work.Top, Math.Min(dipRect.Top, work.Bottom - height));
            return new Rect(left, top, width, height);
        }

        /// <summary>
        /// Like AdjustMonitorsRect, but a rectangle that is not wholly inside a work area is put
        /// back in the centre of its nearest monitor.
        /// </summary>
        public static Rect AdjustMonitorsReset(Rect dipRect)
        {
            Rect work = GetWorkingRect(dipRect);
            // A rectangle already wholly inside the work area is returned unchanged.
            if (work.Contains(dipRect))
                return dipRect;

            double width = Math.Min(dipRect.Width, work.Width);
            double height = Math.Min(dipRect.Height, work.Height);
            // Example: a work area at 0,0 of 1920x1040 and an 800x600 rectangle give the top-left
            // (560, 220).
            return new Rect(work.Left + (work.Width - width) / 2, work.Top + (work.Height - height) / 2, width, height);
        }

        /// <summary>
        /// The top-left that centres the window over the owner window.
        /// </summary>
        public static Point CalcToCenter(Window window, IntPtr owner)
        {
            Rect ownerRect = GetWindowRect(owner);
            // An owner whose rectangle cannot be read is replaced by the primary work area.
            if (ownerRect.IsEmpty)
                ownerRect = SystemParameters.WorkArea;
            return CenterIn(window, ownerRect);
        }

        /// <summary>
        /// Centres the window over its owner, or over its monitor when it has none.
        /// </summary>
        public static void MoveToCenter(Window window)
        {
            if (window.Owner == null)
            {
                MoveToMonitorCenter(window);
                return;
            }

            Point topLeft = CenterIn(window, GetWindowRect(window.Owner));
            // Centring over an owner near a screen edge can push the window off its monitor, so
            // the result is pulled back into the work area.
            Rect adjusted = AdjustMonitorsRect(new Rect(topLeft, new Size(window.ActualWidth, window.ActualHeight)));
            window.Left = adjusted.Left;
            window.Top = adjusted.Top;
        }

        public static void MoveToMonitorCenter(Window window)
        {
            Rect windowRect = new Rect(window.Left, window.Top, window.ActualWidth, window.ActualHeight);
            // Left and Top are NaN while the window has no position yet; a rectangle at the origin
            // then picks the monitor nearest to it.
            if (double.IsNaN(windowRect.Left) || double.IsNaN(windowRect.Top))
                windowRect = new Rect(0, 0, window.ActualWidth, window.ActualHeight);

            // Unlike MoveToCenter, the result is not clamped, so a window larger than the work
            // area starts above or left of it.
            Point topLeft = CenterIn(window, GetWorkingRect(windowRect));
            window.Left = topLeft.X;
            window.Top = topLeft.Y;
        }

        private static Point CenterIn(Window window, Rect area)
        {
            // Before the first layout ActualWidth and ActualHeight are zero, so the requested
            // Width and Height are used instead.
            double width = window.ActualWidth > 0 ? window.ActualWidth : window.Width;
            double height = window.ActualHeight > 0 ? window.ActualHeight : window.Height;
            return new Point(area.Left + (area.Width - width) / 2, area.Top + (area.Height - height) / 2);
        }

        private static bool GetMonitor(Rect dipRect, uint flags, out MONITORINFO info)
        {
            info = new MONITORINFO();
            // GetMonitorInfo reads cbSize to know which structure it fills, so it must be set
            // before the call.
            info.cbSize = Marshal.SizeOf(typeof(MONITORINFO));

            Rect pixel = DipRectToPixelRect(dipRect);
            RECT rect = new RECT { Left = (int)pixel.Left, Top = (int)pixel.Top, Right = (int)pixel.Right, Bottom = (int)pixel.Bottom };
            IntPtr monitor = MonitorFromRect(ref rect, flags);
            // Through short-circuiting, GetMonitorInfo is only called for a monitor that was
            // found.
            return monitor != IntPtr.Zero && GetMonitorInfo(monitor, ref info);
        }

        private static Rect ToRect(RECT rect)
        {
            // RECT holds edges while Rect holds an origin and a size, hence the subtractions.
            return new Rect(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
        }

        private static double GetSystemDpi(int index)
        {
            // A null window handle asks for the device context of the whole screen.
            IntPtr hdc = GetDC(IntPtr.Zero);
            try
            {
                int dpi = GetDeviceCaps(hdc, index);
                // A zero or negative answer falls back to 96, the DPI at which one DIP equals one
                // pixel.
                return dpi > 0 ? dpi : 96.0;
            }
            finally
            {
                // Releasing in finally returns the screen context even if the query throws.
                ReleaseDC(IntPtr.Zero, hdc);
            }
        }
    }
}
