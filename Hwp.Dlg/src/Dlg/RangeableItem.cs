using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    /// <summary>
    /// A spin bound to a numeric item. A missing item (values that differ over the selection)
    /// shows the spin as "don't care", and a "don't care" spin leaves the item out.
    /// </summary>
    public sealed class RangeableItem : BindItem
    {
        protected override bool OnUpdateData(View view, bool saveAndValidate)
        {
            ITalretecRangeable rangeable = view as ITalretecRangeable;
            if (rangeable == null)
                return false;

            if (saveAndValidate)
            {
                if (IsDontCare(view))
                    Set.RemoveItem(ItemId);
                else
                    Set.SetInt(ItemId, ItemType, (int)ValueHelper.GetValidValue(rangeable.Value, rangeable.Min, rangeable.Max));
            }
            else
            {
                if (Set.ItemExist(ItemId))
                {
                    SetDontCare(view, false);
                    rangeable.Value = Set.GetInt(ItemId);
                }
                else
                {
                    SetDontCare(view, true);
                }
            }
            return true;
        }

        private static bool IsDontCare(View view)
        {
            if (view is Spin)
                return (view as Spin).IsDontCare;
            if (view is SpinCombo)
                return (view as SpinCombo).IsDontCare;
            return false;
        }

        private static void SetDontCare(View view, bool dontCare)
        {
            if (view is Spin)
                (view as Spin).IsDontCare = dontCare;
            else if (view is SpinCombo)
                (view as SpinCombo).IsDontCare = dontCare;
        }
    }
}
