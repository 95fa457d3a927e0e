/*
 * Frame updater that asks the add-in manager to add its menus to a Button widget; the flag is
 * unused and non-Button widgets are skipped.
 */
using Talretec.Controls.Widgets;
using Talretec.Frame;

namespace Talretec.Frame.Updater
{
    /// <summary>
    /// 载入插件菜单更新
    /// </summary>
    internal sealed class AddinMenusUpdater : FrameUpdater
    {
        public override void Update(Widget widget, int flag)
        {
            var button = widget as Button;
            if (null == button)
                return;

            button.Engine.FrameSite.AddinManager.AddAddinMenus(button);
        }
    }
}
