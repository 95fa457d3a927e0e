/*
 * Shows the current 3D lighting preset in whichever of the four lists (neutral, warm, cool,
 * special effect) matches the helper's group, and -1 in the others.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;
using System;
using System.Collections.Generic;
using Path = System.IO.Path;

namespace Hcl.Updater.Shape
{
	class ShapeEffect3DLightListUpdater : HclSelectEditableUpdater
    {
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

			// Here Key is the group and Value the item; for example (1, 4) puts item 4 in IDC_Warm
			// and -1 in the other three lists.
			KeyValuePair<int, int> result = uiHelper.GetShape3DLightIndex();
			int groupIndex = result.Key;
			int itemIndex = result.Value;

			int index = -1;
			// Maps each list id to its group position, 0 to 3.
			if (id.Equals("IDC_Neutral"))
				index = 0;
			else if (id.Equals("IDC_Warm"))
				index = 1;
			else if (id.Equals("IDC_Cool"))
				index = 2;
			else if (id.Equals("IDC_SpecialEffect"))
				index = 3;

			if (groupIndex == index)
				return itemIndex;

			return -1;
		}
    }
}
