/*
 * Manages the fit-to-window status bar button. It is hidden in print preview and otherwise shown
 * according to the zoom-fit setting in the status bar state. Each update also sets its caption and
 * tooltip to the same localized string.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;

namespace Hsl.Updater.StatusBar
{
    using View = Talretec.Controls.Views.View;

    internal class PaneZoomFitPageUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            if (hslFrame.LayoutManager.GetActiveLayoutType() == HslDef.eFrameLayoutPrintPreview)
            {
                // Outline View에서는 안나옴.
                widget.Visibility = AttrType.Visibility.Hide;
                return;
            }

            if (hslFrame.StatusBarState.IsStatusBarZoomFitMenu)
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
            // The base update runs first. The caption and tooltip are then set only for Button
            // widgets while a frame is current.
            base.OnUpdate(widget, flag);

            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            var button = widget as Button;
            if (button == null)
            {
                return;
            }

            // Caption and tooltip use the same string resource and so always read the same.
            button.Caption = HslApp.StringManager.GetString("IDS_FitToWindow");
            button.ToolTip = HslApp.StringManager.GetString("IDS_FitToWindow");
        }
    }
}
