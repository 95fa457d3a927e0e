/*
 * Fills the status bar context menu entry for the "ViewType" field with a localized caption and a
 * check mark that mirrors whether the field is shown. Its right caption is the value displayed by
 * the "IDC_StatusBarViewType" button, parsed by HwpFrameUtil.ParseStatusBarInfo. If that view is
 * missing or is not a Button, the right caption is left unchanged.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.InternalInterface;

namespace Hwp.Updater
{
    class StatusBarViewTypeCtxUpdater : HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            // When the current frame reports IsEasterEgg, the menu entry is collapsed and the
            // method returns before filling anything. Nothing here restores the entry afterwards.
            if (widget != null && HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.IsEasterEgg())
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                return;
            }

            if (widget is RightCaptionButton)
            {
                Talretec.Foundation.Interface.ITalretecView infoView = HwpApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarViewType", true);

                RightCaptionButton button = widget as RightCaptionButton;
                button.Caption = HwpApp.StringManager.GetFormatString("IDS_Section");
                button.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("ViewType");

                if (infoView is Button)
                {
                    Button infoLabel = infoView as Button;

                    // A hidden field is marked visible only for the duration of infoLabel.Update
                    // and then hidden again. This makes the caption parsed below current while
                    // keeping the user's visibility setting.
                    if (!HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("ViewType"))
                    {
                        HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("ViewType", true);

                        infoLabel.Update();

                        HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("ViewType", false);
                    }

                    string info = HwpFrameUtil.ParseStatusBarInfo(infoLabel.Caption);
                    button.RightCaption = info;
                }
            }
        }
    }
}
