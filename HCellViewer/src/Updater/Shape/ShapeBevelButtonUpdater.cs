/*
 * Controls two effect buttons. Visibility requires that the 3D renderer has started and that the
 * UI helper allows Sp3D, while each class checks its own action id for enabling. The rotation
 * updater inherits the visibility rule and changes only the action id.
 */
using HclAppModule;
using BrineVo;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 입체 효과 리스트 업데이터
	/// </summary>
	class ShapeBevelButtonUpdater : HclUpdater
    {
		protected override void OnVisible(Widget widget)
		{
			if (widget == null)
				return;

			Button button = widget as Button;
			if (button == null)
				return;

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
                return;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
                return;

			// Both conditions must hold to show the button; either one failing hides it.
			if (!Render3DUtil.IsStarted() || !uiHelper.IsEnableSp3D())
				button.Visibility = AttrType.Visibility.Hide;
			else
				button.Visibility = AttrType.Visibility.Show;
        }

		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(45470);
		}
    }

	//입체 효과 리스트 업데이터
	class ShapeRotation3DButtonUpdater : ShapeBevelButtonUpdater
    {
		/// <summary>
		/// Same test as the base class, but with action 45469 in place of 45470.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(45469);
		}
    }
}
