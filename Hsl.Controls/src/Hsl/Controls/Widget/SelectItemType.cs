namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Kind of item a context menu is asked for.
    /// </summary>
    public enum SelectItemType
    {
        None,
        SlideThumbnail,
        Section,
        MasterThumbnail,
        LayoutThumbnail,
    }
}
