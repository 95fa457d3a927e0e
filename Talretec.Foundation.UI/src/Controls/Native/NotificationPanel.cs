using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// The notice bar of a frame window (the Part_NotificationPanel part), shown while
    /// FrameWindow.ShowNotification has a message up.
    /// </summary>
    public class NotificationPanel : ContentControl
    {
        /// <summary>
        /// The kind of notice the bar shows.
        /// </summary>
        public enum NotificationType
        {
            Default
        }
    }
}
