/*
 * Checked when the layout manager reports the slide note text view as shown. Unlike the status bar
 * toggle, it ignores the status bar slide-note setting.
 */
namespace Hsl.Updater.View
{
    internal class ViewSlideNoteTextUpdater : HslCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            var hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return false;
            }

            var LayoutManager = hslFrame.LayoutManager;
            if (LayoutManager == null)
            {
                return false;
            }

            return LayoutManager.IsShowSlideNoteTextView();
        }
    }
}
