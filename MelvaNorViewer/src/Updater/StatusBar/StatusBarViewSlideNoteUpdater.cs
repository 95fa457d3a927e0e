/*
 * Drives the status bar slide-note toggle. It is shown only in the normal and outline layouts
 * while the slide-note setting is on, and hidden in every other layout. It reads as checked when
 * that setting is on and the layout manager reports the slide note text view as shown.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hsl.Define;

namespace Hsl.Updater.StatusBar
{
    using View = Talretec.Controls.Views.View;

    internal class StatusBarViewSlideNoteUpdater : HslCheckableUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            // The default branch covers every layout other than normal and outline.
            switch (hslFrame.LayoutManager.GetActiveLayoutType())
            {
                default:
                    widget.Visibility = AttrType.Visibility.Hide;
                    return;

                case HslDef.eFrameLayoutNormal:
                case HslDef.eFrameLayoutOutline:
                    if (hslFrame.StatusBarState.IsStatusBarSlideNoteMenu)
                    {
                        widget.Visibility = AttrType.Visibility.Show;
                    }
                    else
                    {
                        widget.Visibility = AttrType.Visibility.Hide;
                    }

                    return;
            }
        }

        protected override bool OnIsChecked()
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return false;
            }

            // With the setting off this returns false even if the text view is shown. Unlike the
            // view-mode buttons, the checked state is refreshed whether or not the widget is
            // visible.
            if (hslFrame.StatusBarState.IsStatusBarSlideNoteMenu)
            {
                var LayoutManager = hslFrame.LayoutManager;
                if (LayoutManager == null)
                {
                    return false;
                }

                return LayoutManager.IsShowSlideNoteTextView();
            }
            else
            {
                return false;
            }
        }
    }
}
