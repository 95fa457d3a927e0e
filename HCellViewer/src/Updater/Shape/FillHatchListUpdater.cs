/*
 * Feeds a single-group owner-drawn hatch pattern list of 48 items drawn at 42 by 42. It starts
 * with no selection, then takes the selected index from the UI helper.
 */
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;

namespace Hcl.Updater.Shape
{
    /// <summary>
    /// 무늬 리스트 업데이터
    /// </summary>
    class FillHatchListUpdater : HclListOwnerDrawUpdater
    {
        public FillHatchListUpdater()
        {
            ImageWidth = 42;
            ImageHeight = 42;
        }

        protected override void OnInitList(List list)
        {
            if (list == null)
                return;

            list.SelectedIndex = -1;
        }

        protected override int OnGetItemCount(string id)
        {
            return 48;
        }

        protected override int OnGetGroupIndex(string id)
        {
            // Every id maps to group 0, so this one group holds all 48 items.
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return -1;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return -1;

			// Returns the helper's hatch index unchanged; a missing frame or helper gives -1.
			return uiHelper.GetHatchBrushIndex ();
        }
    }

    /// <summary>
    /// Declares no overrides, so it behaves exactly as HclUpdater.
    /// </summary>
    class FillHatchOptionDlgUpdater : HclUpdater
    {
    }
}
