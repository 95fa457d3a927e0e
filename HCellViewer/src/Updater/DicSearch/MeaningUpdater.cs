/*
 * Enables the IDC_Meaning context menu item when the shared enable style has DIC_CONTENT_MEAN set.
 * It checks that item only when both the enable and check styles carry the flag.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Native;
using Talretec.Office.Controls.Widgets;

namespace Hcl.Updater.DicSearch
{
    class MeaningUpdater : DicCtrlContextMenuUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            contextMenu.EnableMenuItem("IDC_Meaning", (enableStyle & DicCtrlViewStyle.DIC_CONTENT_MEAN) == 0 ? false : true);
            contextMenu.CheckMenuItem("IDC_Meaning", ((enableStyle & DicCtrlViewStyle.DIC_CONTENT_MEAN) == 0) || ((checkStyle & DicCtrlViewStyle.DIC_CONTENT_MEAN) == 0) ? false : true);
        }
    }
}
