/*
 * Looks up the "IDC_ClipboardWorkspace" view in the current viewer frame's workspace manager,
 * treats it as a WorkspaceItem and sets its visibility status to Show, then returns true.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Actor
{
    class ShowClipBoardWSActor : HwpActionImplFrameActor
    {
        public override bool OnExecute(TalretecParameterSet set)
        {
            HwpViewerFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            View workspace = sFrame.FrameWindow.WorkspaceManager.Find("IDC_ClipboardWorkspace", false);
            (workspace as WorkspaceItem).VisibilityStatus = AttrType.Visibility.Show;
            return true;
        }
    }
}
