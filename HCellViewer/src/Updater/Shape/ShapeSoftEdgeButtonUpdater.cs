/*
 * Enables the soft edge button only when a current frame exists and reports action 45463 as
 * enabled.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 부드러운 가장자리 리스트 업데이터
	/// </summary>
	class ShapeSoftEdgeButtonUpdater : HclUpdater
    {
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(45463);
		}
    }
}
