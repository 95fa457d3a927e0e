/*
 * Overrides no member, so updates go to the empty FrameUpdater.Update and the widget keeps its
 * current state.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// CloseWorkspaceUpdater for frame
    /// </summary>
    internal sealed class CloseWorkspaceUpdater : FrameUpdater
    {
        public CloseWorkspaceUpdater()
        { }
    }
}
