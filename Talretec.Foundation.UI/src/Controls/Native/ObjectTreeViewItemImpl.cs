namespace Talretec.Controls.Native
{
    /// <summary>
    /// ObjectTreeViewImpl(여러 개 선택)의 항목 컨테이너
    /// </summary>
    public class ObjectTreeViewItemImpl : TreeViewItemImpl
    {
        public ObjectTreeViewItemImpl()
        {
        }

        public ObjectTreeViewItemImpl(Widgets.TreeViewItem owner)
            : base(owner)
        {
        }
    }
}
