using System;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 뷰의 이벤트에 등록되는 처리기 (FrameManager.RegisterEventHandler)
    /// </summary>
    public delegate void ViewEventHandler(object sender, EventArgs e);
}
