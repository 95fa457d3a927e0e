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

        public static new ObjectTreeViewItem Create(Engine engine)
        {
            ObjectTreeViewItem item = new ObjectTreeViewItem(engine);
            item.Init();
            return item;
        }

        protected override TreeViewItemImpl CreateImpl()
        {
            return new ObjectTreeViewItemImpl(this);
        }
    }
}
