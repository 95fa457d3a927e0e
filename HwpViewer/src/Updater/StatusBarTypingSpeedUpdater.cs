/*
 * Shows the current typing speed as the status bar button's caption, built from a localized format
 * string and the UI helper's typing speed. The button is collapsed when either the
 * "DisableTypingNumber" or the "DisableOnlineService" option is set.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hwp.Updater;
using HwpAppModule;

namespace Hwp.Updater
{
    //--------------------------------------------------------------------------------
    class StatusBarTypingSpeedUpdater : HwpUpdater
    {
        //----------------------------------------------------------------------------
        protected override void OnUpdate(Widget widget, int flag)
        {
            // When neither option is set, the widget keeps its current visibility. This method
            // never turns a collapsed widget back on.
            widget.Visibility = (HwpApp.Framework.IsOption("DisableTypingNumber")
                        || HwpApp.Framework.IsOption("DisableOnlineService"))
                        ? AttrType.Visibility.Collapse : widget.Visibility;

            if (widget.Visibility == AttrType.Visibility.Collapse)
                return;

            // The caption is not refreshed while the field is hidden or when no UI helper is
            // available.
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("TypingSpeed") == false)
                return;

            if (widget != null && widget.CommandRef is HwpCommand)
            {
                HwpUIHelper uiHelper = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetUIHelper();
                if (uiHelper == null)
                    return;

                HwpCommand command = widget.CommandRef as HwpCommand;
                Button button = widget as Button;

                // The speed fills the {0} placeholder of the localized format, and the result
                // becomes the button caption.
                string tooltip = string.Format(HwpApp.StringManager.GetString("IDS_StatusBarTypingSpeedFormat"), uiHelper.GetTypingSpeed());
                button.Caption = tooltip;
            }
        }
    }
}
