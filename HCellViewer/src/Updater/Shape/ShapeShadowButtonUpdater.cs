/*
 * Enables the shadow button only when a current frame exists and reports action 45458 as enabled.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 그림자 리스트 업데이터
	/// </summary>
	internal class ShapeShadowButtonUpdater : HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;
			// The two-step check gives the same result as returning IsEnabledAction directly.
			if (!frame.IsEnabledAction(45458))
				return false;

			return true;
		}
	}
}
