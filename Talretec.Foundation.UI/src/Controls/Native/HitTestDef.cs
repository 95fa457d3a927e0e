using System;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 마우스 위치 판정(WM_NCHITTEST/WM_SETCURSOR) 값 도우미
    /// </summary>
    public static class HitTestDef
    {
        /// <summary>
        /// WM_SETCURSOR의 lParam 아래 워드에 든 위치 판정 값 (HTLEFT 등)
        /// </summary>
        public static int GetHitTest(IntPtr lParam)
        {
            return (short)(lParam.ToInt64() & 0xFFFF);
        }
    }
}
