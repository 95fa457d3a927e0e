/*
 * Checks its widget while the active viewer frame's horizontal scroll bar is visible.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class HorizScrollBarUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleHorzScroll;
        }
    }
}
