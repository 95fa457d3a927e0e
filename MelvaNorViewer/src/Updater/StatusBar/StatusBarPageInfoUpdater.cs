/*
 * Drives a status bar label whose caption is the UI helper's page info text. Its visibility
 * follows only the page info setting; unlike the zoom and master-name panes, there is no print
 * preview exception.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.StatusBar
{
    using View = Talretec.Controls.Views.View;

    internal class StatusBarPageInfoUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            if (hslFrame.StatusBarState.IsStatusBarPageInfoMenu)
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            // Non-Label widgets are skipped. With no frame or UI helper the previous caption
            // stays.
            if ((widget as Label) == null)
            {
                return;
            }

            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            var uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            ((Label)widget).Caption = uiHelper.GetStatusBarPageInfo();
        }
    }
}
