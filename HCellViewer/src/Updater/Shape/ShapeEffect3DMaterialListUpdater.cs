using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;
using System;
using System.Collections.Generic;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// Shows the current 3D material preset in whichever of the three lists (standard, special
	/// effect, translucent) matches the helper's group, and -1 in the rest.
	/// </summary>
	class ShapeEffect3DMaterialListUpdater : HclSelectEditableUpdater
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

			// Key is the group and Value the item; for example (2, 0) selects the first item of
			// IDC_Translucent.
			KeyValuePair<int, int> result = uiHelper.GetShape3DMaterialIndex();
			int groupIndex = result.Key;
			int itemIndex = result.Value;

			int index = -1;
			if (id.Equals("IDC_Standard"))
				index = 0;
			else if (id.Equals("IDC_SpecialEffect"))
				index = 1;
			else if (id.Equals("IDC_Translucent"))
				index = 2;

			if (groupIndex == index)
				return itemIndex;

			return -1;
		}
    }
}
