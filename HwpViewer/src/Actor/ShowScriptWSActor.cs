/*
 * Toggles the script panel of the current viewer frame by reading its visibility and writing
 * Collapse when it was Show, and Show otherwise.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Actor
{
	/// <summary>
	/// Toggles the script workspace panel.
	/// </summary>
	class ShowScriptWSActor : HwpActionImplFrameActor
	{
		public override bool OnExecute(TalretecParameterSet set)
		{
			HwpViewerFrame sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
			View workspace = sFrame.FrameWindow.WorkspaceManager.Find("IDC_WS_Script", false);
			WorkspaceItem item = workspace as WorkspaceItem;
			// Any state other than Visible becomes Visible.
			if (item.VisibilityStatus == AttrType.Visibility.Show) item.VisibilityStatus = AttrType.Visibility.Collapse;
			else item.VisibilityStatus = AttrType.Visibility.Show;
			// Example: a panel at Collapse becomes Show on the first run and Collapse again on the
			// second, and both runs return true.
			return true;
		}
	}
}
