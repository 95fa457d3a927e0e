/*
 * Fills the status bar context menu entry for the "ColumnNo" field with a localized caption and a
 * check mark that mirrors whether the field is shown. Its right caption is the column value shown
 * by the "IDC_StatusBarColumnNo" button, parsed by HwpFrameUtil.ParseStatusBarInfo. If that view
 * is missing or is not a Button, only the caption and check mark change.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.InternalInterface;

namespace Hwp.Updater
{
    //--------------------------------------------------------------------------------
    class StatusBarColumnNoCtxUpdater : HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is RightCaptionButton)
            {
                Talretec.Foundation.Interface.ITalretecView infoView = HwpApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarColumnNo", true);

                RightCaptionButton button = widget as RightCaptionButton;
                button.Caption = HwpApp.StringManager.GetFormatString("IDS_Column");
                button.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("ColumnNo");

                if (infoView is Button)
                {
                    Button infoLabel = infoView as Button;

                    // If the field is hidden, visibility is switched on just for infoLabel.Update
                    // and then switched back off. The parsed caption is therefore current, and the
                    // field stays hidden as the user set it.
                    if (!HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("ColumnNo"))
                    {
                        HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("ColumnNo", true);

                        infoLabel.Update();

                        HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("ColumnNo", false);
                    }

                    string info = HwpFrameUtil.ParseStatusBarInfo(infoLabel.Caption);
                    button.RightCaption = info;
                }
            }
        }
    }
}
