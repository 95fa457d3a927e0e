/*
 * Feeds an owner-drawn fill overlay list of 43 by 43 images in two groups, IDC_Sample as group 0
 * and IDC_User as group 1. Item counts per group come from the UI helper. The selection is taken
 * from the helper by ActionId, and each item's caption is a localized prefix followed by a 1-based
 * number.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.UI;
using HclAppModule;
using System.Collections.Generic;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 채우기 질감 리스트 업데이터
	/// </summary>
	internal class ShapeFillOverlayListUpdater : HclListOwnerDrawUpdater
    {
		public ShapeFillOverlayListUpdater()
		{
			ImageWidth = 43;
			ImageHeight = 43;
		}

		protected override void OnInitList(List list)
		{
			if (list == null)
				return;

			// Starts unselected until an update brings the helper's index.
			list.SelectedIndex = -1;
		}

		protected override int OnGetItemCount(string id)
        {
			HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return -1;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            if (id == null)
                return -1;

            // Group 0's count comes from GetFillOverlayCount(0) and group 1's from
            // GetFillOverlayCount(1); any other id gives -1.
            switch(id)
            {
                case "IDC_Sample":
                    return uiHelper.GetFillOverlayCount(0);
                case "IDC_User" :
                    return uiHelper.GetFillOverlayCount(1);
            }

            return -1;
        }

		protected override int OnGetGroupIndex(string id)
		{
            if (id == null)
                return -1;

            switch (id)
            {
                case "IDC_Sample":
                    return 0;
                case "IDC_User":
                    return 1;
            }

            // -1 marks an id that belongs to neither group.
            return -1;
		}

		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return -1;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return -1;

			// Both group lists receive the same index, because it is not filtered by group.
			return uiHelper.GetShapeEffectUIIndex(ActionId);
		}

        protected override string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            // For example, item 0 in group 0 gets the IDS_FillOverlaySample text followed by 1;
            // any group other than 0 uses the user prefix.
            if (groupIndex == 0)
                return string.Concat(HclApp.StringManager.GetString("IDS_FillOverlaySample", false), itemIndex + 1);
            else
                return string.Concat(HclApp.StringManager.GetString("IDS_FillOverlayUser", false), itemIndex + 1);
        }
	}
}
