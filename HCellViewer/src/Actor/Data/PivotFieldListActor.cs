/*
 * Toggles the pivot table workspace: the constructor binds this actor to the pivot workspace id,
 * and the visibility hook casts the found workspace item to a pivot table workspace and toggles it
 * there.
 */
using Hcl.Workspace;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace Hcl.Actor.Data
{
    internal class PivotFieldListActor : HclWorkspaceToggleActor
    {

        public PivotFieldListActor()
        {
            WorkspaceId = HclDefine.CtrlId.IDC_PIVOT_WORKSPACE;
        }

        protected override void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
        {
            // A null item leaves the workspace as it is.
            if (workspaceitem == null)
            {
                return;
            }

            ((workspaceitem as PivotTableWS)).SetVisibleToggleWorkspace();
        }
    }
}
