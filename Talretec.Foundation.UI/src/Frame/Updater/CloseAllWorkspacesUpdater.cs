/*
 * Enables a widget only while the current frame's WorkspaceManager reports an open workspace item,
 * and disables it otherwise. A null widget or a failed DRM check leaves the widget unchanged.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// CloseAllWorkspacesUpdater for frame

    /// </summary>
    internal class CloseAllWorkspacesUpdater : FrameUpdater
    {
        public override void Update(Widget widget, int flag)
        {
            if (widget == null)
                return;

            if (!this.CheckDRMEnable(widget, flag))
                return;

            if (widget.Engine.FrameSite.CurrentFrame.WorkspaceManager.IsOpenWorkspaceItem())
                widget.IsEnabled = true;
            else
                widget.IsEnabled = false;
        }
    }
}
