/*
 * Two updaters, one for the overlay button and one for its linear variant, share one rule: enabled
 * only when a current frame exists and reports action 45704 as enabled.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 채우기 질감 템플릿 업데이터
	/// </summary>
	class ShapeFillOverlayButtonUpdater : HclUpdater
    {
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(45704);
		}
    }

	/// <summary>
	/// 리니어 채우기 질감 템플릿 업데이터
	/// </summary>
    class ShapeFillOverlayLinearUpdater : HclUpdater
    {
        /// <summary>
        /// Same test as ShapeFillOverlayButtonUpdater, written separately, so changing one does not
        /// change the other.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(45704);
        }
    }
}
