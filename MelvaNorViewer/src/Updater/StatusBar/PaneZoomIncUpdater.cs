/*
 * Shows the zoom-increase status bar pane only when the status bar state enables the zoom in/out
 * slider, and hides it in print preview regardless. With no current frame, visibility is left
 * unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;

namespace Hsl.Updater.StatusBar
{
    using View = Talretec.Controls.Views.View;

    internal class PaneZoomIncUpdater : HslUpdater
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

            // Reads the same slider setting as PaneZoomDecUpdater, so the increase and decrease
            // panes show and hide together.
            if (hslFrame.StatusBarState.IsStatusBarZoomInOutSliderMenu)
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
        }
    }
}
