/*
 * Checks its widget while the active viewer frame's vertical ruler is visible.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class VertRulerUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleVertRuler;
        }
    }
}
