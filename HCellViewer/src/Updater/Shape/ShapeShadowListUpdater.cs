/*
 * Drives the outer, inner and perspective shadow lists. Each update selects the item matching the
 * current shadow group and enables the list by its own action id. The index pair comes from the
 * text shadow query or the shape shadow query, depending on isTextTab.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;
using System.Collections.Generic;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 그림자 리스트 업데이터
	/// </summary>
	internal class ShapeShadowListUpdater : HclSelectEditableUpdater
	{
		/// <summary>
		/// When true, the selection reads GetTextShadowIndex instead of GetShapeShadowIndex.
		/// </summary>
		protected bool isTextTab = false;
		/// <summary>
		/// Replaces the base update. Non-selectable widgets and a missing frame leave the widget
		/// untouched.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (!(widget is ITalretecSelectEditable))
				return;

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			// 그림/도형/텍스트/도표/수식 인지 체크
			OnInit(widget);

			ITalretecSelectEditable list = widget as ITalretecSelectEditable;
			// The selection is set first, using the list's own id, and the enabled state
			// afterwards.
			list.SelectedIndex = OnGetSelectedIndex(list.Id);
			switch (widget.Id)
			{
				case "IDC_OuterShadow":
					widget.IsEnabled = frame.IsEnabledAction(45610);
					break;
				case "IDC_InnerShadow":
					widget.IsEnabled = frame.IsEnabledAction(45611);
					break;
				case "IDC_PerspectiveShadow":
					widget.IsEnabled = frame.IsEnabledAction(45612);
					break;
				default:
					// Any other id falls back to the general shadow action 45458.
					widget.IsEnabled = 	frame.IsEnabledAction(45458);
					break;
			}
		}

		protected override int OnGetSelectedIndex(string id)
		{
			if (id == null)
				return -1;

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return -1;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return -1;

			int groupIndex;
			int itemIndex;
			// 그림/도형 또는 도표, 수식인 경우
			if (isTextTab)
			{
				KeyValuePair<int, int> info = uiHelper.GetTextShadowIndex();
				// In these pairs Key is the item and Value the group, the reverse of the 3D list
				// queries.
				itemIndex = info.Key;
				groupIndex = info.Value;
			}
			else
			{
				KeyValuePair<int, int> info = uiHelper.GetShapeShadowIndex();
				itemIndex = info.Key;
				groupIndex = info.Value;
			}

			int index = -1;
			if (id.Equals("IDC_OuterShadow"))
			{
				index = 0;
			}
			else if (id.Equals("IDC_InnerShadow"))
			{
				index = 1;
			}
			else if (id.Equals("IDC_PerspectiveShadow"))
			{
				index = 2;
			}

			// For example, item 3 in group 1 shows 3 in IDC_InnerShadow and -1 in the other two
			// lists.
			if (groupIndex == index)
				return itemIndex;

			return -1;
		}
	}
}
