using System.Runtime.InteropServices;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Win32 MONITORINFO. 클래스이므로 GetMonitorInfo에 참조로 전달된다.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MONITORINFO
    {
        public int cbSize = Marshal.SizeOf(typeof(MONITORINFO));
        public RECT rcMonitor = new RECT();
        public RECT rcWork = new RECT();
        public int dwFlags = 0;
    }
}
