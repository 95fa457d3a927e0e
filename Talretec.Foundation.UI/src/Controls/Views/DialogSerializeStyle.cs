namespace Talretec.Controls.Views
{
    /// <summary>
    /// 대화상자의 위치/크기를 저장하는 방식
    /// </summary>
    public enum DialogSerializeStyle
    {
        None,
        Once,
        PositionAndSize,
        SizeOnly,
        PositionOnly,
        Dynamic
    }
}
