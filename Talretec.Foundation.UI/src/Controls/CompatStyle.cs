namespace Talretec.Controls
{
    /// <summary>
    /// How a widget reports an option that the saved file format cannot keep.
    /// </summary>
    public enum CompatStyle
    {
        Disable,
        Unsupported,
        UnsupportedCheck,
        UnsupportedChild,
        SupportedCheck,
        SupportedChild,
        SupportedColor,
        SupportedRange,
        SupportedCharCount,
        MessageResult,
    }
}
