namespace Talretec.Controls.Native
{
    /// <summary>
    /// 패널 안 항목들의 가로 정렬
    /// </summary>
    public enum ItemsAlignType
    {
        Left,
        Fill,
        Right
    }
}
