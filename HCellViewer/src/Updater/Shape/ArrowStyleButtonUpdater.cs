/*
 * Enables the arrow style button only when a current frame exists and that frame reports action
 * 45454 as enabled; with no frame it stays disabled.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 화살포 리스트 업데이터
	/// </summary>
	internal class ArrowStyleButtonUpdater : HclUpdater
	{
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(45454);
		}
	}
}
