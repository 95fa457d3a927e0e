/*
 * Checks its widget while the active viewer frame's vertical scroll bar is visible.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class VertScrollBarUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleVertScroll;
        }
    }
}
