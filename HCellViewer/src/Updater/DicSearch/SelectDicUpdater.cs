/*
 * Fills an empty dictionary list combo from the search result DicCtrl and hooks that control's
 * ExecuteContextMenu event. When the event fires, the handler loads the IDC_DicCtrlMenu context
 * menu. It stores the menu, together with the control's enable and check states, in the static
 * fields shared with the menu item updaters, then opens the menu on the control.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Native;
using Talretec.Office.Controls.Widgets;
using System;

namespace Hcl.Updater.DicSearch
{
    class SelectDicUpdater : DicCtrlContextMenuUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Combo))
            {
                return;
            }

            Combo combo = widget as Combo;
            if (combo is null)
            {
                return;
            }

            // The combo's item count gates both the fill and the event subscription.
            if (combo.Count == 0)
            {
                DicCtrl dic = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_DICCTRL_SearchResult", true) as DicCtrl;
                if (dic is null)
                {
                    return;
                }
                dic.InitDicListCombo(combo);

                dic.ExecuteContextMenu += dicCtrl_ExecuteContextMenu;
            }
        }

        private void dicCtrl_ExecuteContextMenu(Object sender, EventArgs e)
        {
            DicCtrl dic = sender as DicCtrl;
            if (dic is null)
            {
                return;
            }

            Widget widget = sender as Widget;
            if (widget is null)
            {
                return;
            }

            contextMenu = HclApp.ContextMenuManager.Load("IDC_DicCtrlMenu", false);
            if (contextMenu is null)
            {
                return;
            }
            // If the menu fails to load, the handler returns above, and both styles keep their
            // previous values.
            enableStyle = (DicCtrlViewStyle)dic.DicManager.GetEnableState();
            checkStyle = (DicCtrlViewStyle)dic.DicManager.GetCheckState();

            HclApp.ContextMenuManager.Open(contextMenu, widget, widget);
        }
    }
}
