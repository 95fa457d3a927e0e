using System;
using System.Runtime.InteropServices;

namespace HanPhoto.Win32Api
{
    /// <summary>
    /// GDI calls used to copy regions out of the engine's device contexts.
    /// </summary>
    static class Gdi32
    {
        /// <summary>
        /// Returns IntPtr.Zero on failure, and because of SetLastError the cause is available from
        /// Marshal.GetLastWin32Error. Release the DC with DeleteDC.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        /// <summary>
        /// Release the bitmap with DeleteObject once it is no longer selected into any DC.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        /// <summary>
        /// Returns the object that was selected before. Select it back before deleting the DC or
        /// the new object.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        /// <summary>
        /// Returns false on failure. dwRop is a raster-operation code passed straight through.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteDC(IntPtr hdc);
    }
}
