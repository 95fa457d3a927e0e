/*
 * Looks up the "IDC_WORKSPACE_Dic" workspace in the current viewer frame's workspace manager, sets
 * its visibility status to Show and returns true.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Actor
{
	class ViewHwpDicWSActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpViewerFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			View workspace = sFrame.FrameWindow.WorkspaceManager.Find("IDC_WORKSPACE_Dic", false);
			(workspace as WorkspaceItem).VisibilityStatus = AttrType.Visibility.Show;
			return true;
		}
	}
}
