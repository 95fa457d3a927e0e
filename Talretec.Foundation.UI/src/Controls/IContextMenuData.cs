namespace Talretec.Controls
{
    /// <summary>
    /// Data a caller attaches to a context menu it opens (ContextMenu.Tag), read back by the
    /// actors of the menu's commands.
    /// </summary>
    public interface IContextMenuData
    {
    }
}
