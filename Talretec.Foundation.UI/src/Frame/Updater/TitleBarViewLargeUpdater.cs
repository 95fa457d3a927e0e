/*
 * Mirrors the skin's touch mode on a title-bar button. When the SkinManager reports touch, the
 * button is checked and offers the normal-view tooltip and image; otherwise it is unchecked and
 * offers the view-large ones.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;

namespace Talretec.Frame.Updater
{
    internal sealed class TitleBarViewLargeUpdater : FrameUpdater
    {
        public override void Update(Widget widget, int flag)
        {
            if (!this.CheckDRMEnable(widget, flag))
                return;

            Button button = widget as Button;
            if (widget.Engine.SkinManager.IsTouch)
            {
                button.IsChecked = true;
                button.ToolTip = widget.Engine.StringManager.GetString("IDS_NormalView");
                button.Image = widget.Engine.ImageManager.GetImage("titlebutton_viewnormal.png", ImageCategory.Default);
                // Returning here keeps the non-touch values below from overwriting the touch state
                // just set.
                return;
            }

            button.IsChecked = false;
            button.ToolTip = widget.Engine.StringManager.GetString("IDS_ViewLarge");
            button.Image = widget.Engine.ImageManager.GetImage("titlebutton_viewlarge.png", ImageCategory.Default);
        }
    }
}
