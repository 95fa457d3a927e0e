/*
 * Enables a widget only when the RecentManager returns at least one recent-file entry. The lookup
 * passes PathManager's application name, or null when the frame site's UseOtherAppRecentFileList
 * is set. A failed DRM check leaves the widget untouched.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// Empty recent list updateder for frame

    /// </summary>
    internal sealed class EmptyRecentListUpdater : FrameUpdater
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public EmptyRecentListUpdater() { }

        public override void Update(Widget widget, int flag)
        {
            if (!this.CheckDRMEnable(widget, flag))
                return;

            var appName = widget.Engine.FrameSite.UseOtherAppRecentFileList ? null : widget.Engine.PathManager.AppName;

            widget.IsEnabled = 0 < widget.Engine.RecentManager.GetRecentFileListInfos(appName).Count;
        }
    }
}
