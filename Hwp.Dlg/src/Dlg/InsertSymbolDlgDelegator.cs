/*
 * Delegator whose engine-set hook reads string item 28672 from the set it receives.
 */
using System.Text;
using Talretec.Office.Dlg;
using BriraTor;
using ParameterSet = BriraTor.TalretecParameterSet;

namespace Hwp.Dlg
{
    public class InsertSymbolDlgDelegator : DlgDelegator
    {
        public override void OnUpdateEngineSet(ParameterSet engineSet)
        {
            engineSet.GetString(28672);
        }
    }
}
