/*
 * Opens the adjustment workspace. It first settles any pending image reset, then shows this
 * workspace while hiding the others. Finally it initialises a fresh HanPhotoSimpleAdjust and sets
 * its load signal.
 */
using Talretec.Controls;
using Talretec.Controls.Views;

namespace HanPhoto.Actor
{
    class ShowAdjustmentWorkspaceActor : ShowWorkspaceActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool result = false;

            ResetImage(WorkspaceType.IDC_AdjustmentWorkspace);
            result = ShowWorkspace(WorkspaceType.IDC_AdjustmentWorkspace);

            HanPhotoSimpleAdjust hanPhotoSimpleAdjust = new HanPhotoSimpleAdjust();

            hanPhotoSimpleAdjust.Init();

            hanPhotoSimpleAdjust.SetfnLoadSignal(true);
            // ShowWorkspace returns true, so the base Run goes on to refresh the frame.
            return result;
        }
    }
}
