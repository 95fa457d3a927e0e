namespace Talretec.Controls.Manager
{
    /// <summary>
    /// How EditExt prepares an edit context menu before it opens.
    /// </summary>
    public enum ContextMenuStyle
    {
        ShowMenu,
    }
}
