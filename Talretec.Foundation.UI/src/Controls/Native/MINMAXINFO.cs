using System.Runtime.InteropServices;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// WM_GETMINMAXINFO의 lParam이 가리키는 구조체
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MINMAXINFO
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    }
}
