using HclAppModule;
using Hcl.Workspace;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Widgets
{
    /// <summary>
    /// The field tree of the pivot workspace: one check box item for each field of the selected
    /// pivot table, checked while the field is placed in an area.
    /// </summary>
    internal class PivotTree : TreeView
    {
        public PivotTree(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// Fills the tree with the fields of the pivot table selected in the layout manager,
        /// through the workspace that holds the tree; with no pivot table selected the tree is
        /// emptied.
        /// </summary>
        public void InitPivotTree(CHclPivotLayoutMgrProxy layoutMgr)
        {
            PivotTableWS workspace = Talretec.Controls.Views.Util.FindAncestor<PivotTableWS>(this);
            if (layoutMgr == null || workspace == null || layoutMgr.GetSelectedPivotObj() == null || !workspace.UpdateFieldsList(this))
            {
                RemoveAllItem();
            }
        }
    }
}
