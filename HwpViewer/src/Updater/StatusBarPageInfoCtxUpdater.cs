/*
 * Fills the status bar context menu entry for the "PageInfo" field with a localized caption and a
 * check mark that mirrors whether the field is shown. Its right caption is the page value
 * displayed by the "IDC_StatusBarPageInfo" button, parsed by HwpFrameUtil.ParseStatusBarInfo. If
 * that view is missing or is not a Button, only the caption and check mark change.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.InternalInterface;

namespace Hwp.Updater
{
    class StatusBarPageInfoCtxUpdater : HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is RightCaptionButton)
            {
                Talretec.Foundation.Interface.ITalretecView infoView = HwpApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarPageInfo", true);

                RightCaptionButton button = widget as RightCaptionButton;
                button.Caption = HwpApp.StringManager.GetFormatString("IDS_Page");
                button.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("PageInfo");

                if (infoView is Button)
                {
                    Button infoLabel = infoView as Button;

                    // When the field is hidden, it is marked visible just for infoLabel.Update and
                    // then hidden again. The caption parsed below is then current, and the field's
                    // visibility setting ends up unchanged.
                    if (!HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("PageInfo"))
                    {
                        HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("PageInfo", true);

                        infoLabel.Update();

                        HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("PageInfo", false);
                    }

                    string info = HwpFrameUtil.ParseStatusBarInfo(infoLabel.Caption);
                    button.RightCaption = info ;
                }
            }
        }
    }
}
