namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The length of a Separator line.
    /// </summary>
    public enum SeparatorSizeStyle
    {
        Large,
        Small,
        Indent,
    }
}
