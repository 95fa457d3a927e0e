/*
 * Always returns enabled; when either option is set it also calls the workspace manager's
 * IsDisableWorkspace for the translate workspace before returning.
 */
using Talretec.Controls;

namespace Hword.Updater.View
{
    class WorkspacesButtonUpdater : HwordUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (HwordApp.Framework.IsOption("DisableUsesPaidTrans") 
                || HwordApp.Framework.IsOption("DisableOnlineService"))
            {
                HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameWindow.WorkspaceManager.IsDisableWorkspace("IDC_WORKSPACE_Translate");
            }
            return true;
        }
    }
}
