/*
 * Builds the parameter set for a bottom crop typed into a number control, reading the picture's
 * view height and top crop from the UI helper's transformation set; it returns null when the
 * frame, helper or set is missing.
 */
using System;
using HclAppModule;
using Hcl;
using BriraTor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 그림상하트릭일괄자르기
	/// </summary>
	class PictureCropBottomActor : HclNumberEditableActor
	{
		protected override TalretecParameterSet OnGetParameterSet(double value)
		{
			HclFrame frame = HclApp.Instance.Current;
			if( frame==null )
				return null;

			UIHelper helper = frame.GetUIHelper();
			if( helper==null )
				return null;

			TalretecParameterSet set = helper.GetTransformationSet();
			if( set==null )
				return null;

			// check exceed
			float fViewHeight = set.GetFloat(PropertyID.TRANS_CONTENTSEVIEWHEIGHT);
			// A missing top crop counts as 0 in the check below.
			float fTop = 0;
			if( set.ItemExist(PropertyID.TRANS_CONTENTSTOPHEIGHT) )
				fTop  = set.GetFloat(PropertyID.TRANS_CONTENTSTOPHEIGHT);
			set = null;
			TalretecParameterSet execuet_set = new TalretecParameterSet(SetId);
			
			float fValue = Convert.ToSingle(value);
			// Top and bottom together may not exceed the view height: with height 1000 and top
			// 300, a bottom of 700 passes and 800 returns null.
			if( fTop+fValue>fViewHeight )
				return null;
			execuet_set.SetFloat(PropertyID.TRANS_CONTENSELOWERHEIGHT, 10, fValue);
						
			return execuet_set;
		}
	}
}
