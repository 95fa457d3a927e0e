using BriraTor;

namespace Hwp.Dlg
{
    /// <summary>
    /// The "apply to" choice of the section dialogs (whole document, this section, from here on
    /// as a new section...): the native code names the choices the selection allows.
    /// </summary>
    public static class SectionHelper
    {
        /// <summary>
        /// Item of the section set holding the chosen scope.
        /// </summary>
        public const int ApplyToID = 16400;
        private const int NamesItem = 2;

        /// <summary>
        /// Loading fills the combo with the allowed scopes and selects the set's one; saving
        /// stores the selected one.
        /// </summary>
        public static void UpdateDataForApplyTo(NativeInvoker native, bool saveAndValidate, TalretecParameterSet set, AbstractControl applyTo)
        {
            if (applyTo == null || !applyTo.IsValid())
                return;

            if (saveAndValidate)
            {
                int index = applyTo.GetCurSel();
                if (index >= 0)
                    set.SetInt(ApplyToID, (int)EUnit.Int, index);
                return;
            }

            applyTo.RemoveAll();
            using (TalretecParameterSet result = new TalretecParameterSet(1))
            {
                if (native.Invoke("GetApplyToList", set, result) && result.ItemExist(NamesItem))
                {
                    using (TalretecParameterArray names = result.GetItemArray(NamesItem))
                    {
                        int count = names == null ? 0 : names.GetCount();
                        for (int i = 0; i < count; ++i)
                            applyTo.AddItem(names.GetString(i));
                    }
                }
            }
            if (set.ItemExist(ApplyToID))
                applyTo.SetCurSel(set.GetInt(ApplyToID));
        }
    }
}
