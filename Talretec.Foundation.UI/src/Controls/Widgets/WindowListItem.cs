namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// One document line of a WindowList: Id holds the document path, Caption its title.
    /// </summary>
    public class WindowListItem : MenuItemBase
    {
        public WindowListItem(Engine engine)
            : base(engine)
        {
        }
    }
}
