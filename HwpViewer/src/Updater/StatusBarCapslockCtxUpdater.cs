/*
 * Fills the Caps Lock entry of the status bar context menu. It sets a fixed caption, a check mark
 * that mirrors whether the "Caps" field is shown, and a bracketed state label.
 */
using Talretec.Controls.Widgets;
using Hwp.Updater;
using System.Windows.Forms;

namespace Hwp.Updater
{
    class StatusBarCapslockCtxUpdater: HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is RightCaptionButton)
            {
                RightCaptionButton button = widget as RightCaptionButton;
                button.Caption = "Caps Lock";
                button.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("Caps");

                // The right caption follows the keyboard's live lock state rather than the field's
                // visibility, so it stays accurate even while the field is hidden.
                if (Control.IsKeyLocked(Keys.Capital))
                {
                    button.RightCaption = "[" + HwpApp.StringManager.GetFormatString("IDS_Status_Set") + "]";
                }
                else
                {
                    button.RightCaption = "[" + HwpApp.StringManager.GetFormatString("IDS_Status_Release") + "]";
                }
            }
        }
    }
}
