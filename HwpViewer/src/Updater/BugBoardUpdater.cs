/*
 * Sets visibility on every update, whatever the flag: the widget is shown only while the
 * "EnableBugBoard" framework option is set, hidden otherwise.
 */
using Talretec.Foundation.Interface;

namespace Hwp.Updater
{
    class BugBoardUpdater : HwpUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget.Engine.Framework.IsOption("EnableBugBoard") == true)
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }
        }
    }
}
