/*
 * Sets the panel with ID IDC_WS_Distance in the current viewer frame to Show, whatever its earlier
 * state, and reports success.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Actor
{
	/// <summary>
	/// Shows the "IDC_WS_Distance" workspace panel. It never hides it.
	/// </summary>
	class ViewDistantWSActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			// Only the frame that the frame manager currently holds is affected.
			HwpViewerFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			View workspace = sFrame.FrameWindow.WorkspaceManager.Find("IDC_WS_Distance", false);
			(workspace as WorkspaceItem).VisibilityStatus = AttrType.Visibility.Show;
			return true;
		}
	}
}
