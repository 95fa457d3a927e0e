/*
 * Mirrors the selected shadow preset onto five check widgets, IDC_Effect1 to IDC_Effect5, inside a
 * panel. Each update unchecks all five, then checks the one matching the item index when the group
 * is 0. The index pair comes from the text or shape shadow query, depending on isTextTab.
 */
using HclAppModule;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using System.Collections.Generic;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 그림자 Zone의 내부 컨트롤 업데이터
	/// </summary>
	class ShapeShadowZoneHeaderUpdater : HclUpdater
	{
		/// <summary>
		/// When true, the text shadow index is read instead of the shape shadow index.
		/// </summary>
		protected bool isTextTab = false;
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (!(widget is Panel))
				return;

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			int groupIndex;
			int itemIndex;
			// 그림/도형 TAB에서 선택된 그림자 인덱스 가지고 오기
			if (isTextTab)
			{
				KeyValuePair<int, int> indexInfo = uiHelper.GetTextShadowIndex();
				itemIndex = indexInfo.Key;
				groupIndex = indexInfo.Value;
			}
			else
			{
				KeyValuePair<int, int> indexInfo = uiHelper.GetShapeShadowIndex();
				itemIndex = indexInfo.Key;
				groupIndex = indexInfo.Value;
			}

			string[] shadowList = new string[] { "IDC_Effect1", "IDC_Effect2", "IDC_Effect3", "IDC_Effect4", "IDC_Effect5" };
			// Unchecking everything first leaves at most one check, and none when the selection is
			// outside group 0.
			foreach (string shadowItem in shadowList)
			{
				ITalretecCheckable findWidget = widget.Find(shadowItem, true) as ITalretecCheckable;
				findWidget.IsChecked = false;
			}

			if (groupIndex == 0)
			{
				int index = -1;
				// Items 0 to 4 pass through unchanged; any other item leaves index -1, so nothing
				// is checked.
				switch (itemIndex)
				{
					case 0:
						index = 0;
						break;
					case 1:
						index = 1;
						break;
					case 2:
						index = 2;
						break;
					case 3:
						index = 3;
						break;
					case 4:
						index = 4;
						break;
				}

				if (index >= 0 && index < shadowList.Length)
				{
					// For example, group 0 with item 2 checks IDC_Effect3.
					ITalretecCheckable findWidget = widget.Find(shadowList[index], true) as ITalretecCheckable;
					findWidget.IsChecked = true;
				}
			}
		}
	}
}
