using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    /// <summary>
    /// A check box bound to an integer item: 1 checked, 0 unchecked. A missing item shows the
    /// box as mixed, and a mixed box leaves the item out.
    /// </summary>
    public sealed class CheckableItem : BindItem
    {
        protected override bool OnUpdateData(View view, bool saveAndValidate)
        {
            ITalretecCheckable checkable = view as ITalretecCheckable;
            if (checkable == null)
                return false;

            if (saveAndValidate)
            {
                if (checkable.IsChecked == null)
                    Set.RemoveItem(ItemId);
                else
                    Set.SetInt(ItemId, ItemType, checkable.IsChecked == true ? 1 : 0);
            }
            else
            {
                if (Set.ItemExist(ItemId))
                    checkable.IsChecked = Set.GetInt(ItemId) != 0;
                else
                    checkable.IsChecked = null;
            }
            return true;
        }
    }
}
