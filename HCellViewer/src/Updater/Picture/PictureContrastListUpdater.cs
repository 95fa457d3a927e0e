/*
 * Drives the IDC_High and IDC_Low lists from one helper value, so at most one of the two lists
 * shows a selection.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;
using System;
using System.Collections.Generic;

namespace Hcl.Updater.Picture
{
    internal class PictureContrastListUpdater : HclSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return -1;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // Value names the group (0 for IDC_High, 1 for IDC_Low) and Key names the item. For
            // Key 2 and Value 0, IDC_High selects 2 and IDC_Low gets -1.
            KeyValuePair<int, int> contrastIndex = uiHelper.GetPictrueContrastIndex();
            int currentIndex1 = contrastIndex.Value;
            int currentIndex2 = contrastIndex.Key;

            int index = -1;
            if (id.Equals("IDC_High"))
                index = 0;
            else if (id.Equals("IDC_Low"))
                index = 1;

            // Any other id keeps index -1 and matches only if the helper reports group -1.
            if (currentIndex1 == index)
            {
                return currentIndex2;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// The list is enabled only when a current frame exists and enables action 45640.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;
            return frame.IsEnabledAction(45640);
        }
    }
}
