using Talretec.Controls.Native;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A node of an ObjectTreeView, where several nodes can be selected.
    /// </summary>
    public class ObjectTreeViewItem : TreeViewItem
    {
        public ObjectTreeViewItem(Engine engine)
            : base(engine)
        {
        }

        protected override TreeViewItemImpl CreateImpl()
        {
            return new ObjectTreeViewItemImpl(this);
        }
    }
}
