/*
 * Applies the tile-style check box to a texture fill: the check state picks Clip or Tile, that
 * value is nested in a fill-method item set under TRANS_TILESTYLE, the brush type is set to
 * texture, and the action held in actionID runs on the current frame.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using HclAppModule;
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;
using BriraTor;

namespace Hcl.Actor.Shape
{
	/// <summary>
	/// 채우기-타일식채우기-타일식채우기 확인박스 설정
	/// </summary>
	class SetTileStyleActor : HclFrameActor
	{
		/// <summary>
		/// Action run instead of ActionId; the constructor sets SetTileStyle and
		/// SetTextTileStyleActor replaces it with TextSetTileStyle.
		/// </summary>
		protected int actionID = -1;
		public SetTileStyleActor()
		{
			actionID = (int)ActionID.SetTileStyle;
		}
		protected override bool OnRun(RunEventArgs args)
		{
			if( args==null )
				return false;

			// 현재 문서
			HclFrame frame = HclApp.Instance.Current;
			if( frame==null )
				return false;

			Check check = args.Sender as Check;
			if( check==null )
				return false;

			TalretecParameterSet set = new TalretecParameterSet(SetId);
			TalretecParameterSet item_set = new TalretecParameterSet((int)HccParameterSet.ID.TransBgFillMethod);

//체크해제됨->질감을 타일식으로
//체크됨->채우기
			item_set.SetUInt(PropertyID.TRANS_TILESTYLE, 6, check.IsChecked == true? (uint)FillMethod.Clip: (uint)FillMethod.Tile);

			set.SetItemSet(PropertyID.TRANS_TILESTYLE, item_set);
			set.SetUInt(PropertyID.TRANS_ARTTYPE, 6, (uint)BrushType.BRUSH_TYPE_TEXTURE );

			// Both sets are disposed only after the action has run, the inner one first.
			bool bResult = frame.ExecuteSetAction(actionID, set);

			item_set.Dispose();
			item_set = null;

			set.Dispose();
			set = null;

			return bResult;
	     }

	}
}
