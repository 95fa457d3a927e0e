/*
 * Selects the UI helper's effect index for this updater's ActionId, or -1 without a frame or
 * helper. The bevel top, bevel bottom and soft edge list updaters inherit this behaviour
 * unchanged.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 반사 리스트 업데이터
	/// </summary>
	internal class ShapeReflectionListUpdater : HclSelectEditableUpdater
    {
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
