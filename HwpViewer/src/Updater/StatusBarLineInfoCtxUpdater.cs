/*
 * Fills the status bar context menu entry for the "LineInfo" field with a localized caption and a
 * check mark that mirrors whether the field is shown. Its right caption is the line value
 * displayed by the "IDC_StatusBarLineInfo" button, parsed by HwpFrameUtil.ParseStatusBarInfo. If
 * that view is missing or is not a Button, the right caption keeps its old text.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.InternalInterface;

namespace Hwp.Updater
{
    //--------------------------------------------------------------------------------
    class StatusBarLineInfoCtxUpdater : HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is RightCaptionButton)
            {
                Talretec.Foundation.Interface.ITalretecView infoView = HwpApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarLineInfo", true);

                RightCaptionButton button = widget as RightCaptionButton;
                button.Caption = HwpApp.StringManager.GetFormatString("IDS_TableRow");
                button.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("LineInfo");

                if (infoView is Button)
                {
                    Button infoLabel = infoView as Button;

                    // A hidden field is briefly made visible so that infoLabel.Update can run, and
                    // is then hidden again. The caption read below is therefore current, and the
                    // user's visibility choice is kept.
                    if (!HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("LineInfo"))
                    {
                        HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("LineInfo", true);

                        infoLabel.Update();

                        HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("LineInfo", false);
                    }

                    string info = HwpFrameUtil.ParseStatusBarInfo(infoLabel.Caption);
                    button.RightCaption = info;
                }
            }
        }
    }
}
