/*
 * Mirrors the current art-effect index onto four checkable toggles found inside a Panel widget, so
 * that at most one of them is checked.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Picture
{
    internal class PictureArtEffectZoneHeaderUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            // The update ends before any toggle changes if the widget is not a Panel, or if the
            // frame or the helper is missing.
            if (!(widget is Talretec.Controls.Panels.Panel)) return;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            int artEffectIndex = uiHelper.GetPictrueArtEffectIndex();

            string[] ids = {"IDC_Effect1", "IDC_Effect2", "IDC_Effect3",
        "IDC_Effect4"};

            // Every toggle is cleared before one is set, so at most one stays checked. Each id
            // must resolve to an ITalretecCheckable.
            foreach (string id in ids)
            {
                ITalretecCheckable checkableItem = widget.Find(id, true) as ITalretecCheckable;
                checkableItem.IsChecked = false;
            }

            // The switch passes 0 through 4 through unchanged and maps every other value to -1.
            // For example, index 2 checks IDC_Effect3.
            int checkIndex = -1;
            switch (artEffectIndex)
            {
                case 0:
                    checkIndex = 0;
                    break;
                case 1:
                    checkIndex = 1;
                    break;
                case 2:
                    checkIndex = 2;
                    break;
                case 3:
                    checkIndex = 3;
                    break;
                case 4:
                    checkIndex = 4;
                    break;
            }

            // Only 0 to 3 address an id, so index 4 or -1 leaves all four toggles cleared.
            if (checkIndex >= 0 && checkIndex < ids.Length)
            {
                ITalretecCheckable checkableItem2 = widget.Find(ids[checkIndex], true) as ITalretecCheckable;
                checkableItem2.IsChecked = true;
            }
        }
    }
}
