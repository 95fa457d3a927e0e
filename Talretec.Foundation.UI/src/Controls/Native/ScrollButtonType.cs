namespace Talretec.Controls.Native
{
    /// <summary>
    /// PanelScroll의 스크롤 단추
    /// </summary>
    public enum ScrollButtonType
    {
        Left,
        Right
    }
}
