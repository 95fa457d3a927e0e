/*
 * Adds nothing to FrameUpdater; its inherited Update is empty and changes no widget.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// MoveWorkspaceUpdateder for Frame
    /// </summary>
    internal class MoveWorkspaceUpdater : FrameUpdater
    {
        public MoveWorkspaceUpdater()
        { }
    }
}
