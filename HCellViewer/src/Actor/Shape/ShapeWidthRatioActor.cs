/*
 * Converts a width percentage from a number control into a ratio parameter set, e.g. 150 becomes
 * 1.5, and during macro recording stores the same ratio in the workspace's modified-control table.
 */
using HclAppModule;
using Hcl;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 도형비율-개체가로
	/// </summary>
	class ShapeWidthRatioActor : HclNumberEditableActor
	{
		protected override TalretecParameterSet OnGetParameterSet(double value)
		{
			FrameWindow frameWindow = HclDlgApp.FrameManager.CurrentFrame;
			if( frameWindow!=null && HclApp.Instance.Current.DocProxy.IsMacroRecord() )
			{
				double oldValue = 0;
				// The previous width entry is removed first, so Add always meets a free key and
				// the table keeps just the latest ratio.
				if( frameWindow.WorkspaceManager.ModifiedControlDic.TryGetValue(WorkspaceManager.ModifiedControl.ObjectWidthRatio, out oldValue) )
					frameWindow.WorkspaceManager.ModifiedControlDic.Remove(WorkspaceManager.ModifiedControl.ObjectWidthRatio);
				frameWindow.WorkspaceManager.ModifiedControlDic.Add(WorkspaceManager.ModifiedControl.ObjectWidthRatio, value/100.0);
			}

			//param setting
			TalretecParameterSet set = new TalretecParameterSet(SetId);
			set.SetFloat(PropertyID.TRANS_WIDTHRATIO,10,(float)(value/100.0));


			return set;
		}
	}
}
