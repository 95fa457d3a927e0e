namespace Talretec.Controls.Views
{
    /// <summary>
    /// 대화상자의 종류 (일반, AI 팝업, 온보딩)
    /// </summary>
    public enum DialogStyleType
    {
        Normal,
        AIPopup,
        OnBoard
    }
}
