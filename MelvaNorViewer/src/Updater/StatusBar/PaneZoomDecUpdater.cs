/*
 * Shows the zoom-decrease status bar pane only when the status bar state enables the zoom in/out
 * slider. In the print preview layout it is hidden regardless of that setting. With no current
 * frame, visibility is left unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;

namespace Hsl.Updater.StatusBar
{
    using View = Talretec.Controls.Views.View;

    internal class PaneZoomDecUpdater : HslUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            // The layout check comes first, so print preview overrides the status bar setting.
            if (hslFrame.LayoutManager.GetActiveLayoutType() == HslDef.eFrameLayoutPrintPreview)
            {
                // Outline View에서는 안나옴.
                widget.Visibility = AttrType.Visibility.Hide;
                return;
            }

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
