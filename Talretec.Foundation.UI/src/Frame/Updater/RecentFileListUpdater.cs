using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// Recent file list updateder for frame

    /// </summary>
    internal sealed class RecentFileListUpdater : FrameUpdater
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public RecentFileListUpdater() { }

        /// <summary>
        /// Reloads the recent file list each time the widget is refreshed; the widget must be a
        /// RecentFileList.
        /// </summary>
        public override void Update(Widget widget, int flag)
        {
            // DRM
            if (!this.CheckDRMEnable(widget, flag))
                return;

            var recentFileList = widget as RecentFileList;
            recentFileList.Load();
        }
    }
}
