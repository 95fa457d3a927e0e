/*
 * Does the same as the AddOnMenus updater: a Button widget is passed to the frame site's add-in
 * manager to add add-in menus, and any other widget is left alone.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Controls = Talretec.Controls;

namespace Talretec.Frame.Updater
{
    internal sealed class AddonMenusUpdater : FrameUpdater
    {
        public override void Update(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button != null)
            {
                button.Engine.FrameSite.AddinManager.AddAddinMenus(button);
            }
        }
    }
}
