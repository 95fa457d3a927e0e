namespace Talretec.Controls.Views
{
    /// <summary>
    /// 프레임 창의 윈도우 메시지 처리기. 처리기는 e.Handled와 e.Result로 결과를 돌려준다.
    /// </summary>
    public delegate void WindowMessageProcHandler(object sender, WindowMessageEventArgs e);
}
