/*
 * Enables the widget only when a current frame exists and has a Launcher, and disables it
 * otherwise. A widget that fails the DRM check keeps its current enabled state.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// ShowLauncherUpdateder for Frame
    /// </summary>
    internal sealed class ShowLauncherUpdater : FrameUpdater
    {
        public override void Update(Widget widget, int flag)
        {
            // DRM
            if (!CheckDRMEnable(widget, flag))
                return;

            // Update
            if (widget.Engine.FrameSite.CurrentFrame != null && widget.Engine.FrameSite.CurrentFrame.Launcher != null)
                widget.IsEnabled = true;
            else
                widget.IsEnabled = false;
        }
    }
}
