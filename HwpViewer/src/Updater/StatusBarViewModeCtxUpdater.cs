/*
 * For the view-mode status bar entry, collapses the widget in Easter-egg frames; otherwise a
 * Button gets its caption from the string manager and is checked when the "ViewMode" item is
 * visible.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hwp.Updater
{
    class StatusBarViewModeCtxUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget != null && HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.IsEasterEgg())
            {
                widget.Visibility = AttrType.Visibility.Collapse;
                // Returning here skips the caption and check update.
                return;
            }
            Button wgt = widget as Button;
            if (wgt != null)
            {
                wgt.Caption = HwpApp.StringManager.GetFormatString("IDS_StatusBarViewMode", ContainerType.StatusBar);
                wgt.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("ViewMode");
            }
        }
    }
}
