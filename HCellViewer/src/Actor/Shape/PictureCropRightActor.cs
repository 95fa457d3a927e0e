/*
 * Builds the parameter set for a right crop typed into a number control, reading the picture's
 * width and left crop from the UI helper's transformation set; it returns null when the frame,
 * helper or set is missing.
 */
using System;
using HclAppModule;
using Hcl;
using BriraTor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 그림좌우트릭일괄자르기
	/// </summary>
	class PictureCropRightActor : HclNumberEditableActor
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
			float fViewWidth = set.GetFloat(PropertyID.TRANS_CONTENTSEWIDTH);
			// A missing left crop counts as 0 in the check below.
			float fLeft = 0;
			if( set.ItemExist(PropertyID.TRANS_CONTENTSLEFTWIDTH) )
				fLeft = set.GetFloat(PropertyID.TRANS_CONTENTSLEFTWIDTH);
			set = null;
			float fValue = Convert.ToSingle(value);

			TalretecParameterSet execuet_set = new TalretecParameterSet(SetId);
			// Right and left together may not exceed the width: with width 1000 and left 300, a
			// right of 700 passes and 800 returns null.
			if( fValue+fLeft>fViewWidth )
			    return null;
			execuet_set.SetFloat(PropertyID.TRANS_CONTENSRIGHTWIDTH, 10, fValue);
						
			return execuet_set;
		}
	}
}
