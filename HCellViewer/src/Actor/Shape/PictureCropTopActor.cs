/*
 * Builds the parameter set for a top crop typed into a number control, reading the picture's view
 * height and bottom crop from the UI helper's transformation set; it returns null when the frame,
 * helper or set is missing.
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
	class PictureCropTopActor : HclNumberEditableActor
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
			// A missing bottom crop counts as 0 in the check below.
			float fOffset = 0;
			if( set.ItemExist(PropertyID.TRANS_CONTENSELOWERHEIGHT) )
				fOffset = set.GetFloat(PropertyID.TRANS_CONTENSELOWERHEIGHT);
			set = null;
			float fValue = Convert.ToSingle(value);

			TalretecParameterSet execuet_set = new TalretecParameterSet(SetId);
			// Top and bottom together may not exceed the view height: with height 1000 and bottom
			// 300, a top of 700 passes and 800 returns null.
			if( fValue+fOffset>fViewHeight )
			    return null;
			execuet_set.SetFloat(PropertyID.TRANS_CONTENTSTOPHEIGHT, 10, fValue);
						
			return execuet_set;
		}
	}
}
