using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// ObjectTreeViewImpl의 AutomationPeer. 제목을 이름으로 내보낸다.
    /// </summary>
    public class ObjectTreeViewImplAutomationPeer : TreeViewAutomationPeer
    {
        public ObjectTreeViewImplAutomationPeer(ObjectTreeViewImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "ObjectTreeViewImpl";
        }

        protected override string GetNameCore()
        {
            // When the owner is not an ObjectTreeViewImpl or its Caption is null or empty, this
            // falls back to the base name, so a blank caption never hides the default name.
            ObjectTreeViewImpl treeViewImpl = this.Owner as ObjectTreeViewImpl;
            if (treeViewImpl == null || string.IsNullOrEmpty(treeViewImpl.Caption))
                return base.GetNameCore();
            return treeViewImpl.Caption;
        }
    }
}
