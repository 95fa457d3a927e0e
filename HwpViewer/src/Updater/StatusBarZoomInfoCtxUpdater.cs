/*
 * For the zoom-info status bar entry, collapses the widget in Easter-egg frames; otherwise a
 * Button gets its caption from the string manager and is checked when the "ZoomInfo" item is
 * visible.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hwp.Updater
{
    class StatusBarZoomInfoCtxUpdater : HwpUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget != null && HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.IsEasterEgg())
            {
                widget.Visibility = AttrType.Visibility.Collapse;
                // Nothing else is updated once the widget is collapsed.
                return;
            }
            Button wgt = widget as Button;
            if (wgt != null)
            {
                wgt.Caption = HwpApp.StringManager.GetFormatString("IDS_ZoomDlg", ContainerType.StatusBar);
                wgt.IsChecked = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.StatusbarManager.GetVisible("ZoomInfo");
            }
        }
    }
}
