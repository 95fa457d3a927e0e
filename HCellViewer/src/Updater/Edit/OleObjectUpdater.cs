/*
 * Rebuilds a menu item from the current frame's OLE verb menu handle. The item is shown when
 * ContextMenuManager.ReplaceMenu succeeds and collapsed when it fails.
 */
namespace Hcl.Updater.Edit
{
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;

    class OleObjectUpdater : HclUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            MenuItemBase menuItem = widget as MenuItemBase;
            menuItem.IsEnabled = true;
            menuItem.CommandRef = null;

            nint handle = HclApp.Instance.Current.GetUIHelper().GetOleUIAddVerbMenu();
            // The item is emptied before ReplaceMenu runs, so entries from an earlier showing are
            // gone before the new menu is put in.
            menuItem.Clear();
            if (!Talretec.Controls.Manager.ContextMenuManager.ReplaceMenu(HclApp.ControlEngine, menuItem, handle))
                widget.Visibility = AttrType.Visibility.Collapse;
            else
                widget.Visibility = AttrType.Visibility.Show;
        }
    }
}
