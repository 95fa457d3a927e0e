/*
 * Checked only when the active frame's view is split into columns but not rows, one of four
 * exclusive split-state combinations.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hword.Updater.View
{
    class SplitScreenVertUpdater : HwordCheckableUpdater
    {
        protected override bool OnIsChecked()
        {
            HwordFrameView frameView = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameView;
            return (frameView.IsColumnSplitted && !frameView.IsRowSplitted);
        }
    }
}
