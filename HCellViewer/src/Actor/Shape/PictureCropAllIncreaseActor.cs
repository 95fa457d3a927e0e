/*
 * Grows every crop edge of the selected picture by one fixed step: it reads the current
 * transformation set from the frame's UI helper, adds the step to each crop edge that set
 * contains, and runs the actor's action with only those edges. Edges absent from the current set
 * are left out of the request.
 */
using HclAppModule;
using Hcl;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 그림증가트릭일괄자르기
	/// </summary>
	class PictureCropAllIncreaseActor : HclFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			Button button = args.Sender as Button;
			if( button==null )
				return false;

			HclFrame frame = HclApp.Instance.Current;
			if( frame==null )
				return false;

			HclAppModule.UIHelper helper = frame.GetUIHelper();
			if( helper==null )
				return false;

			TalretecParameterSet set = helper.GetTransformationSet();
			if( set==null )
				return false;

			float fViewHeight = set.GetFloat(PropertyID.TRANS_CONTENTSEVIEWHEIGHT);
			float fViewWidth = set.GetFloat(PropertyID.TRANS_CONTENTSEWIDTH);

			// The step for all four edges; the decrease actor uses the same magnitude with the
			// opposite sign.
			float fHeight = 36000, fWidth = 36000;

			TalretecParameterSet execuet_set = new TalretecParameterSet(SetId);

			//설정된 값에 의해 안 늘어나면 값을 설정하지않아 어차피 현재값을 유지

			if( set.ItemExist(PropertyID.TRANS_CONTENTSLEFTWIDTH) )
			{
				// Example: a left crop of 50000 is sent as 86000; the same addition follows for
				// the top, right and bottom edges.
				float fValue = set.GetFloat(PropertyID.TRANS_CONTENTSLEFTWIDTH);
				fValue += fWidth;
				execuet_set.SetFloat(PropertyID.TRANS_CONTENTSLEFTWIDTH, 10,fValue);
			}

			if( set.ItemExist(PropertyID.TRANS_CONTENTSTOPHEIGHT) )
			{
				float fValue = set.GetFloat(PropertyID.TRANS_CONTENTSTOPHEIGHT);
				fValue += fHeight;
				execuet_set.SetFloat(PropertyID.TRANS_CONTENTSTOPHEIGHT, 10,fValue);
			}

			if( set.ItemExist(PropertyID.TRANS_CONTENSRIGHTWIDTH) )
			{
				float fValue = set.GetFloat(PropertyID.TRANS_CONTENSRIGHTWIDTH);
				fValue += fWidth;
				execuet_set.SetFloat(PropertyID.TRANS_CONTENSRIGHTWIDTH, 10,fValue);
			}

			if( set.ItemExist(PropertyID.TRANS_CONTENSELOWERHEIGHT) )
			{
				float fValue = set.GetFloat(PropertyID.TRANS_CONTENSELOWERHEIGHT);
				fValue += fHeight;
				execuet_set.SetFloat(PropertyID.TRANS_CONTENSELOWERHEIGHT, 10,fValue);
			}
			
			// The request set is disposed once the action has returned its result.
			bool bResult = frame.ExecuteSetAction(ActionId, execuet_set);

			set = null;
			execuet_set.Dispose();
			execuet_set = null;
			return bResult;
		}
	}
}
