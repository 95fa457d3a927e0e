namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The item size of a gallery or list.
    /// </summary>
    public enum ItemSizeStyle
    {
        Normal,
        Small,
        Middle,
        Large,
    }
}
