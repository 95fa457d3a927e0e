/*
 * Enables the IDC_Derivative context menu item when the shared enable style has DIC_CONTENT_DERIV
 * set. It checks that item only when both the enable and check styles carry the flag.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Native;
using Talretec.Office.Controls.Widgets;

namespace Hcl.Updater.DicSearch
{
    class DerivativeUpdater : DicCtrlContextMenuUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            contextMenu.EnableMenuItem("IDC_Derivative", (enableStyle & DicCtrlViewStyle.DIC_CONTENT_DERIV) == 0 ? false : true);
            contextMenu.CheckMenuItem("IDC_Derivative", ((enableStyle & DicCtrlViewStyle.DIC_CONTENT_DERIV) == 0) || ((checkStyle & DicCtrlViewStyle.DIC_CONTENT_DERIV) == 0) ? false : true);
        }
    }
}
