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
	/// Shows the current 3D rotation preset in whichever of the three lists (parallel, perspective,
	/// oblique) matches the helper's group, and -1 in the others.
	/// </summary>
	class ShapeRotation3DListUpdater : HclSelectEditableUpdater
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

			// Key is the group and Value the item; for example (1, 2) selects item 2 in
			// IDC_Perspective.
			KeyValuePair<int, int> result = uiHelper.GetShape3DRoationIndex();
			int groupIndex = result.Key;
			int itemIndex = result.Value;

			int index = -1;
			if (id.Equals("IDC_Parallel"))
				index = 0;
			else if (id.Equals("IDC_Perspective"))
				index = 1;
			else if (id.Equals("IDC_Oblique"))
				index = 2;

			if (groupIndex == index)
				return itemIndex;

			return -1;
		}
    }
}
