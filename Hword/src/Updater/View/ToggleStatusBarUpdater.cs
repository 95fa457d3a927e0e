/*
 * Checks its widget while the active viewer frame reports its status bar as visible.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class ToggleStatusBarUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            return HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleStatusBar;
        }
    }
}
