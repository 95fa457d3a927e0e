/*
 * Enables the IDC_DicCtrlCopy menu item only when the search result dictionary control has a
 * non-empty text selection. If that control is not found, the menu is left unchanged.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Widgets;
using System.Windows.Documents;

namespace Hcl.Updater.DicSearch
{
    class DicCtrlCopyUpdater : DicCtrlContextMenuUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            DicCtrl dic = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_DICCTRL_SearchResult", true) as DicCtrl;
            if (dic is null)
            {
                return;
            }

            TextSelection selection = dic.Selection;

            contextMenu.EnableMenuItem("IDC_DicCtrlCopy", selection.IsEmpty ? false : true);
        }
    }
}
