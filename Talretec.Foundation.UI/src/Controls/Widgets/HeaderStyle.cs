namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Where a Zone shows its header.
    /// </summary>
    public enum HeaderStyle
    {
        Bottom,
        Right,
    }
}
