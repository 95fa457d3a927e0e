namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Tag of a menu item copied from a native (system) menu: the item's command id, which the
    /// menu's handler sends back to the window.
    /// </summary>
    public sealed class ContextMenuSystemMenuItemInfo
    {
        public ContextMenuSystemMenuItemInfo(int id)
        {
            this.Id = id;
        }

        public int Id { get; private set; }
    }
}
