/*
 * Drives the IDC_Light and IDC_Dark lists from one helper value, so at most one of the two lists
 * shows a selection.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;
using System;
using System.Collections.Generic;

namespace Hcl.Updater.Picture
{
    internal class PictureBrightnessListUpdater : HclSelectEditableUpdater
    {
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return -1;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // Value names the group (0 for IDC_Light, 1 for IDC_Dark) and Key names the item
            // within it. For Key 3 and Value 1, the IDC_Dark list selects 3 while IDC_Light gets
            // -1.
            KeyValuePair<int, int> brightnessIndex = uiHelper.GetPictrueBrightnessIndex();
            int currentIndex1 = brightnessIndex.Value;
            int currentIndex2 = brightnessIndex.Key;

            int index = -1;
            if (id.Equals("IDC_Light"))
                index = 0;
            else if (id.Equals("IDC_Dark"))
                index = 1;

            // Any other id keeps index -1, so it matches only when the helper itself reports group
            // -1.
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
