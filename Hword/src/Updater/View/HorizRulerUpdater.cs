/*
 * Checks its widget while the active viewer frame's horizontal ruler is visible.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class HorizRulerUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleHorzRuler;
        }
    }
}
