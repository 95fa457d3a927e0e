/*
 * Mirrors the Win32 APPBARDATA fields in sequential order for SHAppBarMessage, which expects
 * cbSize to hold the struct's byte size.
 */
using System;
using System.Runtime.InteropServices;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// SHAppBarMessage가 쓰는 작업 표시줄 정보
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct APPBARDATA
    {
        public int cbSize;
        public IntPtr hWnd;
        public uint uCallbackMessage;
        public uint uEdge;
        public RECT rc;
        public int lParam;
    }
}
