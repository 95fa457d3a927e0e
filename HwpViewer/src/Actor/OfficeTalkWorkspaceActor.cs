/*
 * Shows the "IDC_AIAssistant" workspace of the current frame, but only when the control engine's
 * OfficeAIManager reports itself valid. Otherwise item stays null and nothing is shown.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Actor
{
	class OfficeTalkWorkspaceActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
        {
			HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			WorkspaceItem item = null;
            if (HwpApp.ControlEngine.OfficeAIManager.IsValid())
            {
				View sView = frame.FrameWindow.WorkspaceManager.Find("IDC_AIAssistant", false);
				item = (sView as WorkspaceItem);
			}
            // Showing the panel needs both a found WorkspaceItem and OnBeforeShowVisibilityStatus
            // returning true.
            if (null != item && item.OnBeforeShowVisibilityStatus())
            {
				item.VisibilityStatus = AttrType.Visibility.Show;
			}

			return true;
        }
    }
}
