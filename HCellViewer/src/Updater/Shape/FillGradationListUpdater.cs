/*
 * Feeds an owner-drawn gradient list split into a bright group and a dark group, each of 18 items
 * drawn as 42 by 42 images. The selected gradient comes from the UI helper and is shown only in
 * the list whose group matches it.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 그라디언트 리스트 업데이터
	/// </summary>
	class FillGradationListUpdater : HclListOwnerDrawUpdater
	{
		public FillGradationListUpdater()
		{
			ImageWidth = 42;
			ImageHeight = 42;
		}

		protected override void OnInitList(List list)
		{
			if (list == null)
				return;

			// Starts with nothing selected until an update supplies the helper's index.
			list.SelectedIndex = -1;
		}

		protected override int OnGetItemCount(string id)
		{
			return 18;
		}

		protected override int OnGetGroupIndex(string id)
		{
			if (id == null)
				return 0;

			if (id.Equals("IDC_Bright"))
				return 0;
			else if (id.Equals("IDC_Dark"))
				return 1;
			
			// Any other id falls into group 0, the same as IDC_Bright.
			return 0;
		}

		protected override int OnGetSelectedIndex(string id)
		{
			if (id == null)
				return -1;

			HclFrame frame =	HclApp.Instance.Current;
			if (frame == null)
				return -1;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return -1;

			KeyValuePair<int, bool> result = uiHelper.GetGradientBrushIndex(HclAppModule.ParameterType.Shape_Fill);
			// A true flag means group 0 and false means group 1. For example, Key 5 with false
			// selects item 5 in IDC_Dark and -1 in IDC_Bright.
			int group = result.Value ? 0 : 1;
			int itemIndex = result.Key;
			int groupIndex = OnGetGroupIndex(id);

			if (group == groupIndex)
				return itemIndex;

			return -1;
		}
	}
}
