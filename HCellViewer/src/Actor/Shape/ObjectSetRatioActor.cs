/*
 * Scales a selected object by a fixed factor when a button is pressed: the base class reads the
 * current width and height ratios from the UI helper, checks the scaled values against the width
 * and height spins of the object property workspace, and sends the new ratios through the actor's
 * action. The four subclasses only supply the factor: 0.5, 0.666, 1.5 and 2.
 */
using System.Collections.Generic;
using HclAppModule;
using Hcl;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Hcl.Actor;

namespace Hcl.Actor.Shape
{
	abstract class ObjectSetRatioActor : HclFrameActor
	{
		/// <summary>
		/// Factor applied to both current ratios; it is read several times per run, and each read
		/// must give the same value for the checks and the written ratios to agree.
		/// </summary>
		abstract protected float GetRatio();
		
		protected override bool OnRun(RunEventArgs args)
		{
			if( args==null )
				return false;
			
			Button button = args.Sender as Button;
			if( button==null )
				return false;

			HclFrame frame = HclApp.Instance.Current;

			if( frame==null )
				return false;

			UIHelper helper = frame.GetUIHelper();
			if( helper==null )
				return false;

			// 가로 세로 비율값.
			 KeyValuePair<bool, float> width_ratio = helper.GetValue(45535);
			 KeyValuePair<bool, float> height_ratio = helper.GetValue(45536);
			// A false Key on either pair stops the run before any parameter set is built.
			if( !width_ratio.Key || !height_ratio.Key )
				return false;

			FrameWindow workspace = HclDlgApp.FrameManager.CurrentFrame;
			if( workspace==null || workspace.WorkspaceManager==null )
				return false;

			WorkspaceItem item = workspace.WorkspaceManager.Find("IDC_ObjectProperty", false) as WorkspaceItem;
			if( item==null )
				return false;

			Spin widthspin = item.Find("IDC_ObjectWidthRatio", true) as Spin;
			if( widthspin==null )
				return false;

			Spin heightspin = item.Find("IDC_ObjectHeightRatio", true) as Spin;
			if( heightspin==null )
				return false;


			// Checked in the spins' own units before scaling to ratios, e.g. width 120 with factor
			// 2 gives 240, refused when the width spin's Max is 200.
			if( width_ratio.Value*GetRatio()>widthspin.Max || height_ratio.Value*GetRatio()>heightspin.Max )
				return false;

			// A side is written only when its current value is at least 1 or the factor is 1.5 or
			// more; e.g. width 80 with factor 0.5 writes 80/100*0.5 = 0.4, while width 0.5 with
			// factor 0.5 leaves width out of the set.
			TalretecParameterSet param_set = new TalretecParameterSet(SetId);
			// set
            if( (width_ratio.Value>=1 || GetRatio()>=1.5f) )
				param_set.SetFloat(PropertyID.TRANS_WIDTHRATIO, 10, width_ratio.Value/100.0f * GetRatio());

			// set

            if ((height_ratio.Value >= 1 || GetRatio() >= 1.5f))
				param_set.SetFloat(PropertyID.TRANS_HEIGHTRATIO, 10, height_ratio.Value / 100.0f * GetRatio());

			bool bResult = frame.ExecuteSetAction(ActionId, param_set);
		    param_set.Dispose();
            param_set = null;
			return bResult;
		}


	}
    /// <summary>
    /// 50%으로 설정
    /// </summary>
	class ObjectSetHalfSizeActor : ObjectSetRatioActor
	{
		protected override float GetRatio()
		{
			return 0.5f;
		}
	}
    /// <summary>
    /// 66.6%으로 설정
    /// </summary>
	class ObjectSetTwoThirdSizeActor : ObjectSetRatioActor
	{
		protected override float GetRatio()
		{
			return 0.666f;
		}
	}
    /// <summary>
    /// 150%으로 설정
    /// </summary>
	class ObjectSetOneHalfSizeActor : ObjectSetRatioActor
	{
		protected override float GetRatio()
		{
			return 1.5f;
		}
	}

    /// <summary>
    /// 200%으로 설정
    /// </summary>
	class ObjectSetDoubleSizeActor : ObjectSetRatioActor
	{
		protected override float GetRatio()
		{
			return 2f;
		}
	}
}
