/*
 * Shows the chatbot workspace, ignoring a null item. The item becomes visible only when its
 * OnBeforeShowVisibilityStatus check returns true.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.UI;
using HclAppModule;

namespace Hcl.Actor.Tool
{
    class OfficeTalkWorkspaceActor : HclWorkspaceViewActor
    {
        public OfficeTalkWorkspaceActor()
        {
            this.WorkspaceId = "IDC_ChatBot";
        }
        
        protected override void OnVisibleWorkSpaceItem(WorkspaceItem workspaceitem)
        {
            if (null == workspaceitem)
                return;
            if (workspaceitem.OnBeforeShowVisibilityStatus())
                workspaceitem.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Show;
        }
    }
}
