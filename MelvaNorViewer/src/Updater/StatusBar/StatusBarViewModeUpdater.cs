/*
 * Base for status bar view-mode buttons. Visibility follows the view-mode setting in the status
 * bar state, and the checked state is refreshed only while the widget is shown.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.StatusBar
{
    using View = Talretec.Controls.Views.View;

    internal class StatusBarViewModeUpdater : HslCheckableUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            if (hslFrame.StatusBarState.IsStatusBarViewModeMenu)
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
            if (widget == null)
            {
                return;
            }

            // Menu가 비활성 상태면 이하 코드 진행 안함.
            if (widget.Visibility != AttrType.Visibility.Show)
            {
                return;
            }

            // Reached only for a shown widget. A hidden button keeps its last checked state until
            // an update finds it visible.
            base.OnUpdate(widget, flag);
        }
    }
}
