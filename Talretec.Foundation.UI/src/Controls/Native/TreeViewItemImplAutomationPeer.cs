/*
 * An automation peer for TreeViewItemImpl that reports the fixed class name "TreeViewItemImpl". It
 * uses the item's Caption as the accessible name and falls back to the base name when the caption
 * is null or empty.
 */
using System.Windows.Automation.Peers;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// TreeViewItemImpl의 AutomationPeer. 제목을 이름으로 내보낸다.
    /// </summary>
    public class TreeViewItemImplAutomationPeer : TreeViewItemAutomationPeer
    {
        public TreeViewItemImplAutomationPeer(TreeViewItemImpl owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "TreeViewItemImpl";
        }

        protected override string GetNameCore()
        {
            TreeViewItemImpl treeViewItemImpl = this.Owner as TreeViewItemImpl;
            if (treeViewItemImpl == null || string.IsNullOrEmpty(treeViewItemImpl.Caption))
                return base.GetNameCore();
            return treeViewItemImpl.Caption;
        }
    }
}
