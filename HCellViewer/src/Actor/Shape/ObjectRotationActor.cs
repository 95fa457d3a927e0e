/*
 * Converts the rotation typed into a number control into a parameter set for the actor's set id,
 * and while a macro is being recorded also notes the value in the workspace's modified-control
 * table.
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
	/// 도형회전
	/// </summary>
	class ObjectRotationActor : HclNumberEditableActor
	{
		protected override TalretecParameterSet OnGetParameterSet(double value)
		{
			FrameWindow frameWindow = HclDlgApp.FrameManager.CurrentFrame;
			if( frameWindow!=null && HclApp.Instance.Current.DocProxy.IsMacroRecord() )
			{
				double oldValue = 0;
				// Any earlier rotation entry is removed before Add, so the table keeps only the
				// latest value, e.g. 30 replaced by 45.
				if( frameWindow.WorkspaceManager.ModifiedControlDic.TryGetValue(WorkspaceManager.ModifiedControl.ObjectRotation, out oldValue) )
					frameWindow.WorkspaceManager.ModifiedControlDic.Remove(WorkspaceManager.ModifiedControl.ObjectRotation);
				frameWindow.WorkspaceManager.ModifiedControlDic.Add(WorkspaceManager.ModifiedControl.ObjectRotation, value);
			}

			//param setting
			TalretecParameterSet set = new TalretecParameterSet(SetId);
			set.SetFloat(PropertyID.TRANS_ROTATION,10,(float)value);


			return set;
		}
	}
}
