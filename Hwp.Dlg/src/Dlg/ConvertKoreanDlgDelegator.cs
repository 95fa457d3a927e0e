/*
 * Delegator whose only change is that each dialog-set update writes unsigned value 1 to item 2,
 * with the argument 9.
 */
using Talretec.Office.Dlg;
using BriraTor;
using ParameterSet = BriraTor.TalretecParameterSet;

namespace Hwp.Dlg
{
    public class ConvertKoreanDlgDelegator : DlgDelegator
    {
        public override void OnUpdateDlgSet(ParameterSet dlgSet)
        {
            dlgSet.SetUInt(2, 9, 1);
        }
    }
}
