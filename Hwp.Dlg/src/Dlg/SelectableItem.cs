using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    /// <summary>
    /// A list, combo or radio group bound to an integer item holding the selected index. A
    /// missing item leaves nothing selected, and no selection leaves the item out.
    /// </summary>
    public sealed class SelectableItem : BindItem
    {
        protected override bool OnUpdateData(View view, bool saveAndValidate)
        {
            ITalretecSelectable selectable = view as ITalretecSelectable;
            if (selectable == null)
                return false;

            if (saveAndValidate)
            {
                if (selectable.SelectedIndex < 0)
                    Set.RemoveItem(ItemId);
                else
                    Set.SetInt(ItemId, ItemType, selectable.SelectedIndex);
            }
            else
            {
                selectable.SelectedIndex = Set.ItemExist(ItemId) ? Set.GetInt(ItemId) : -1;
            }
            return true;
        }
    }
}
