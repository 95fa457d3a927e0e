/*
 * Answers calls on a menu item. GetControlType returns the fixed value 16. SetCheck checks the
 * item only when its argument equals 1, so any other value unchecks it, and GetCheck reports the
 * state as 1 or 0. Other methods go to WidgetHelper.Invoke.
 */
using Talretec.Controls.Widgets;

using BriraTor;

namespace Hwp.XControl
{
    public class MenuItemHelper : WidgetHelper
    {
        private MenuItemBase m_MenuItem;

        public MenuItemHelper(MenuItemBase menuItem) : base(menuItem)
        {
            m_MenuItem = menuItem;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetControlType")
            {
                result.SetInt(1, 4, 16);
            }
            else if (method == "SetCheck")
            {
                m_MenuItem.IsChecked = (args.GetInt(1) == 1);
            }
            else if (method == "GetCheck")
            {
                result.SetInt(1, 4, (m_MenuItem.IsChecked == true) ? 1 : 0);
            }
            else
            {
                return base.Invoke(method, ref args, ref result);
            }
            return true;
        }
    }
}
