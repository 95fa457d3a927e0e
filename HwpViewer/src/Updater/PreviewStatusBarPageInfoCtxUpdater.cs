/*
 * Updates a Button for the preview page-info status item: its preview action is refreshed and it
 * is checked when that status bar item exists and is not collapsed.
 */
using Talretec.Controls.Widgets;

namespace Hwp.Updater
{
    class PreviewStatusBarPageInfoCtxUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Talretec.Foundation.Interface.ITalretecView view = HwpApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_PreviewStatusBarPageInfo", true);
            bool ischecked = false;
            // A missing status bar item leaves the button unchecked.
            if (view != null)
            {
                ischecked = view.Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Collapse ? true : false;
            }

            if (widget is Button)
            {
                Button wgt = widget as Button;
                HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameProxy.UpdatePreviewAction(Hwp.Dlg.HwpAID.HWPAID_INDICATOR_PREVIEW, wgt);
                wgt.IsChecked = ischecked;
            }
        }
    }
}
