/*
 * Looks up the "IDC_WS_Style" workspace in the current viewer frame's workspace manager, sets its
 * visibility status to Show and returns true.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Actor
{
	class OpenFormatStyleWSActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpViewerFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			View workspace = sFrame.FrameWindow.WorkspaceManager.Find("IDC_WS_Style", false);
			(workspace as WorkspaceItem).VisibilityStatus = AttrType.Visibility.Show;
			return true;
		}
	}
}
