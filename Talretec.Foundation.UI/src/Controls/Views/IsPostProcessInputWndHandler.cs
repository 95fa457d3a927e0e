using System;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 창이 입력 후처리 대상인지 묻는 처리기
    /// </summary>
    public delegate bool IsPostProcessInputWndHandler(IntPtr hWnd);
}
