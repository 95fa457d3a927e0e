/*
 * Sets the line thickness list's selection to the UI helper's thickness index, or to -1 when there
 * is no current frame or helper; the list id is ignored.
 */
using System.Diagnostics.Contracts;
using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 굵기 리스트 업데이터
	/// </summary>
	class PenWidthStyleListUpdater : HclSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return -1;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return -1;

			return uiHelper.GetThicknessIndex();
		}
	}
}
