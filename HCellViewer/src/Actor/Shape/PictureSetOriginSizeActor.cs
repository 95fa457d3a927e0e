/*
 * On a button press, sets both the width and height ratio of the selection to 1 through the
 * actor's action and returns its result.
 */
using HclAppModule;
using Hcl;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.Shape
{
    /// <summary>
    /// 원래 크기로 설정
    /// </summary>
	class PictureSetOriginSizeActor : HclFrameActor
	{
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

			TalretecParameterSet param_set = new TalretecParameterSet(SetId);
			// A ratio of 1 matches 100 in the ratio spins, whose values ShapeWidthRatioActor and
			// ShapeHeightRatioActor divide by 100.
			param_set.SetFloat(PropertyID.TRANS_HEIGHTRATIO,10,1);
			param_set.SetFloat(PropertyID.TRANS_WIDTHRATIO,10,1);

			bool bResult = frame.ExecuteSetAction(ActionId, param_set);
		    param_set.Dispose();
            param_set = null;
			return bResult;
		}
	}
}
