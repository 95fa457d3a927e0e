/*
 * A frame updater that hands a Button widget to the frame site's add-in manager to add its add-in
 * menus; other widgets and the flag are ignored.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Controls = Talretec.Controls;

namespace Talretec.Frame.Updater
{
    internal sealed class AddOnMenus : FrameUpdater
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
