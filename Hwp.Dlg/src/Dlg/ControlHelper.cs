using System.Collections.Generic;

namespace Hwp.Dlg
{
    /// <summary>
    /// List work on the controls of the page-based dialogs.
    /// </summary>
    public static class ControlHelper
    {
        /// <summary>
        /// Puts text at index of a most-recently-used list, taking an equal entry out first.
        /// </summary>
        public static void AddTextToMRUList(AbstractControl ctrl, string text, int index)
        {
            for (int i = ctrl.GetItemCount() - 1; i >= 0; --i)
            {
                if (ctrl.GetItemText(i) == text)
                    ctrl.RemoveAt(i);
            }
            ctrl.InsertItem(index, text);
        }

        public static List<string> ItemsToStringList(AbstractControl ctrl)
        {
            List<string> list = new List<string>();
            int count = ctrl.GetItemCount();
            for (int i = 0; i < count; ++i)
                list.Add(ctrl.GetItemText(i));
            return list;
        }
    }
}
