namespace Talretec.Controls.Native
{
    /// <summary>
    /// 팝업 테두리의 크기 조절 방식
    /// </summary>
    public enum ResizeType
    {
        None,
        Horizontal,
        HeightWithScroll,
        SubmenuNone,
        SubmenuScroll
    }
}
