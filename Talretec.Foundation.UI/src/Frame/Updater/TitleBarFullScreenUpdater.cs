/*
 * Keeps the title-bar full-screen button in step with the current frame. In full screen the button
 * is shown checked, with the close-full-screen tooltip and image; otherwise it is unchecked, with
 * the enter-full-screen ones. Widgets that fail the DRM check are not touched.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// Title bar full screen updateder for frame

    /// </summary>
    internal sealed class TitleBarFullScreenUpdater : FrameUpdater
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public TitleBarFullScreenUpdater() { }

        public override void Update(Widget widget, int flag)
        {
            // DRM
            if (!this.CheckDRMEnable(widget, flag))
                return;

            // Tooltips come from the StringManager by resource key and images from the
            // ImageManager's Default category, and each branch sets IsChecked, ToolTip and Image
            // together.
            Button button = widget as Button;

            // Update
            if (widget.Engine.FrameSite.CurrentFrame.IsFullScreen)
            {
                button.IsChecked = true;
                button.ToolTip = widget.Engine.StringManager.GetString("IDS_CloseFullScreen");
                button.Image = widget.Engine.ImageManager.GetImage("titlebutton_fullscreen_close.png", ImageCategory.Default);
            }
            else
            {
                button.IsChecked = false;
                button.ToolTip = widget.Engine.StringManager.GetString("IDS_FullScreen");
                button.Image = widget.Engine.ImageManager.GetImage("titlebutton_fullscreen.png", ImageCategory.Default);
            }
        }
    }
}
