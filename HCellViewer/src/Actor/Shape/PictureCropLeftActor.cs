/*
 * Builds the parameter set for a left crop typed into a number control, reading the picture's
 * width and right crop from the UI helper's transformation set; it returns null when the frame,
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
	class PictureCropLeftActor : HclNumberEditableActor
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
			// A missing right crop counts as 0 in the check below.
			float fOffset = 0;
			if( set.ItemExist(PropertyID.TRANS_CONTENSRIGHTWIDTH) )
				fOffset = set.GetFloat(PropertyID.TRANS_CONTENSRIGHTWIDTH);
			set = null;
			float fValue = Convert.ToSingle(value);

			TalretecParameterSet execuet_set = new TalretecParameterSet(SetId);
			// Left and right together may not exceed the width: with width 1000 and right 300, a
			// left of 700 passes and 800 returns null.
			if( fOffset+fValue>fViewWidth )
			    return null;
			execuet_set.SetFloat(PropertyID.TRANS_CONTENTSLEFTWIDTH, 10, fValue);
						
			return execuet_set;
		}
	}
}
