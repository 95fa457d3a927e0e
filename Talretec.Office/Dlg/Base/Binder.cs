using System;
using BriraTor;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Binds a dialog control to an item of the dialog's parameter set: the control shows the
    /// item's value when bound, and every change of the control (BindCommanding) is written back.
    /// </summary>
    public static class Binder
    {
        /// <summary>
        /// The control's selected index is the item's value, stored with the given item type.
        /// </summary>
        public static void BindSelect(ITalretecSelectEditable control, TalretecParameterSet set, int itemId, int itemType)
        {
            if (control == null || set == null)
            {
                return;
            }

            if (set.ItemExist(itemId))
            {
                control.SelectedIndex = set.GetInt(itemId);
            }

            control.BindCommanding += delegate(object sender, EventArgs e)
            {
                set.SetInt(itemId, itemType, control.SelectedIndex);
            };
        }

        /// <summary>
        /// The control's text is the item's string value.
        /// </summary>
        public static void BindText(ITalretecTextable control, TalretecParameterSet set, int itemId)
        {
            if (control == null || set == null)
            {
                return;
            }

            if (set.ItemExist(itemId))
            {
                control.Text = set.GetString(itemId);
            }

            ITalretecCommanding commanding = control as ITalretecCommanding;
            if (commanding != null)
            {
                commanding.BindCommanding += delegate(object sender, EventArgs e)
                {
                    set.SetString(itemId, control.Text);
                };
            }
        }
    }
}
