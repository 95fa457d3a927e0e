/*
 * Fills the status bar context menu entry for the "CharacterInfo" field with a localized caption
 * and a check mark that mirrors whether the field is shown. Its right caption is the character
 * info the status bar field displays, parsed from the "IDC_StatusBarCharacterInfo" button's
 * caption by HwpFrameUtil.ParseStatusBarInfo. If that view is missing or is not a Button, the
 * right caption keeps its old text.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.InternalInterface;

namespace Hwp.Updater
{
    class StatusBarCharacterInfoCtxUpdater : HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            // When the current frame reports IsEasterEgg, the menu entry is collapsed and nothing
            // else is filled in. Nothing here makes the entry visible again later.
            if (widget != null && HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.IsEasterEgg())
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                return;
            }

            if (widget is RightCaptionButton)
            {
                Talretec.Foundation.Interface.ITalretecView infoView = HwpApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarCharacterInfo", true);

                RightCaptionButton button = widget as RightCaptionButton;
                button.Caption = HwpApp.StringManager.GetFormatString("ID_TOOLTIP_CHARACTERINFO");
                button.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("CharacterInfo");

                if (infoView is Button)
                {
                    Button infoLabel = infoView as Button;

                    // A hidden field is marked visible only for the duration of infoLabel.Update
                    // and then hidden again. This way its caption is current when it is parsed
                    // below, and the user's visibility setting is restored.
                    if (!HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("CharacterInfo"))
                    {
                        HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("CharacterInfo", true);

                        infoLabel.Update();

                        HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.SetVisible("CharacterInfo", false);
                    }

                    string info = HwpFrameUtil.ParseStatusBarInfo(infoLabel.Caption);
                    button.RightCaption = info;
                }
            }
        }
    }
}
