/*
 * Opens the straighten workspace. It settles any pending image reset, shows this workspace while
 * hiding the others, then resets the ruler control and the engine's straighten state.
 */
using Talretec.Controls;
using Talretec.Controls.Views;

namespace HanPhoto.Actor
{
    class ShowStraightenWorkspaceActor : ShowWorkspaceActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = false;
            ResetImage(WorkspaceType.IDC_StraightenWorkspace);
            result = ShowWorkspace(WorkspaceType.IDC_StraightenWorkspace);

            HanPhoto.Control.HanPhotoRuler hanPhotoRuler = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find("IDC_StraightenRuler", true) as HanPhoto.Control.HanPhotoRuler;

            // Relies on the ruler control existing. A null result from the as cast makes this call
            // throw.
            hanPhotoRuler.InitRuler();

            HanPhotoApp.Instance.PhotoEngineSite.InitStraighten();
            // View mode 2 is set last, after InitStraighten. SingleViewModeActor sets the same
            // value.
            HanPhotoApp.Instance.PhotoEngineSite.SetViewMode(2);

            return result;
        }
    }
}
