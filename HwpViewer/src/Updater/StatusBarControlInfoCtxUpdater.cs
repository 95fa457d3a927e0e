/*
 * Fills the context-menu entry for the status bar's control-info item. It sets a localized
 * caption, checks the entry when "ControlInfo" is visible, and copies the IDC_StatusBarControlInfo
 * readout's caption into the right-hand caption.
 */
using System.Text;
using Talretec.Controls.Widgets;
using Talretec.Foundation.InternalInterface;

namespace Hwp.Updater
{
    class StatusBarControlInfoCtxUpdater : HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            // A null widget or any other widget type fails this test and is left unchanged.
            if (widget is RightCaptionButton)
            {
                Talretec.Foundation.Interface.ITalretecView infoView = HwpApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarControlInfo", true);

                RightCaptionButton button = widget as RightCaptionButton;
                button.Caption = HwpApp.StringManager.GetFormatString("IDS_StatusBarControlInfo");
                button.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("ControlInfo");

                // If the readout is missing or is not a Button, RightCaption keeps its earlier
                // value; an empty caption yields " []".
                if (infoView is Button)
                {
                    Button infoLabel = infoView as Button;
                    StringBuilder info = new StringBuilder();

                    // Unlike the position readouts, the caption is used as is, wrapped like "
                    // [text]", without a forced refresh.
                    info.AppendFormat(" [{0}]", infoLabel.Caption);
                    button.RightCaption = info.ToString();
                }
            }
        }
    }
}
