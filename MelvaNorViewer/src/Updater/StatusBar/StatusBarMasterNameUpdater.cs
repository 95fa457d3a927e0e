/*
 * Drives a status bar label whose caption is the name returned by the UI helper's
 * GetStatusBarMasterName. The label is visible only when enabled in the status bar state and never
 * in print preview. Updates skip non-Label widgets and change nothing without a frame or UI
 * helper.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;

namespace Hsl.Updater.StatusBar
{
    using View = Talretec.Controls.Views.View;

    internal class StatusBarMasterNameUpdater : HslUpdater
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

            if (hslFrame.StatusBarState.IsStatusBarMasterNameMenu)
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
            // The widget type is checked before the frame, so other widget kinds return without
            // touching the frame.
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

            // The returned string is assigned to the caption as is.
            var designType = uiHelper.GetStatusBarMasterName();

            ((Label)widget).Caption = designType;
        }
    }
}
