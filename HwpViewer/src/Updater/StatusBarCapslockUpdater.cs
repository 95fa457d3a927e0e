/*
 * Shows the Caps Lock indicator label only when Caps Lock is on and the "Caps" status bar field is
 * enabled. In every other case the label is collapsed, and the separator next to it always takes
 * the same visibility.
 */
using Talretec.Controls.Widgets;
using Hwp.Updater;
using System.Windows.Forms;

namespace Hwp.Updater
{
    class StatusBarCapslockUpdater: HwpUpdater
	{
        //----------------------------------------------------------------------------
        public override void Update(Widget widget, int flag)
        {
            Talretec.Controls.Widgets.Label label = widget as Talretec.Controls.Widgets.Label;

            bool bCapOn = Control.IsKeyLocked(Keys.Capital);
            bool bViewVisible = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("Caps");

            if (bCapOn && (bViewVisible == true))
            {
                label.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
            else
            {
                label.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }

            // The separator copies the label's visibility, so the two appear and vanish together.
            // If the separator isn't found, only the label changes.
            Talretec.Foundation.Interface.ITalretecView separator = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameWindow.StatusBarPanel.Find("IDC_StatusBarSeparator9", true);
            if (separator != null)
                separator.Visibility = label.Visibility;
        }
    }
}
