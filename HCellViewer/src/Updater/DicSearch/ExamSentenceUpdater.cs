/*
 * Enables the IDC_ExamSentence context menu item when the shared enable style has
 * DIC_CONTENT_EXAMPLE set. It checks that item only when both the enable and check styles carry
 * the flag.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Native;
using Talretec.Office.Controls.Widgets;

namespace Hcl.Updater.DicSearch
{
    class ExamSentenceUpdater : DicCtrlContextMenuUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            contextMenu.EnableMenuItem("IDC_ExamSentence", (enableStyle & DicCtrlViewStyle.DIC_CONTENT_EXAMPLE) == 0 ? false : true);
            contextMenu.CheckMenuItem("IDC_ExamSentence", ((enableStyle & DicCtrlViewStyle.DIC_CONTENT_EXAMPLE) == 0) || ((checkStyle & DicCtrlViewStyle.DIC_CONTENT_EXAMPLE) == 0) ? false : true);
        }
    }
}
