/*
 * Defines only a constructor, so Update falls through to FrameUpdater's empty body and changes
 * nothing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// WorkspaceSizeUpdateder for frame
    /// </summary>
    internal sealed class WorkspaceSizeUpdater : FrameUpdater
    {
        public WorkspaceSizeUpdater()
        { }
    }
}
