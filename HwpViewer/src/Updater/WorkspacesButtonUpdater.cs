/*
 * Disables the workspaces button in Full3DashView and Preview frame modes; each update also runs
 * the base update and then passes the update flag to the current frame's workspace manager.
 */
using static Hwp.Dlg.HwpDef;

namespace Hwp.Updater
{
    class WorkspacesButtonUpdater : HwpUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameMode == FrameModeFlag.Full3DashView
                || HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameMode == FrameModeFlag.Preview)
                return false;

            return true;
        }

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            base.OnUpdate(widget, flag);

            HwpApp.FrameManager.CurrentFrame.WorkspaceManager.EnabledWorkspaces(flag);
        }
    }
}
