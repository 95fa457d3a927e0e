/*
 * Opens the transparency workspace: it settles any pending image reset, then shows this workspace
 * and hides the other three.
 */
using Talretec.Controls;
using Talretec.Controls.Views;

namespace HanPhoto.Actor
{
    class ShowTransparentWorkspaceActor : ShowWorkspaceActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = false;
            ResetImage(WorkspaceType.IDC_TransparencyWorkspace);
            result = ShowWorkspace(WorkspaceType.IDC_TransparencyWorkspace);
            return result;
        }
    }
}
