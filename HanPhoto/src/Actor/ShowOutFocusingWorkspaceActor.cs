/*
 * Opens the out-of-focus workspace. It settles any pending image reset, shows this workspace while
 * hiding the others, and then re-initialises the engine's out-of-focus state.
 */
using Talretec.Controls;
using Talretec.Controls.Views;

namespace HanPhoto.Actor
{
    class ShowOutFocusingWorkspaceActor : ShowWorkspaceActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = false;
            ResetImage(WorkspaceType.IDC_OutFocusingWorkspace);
            result = ShowWorkspace(WorkspaceType.IDC_OutFocusingWorkspace);

            // Called only after ShowWorkspace, so the engine is initialised while this workspace
            // is the one shown.
            HanPhotoApp.Instance.PhotoEngineSite.InitOutFocus();
            return result;
        }
    }
}
