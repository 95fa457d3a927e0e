/*
 * Supplies the arrow style list's selected item from the current frame's UI helper. It returns -1,
 * meaning no selection, when there is no frame or no helper.
 */
using System.Diagnostics.Contracts;
using System.IO;
using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 화살표 종류 리스트 업데이터
	/// </summary>
	class ArrowStyleListUpdater : HclSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return -1;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return -1;

			// The index comes straight from the helper; the list id passed in is not consulted.
			return uiHelper.GetArrowInfoIndex();
		}
	}
}
