/*
 * Shows the workspace panel registered as "IDC_WS_Auto" in the current viewer frame. It does so
 * only when the panel is a WorkspaceItem and OnBeforeShowVisibilityStatus agrees; the method
 * returns true either way.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Actor
{
	class AutoCommandWSActor : HwpFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HwpFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			View workspace = sFrame.FrameWindow.WorkspaceManager.Find("IDC_WS_Auto", false);
			WorkspaceItem item = workspace as WorkspaceItem;
			if (null != item && item.OnBeforeShowVisibilityStatus())
			{		
				item.VisibilityStatus = AttrType.Visibility.Show;
			}

			return true;
		}
	}
}
