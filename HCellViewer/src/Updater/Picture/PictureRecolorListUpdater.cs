/*
 * Maps two owner-drawn recolor lists onto a single image-effect pair from the UIHelper.
 * IDC_Default has 3 items in group 0, and IDC_Duotone has 14 items in group 1.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HclAppModule;
using System;
using System.Collections.Generic;

namespace Hcl.Updater.Picture
{

    internal class PictureRecolorListUpdater : HclListOwnerDrawUpdater
    {
        public PictureRecolorListUpdater()
        {
            ImageWidth = 45;
            ImageHeight = 45;
        }

        /// <summary>
        /// Each list starts with no selection. A null list is ignored.
        /// </summary>
        protected override void OnInitList(List list)
        {
            if (list == null) return;
            list.SelectedIndex = -1;
        }

        protected override int OnGetItemCount(string id)
        {
            // A null id gives -1 here and in OnGetGroupIndex, as does any id other than the two
            // known ones.
            if (id == null) return -1;

            switch (id)
            {
                case "IDC_Default":
                    return 3;
                case "IDC_Duotone":
                    return 14;
                default:
                    return -1;
            }
        }

        protected override int OnGetGroupIndex(string id)
        {
            if (id == null) return -1;

            switch (id)
            {
                case "IDC_Default":
                    return 0;
                case "IDC_Duotone":
                    return 1;
                default:
                    return -1;
            }
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return -1;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // Here Key is the group and Value is the item, the reverse of the brightness and
            // contrast lists. For Key 1 and Value 5, IDC_Duotone selects 5 and IDC_Default gets
            // -1.
            KeyValuePair<int, int> imageEffectIndex = uiHelper.GetImageEffectIndex();
            int currentIndex1 = imageEffectIndex.Key;
            int currentIndex2 = imageEffectIndex.Value;

            int index = -1;
            if (id.Equals("IDC_Default"))
                index = 0;
            else if (id.Equals("IDC_Duotone"))
                index = 1;

            if (currentIndex1 == index)
            {
                return currentIndex2;
            }
            else
            {
                return -1;
            }
        }

        protected override string OnGetDrawItemCaption(int groupIndex, int itemIndex)
        {
            // Group 0 maps items 0 to 2 to named captions and any other item to IDS_None. Group 1,
            // and every other group, builds the key from the one-based item number padded to two
            // digits. So item 0 reads IDS_Effect_Duotone01 and item 13 reads IDS_Effect_Duotone14.
            switch (groupIndex)
            {
                case 0:
                    if (itemIndex == 0) return HclApp.StringManager.GetString("IDS_PictureGrayscale", false);
                    else if (itemIndex == 1) return HclApp.StringManager.GetString("IDS_PictureBlackOrWhite", false);
                    else if (itemIndex == 2) return HclApp.StringManager.GetString("IDS_PictureSephia", false);
                    else return HclApp.StringManager.GetString("IDS_None", false);
                case 1:
                    return HclApp.StringManager.GetString("IDS_Effect_Duotone" + (itemIndex + 1).ToString("D2"), false);
                default:
                    return HclApp.StringManager.GetString("IDS_Effect_Duotone" + (itemIndex + 1).ToString("D2"), false);
            }
        }
    }
}
