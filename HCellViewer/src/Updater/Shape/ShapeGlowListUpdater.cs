/*
 * Feeds a single-group owner-drawn glow list of 18 items at 45 by 45. It starts unselected, then
 * shows the UI helper's effect index for this updater's ActionId, or -1 without a frame or helper.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.UI;
using HclAppModule;
using System.Collections.Generic;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 네온 리스트 업데이터
	/// </summary>
	internal class ShapeGlowListUpdater : HclListOwnerDrawUpdater
    {
		public ShapeGlowListUpdater()
		{
			ImageWidth = 45;
			ImageHeight = 45;
		}

		protected override void OnInitList(List list)
		{
			if (list == null)
				return;

			list.SelectedIndex = -1;
		}

		protected override int OnGetItemCount(string id)
		{
			return 18;
		}

		protected override int OnGetGroupIndex(string id)
		{
			return 0;
		}

		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return -1;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return -1;

			return uiHelper.GetShapeEffectUIIndex(ActionId);
		}
	}
}
