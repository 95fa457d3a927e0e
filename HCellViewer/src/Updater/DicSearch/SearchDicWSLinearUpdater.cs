/*
 * Enables a Linear widget only while the search-result DicCtrl in the current frame's workspace
 * returns a dictionary list, and disables it when that list is null. Any other widget type leaves
 * the state unchanged.
 */
namespace Hcl.Updater.DicSearch
{
    using Talretec.Controls.Panels;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Views;
    using Talretec.Office.Controls.Widgets;

    class SearchDicWSLinearUpdater : HclUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (!(widget is Linear))
                return;

            Linear linear = widget as Linear;
            if (linear == null)
                return;

            // A null result, or a control that is not a DicCtrl, ends the update early, so the
            // widget keeps its previous enabled state.
            DicCtrl dicCtrl = (HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_DICCTRL_SearchResult", true) as DicCtrl);
            if (dicCtrl == null)
                return;

            bool bDIRKeyValid = true;
            if (dicCtrl.DicManager.GetDicList() == null)
                bDIRKeyValid = false;
      
            linear.IsEnabled = bDIRKeyValid;
        }
    }
}
