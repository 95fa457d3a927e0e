namespace Talretec.Controls.Views
{
    /// <summary>
    /// 웹 보기 대화상자가 받는 윈도우 메시지 번호
    /// </summary>
    public static class HMessage
    {
        public const int WM_KEYFIRST = 0x0100;
    }
}
