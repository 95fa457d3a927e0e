using System;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 프레임 창의 수명 이벤트(Loaded, Activated, Closed...) 처리기. sender는 FrameWindow.
    /// </summary>
    public delegate void FrameEventHandler(object sender, EventArgs e);
}
