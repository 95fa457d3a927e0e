/*
 * Enables the reflection button only when a current frame exists and reports action 45613 as
 * enabled.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 반사 리스트 업데이터
	/// </summary>
	internal class ShapeReflectionButtonUpdater : HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(45613);
		}
	}
}
