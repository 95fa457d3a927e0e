/*
 * Fills the context-menu entry for the over indicator. It sets a localized caption, a check mark
 * that mirrors whether "Over" is visible in the status bar, and a right caption copied from the
 * IDC_StatusBarOver readout.
 */
using System.Text;
using Talretec.Controls.Widgets;
using Talretec.Foundation.InternalInterface;

namespace Hwp.Updater
{
    class StatusBarOverCtxUpdater : HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            // A null widget or any other widget type fails this test and gets no change.
            if (widget is RightCaptionButton)
            {
                Talretec.Foundation.Interface.ITalretecView infoView = HwpApp.FrameManager.CurrentFrame.StatusBarPanel.Find("IDC_StatusBarOver", true);

                RightCaptionButton button = widget as RightCaptionButton;
                button.Caption = HwpApp.StringManager.GetFormatString("ID_INDICATOR_OVER");
                button.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("Over");

                // A missing or non-Button readout leaves RightCaption as it was; an empty caption
                // gives " []".
                if (infoView is Button)
                {
                    Button infoLabel = infoView as Button;
                    StringBuilder info = new StringBuilder();

                    // The caption is used as is, wrapped like " [text]", without a forced refresh
                    // or parsing.
                    info.AppendFormat(" [{0}]", infoLabel.Caption);
                    button.RightCaption = info.ToString();
                }
            }
        }
    }
}
