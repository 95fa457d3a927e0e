/*
 * Base delegator for IDlgDelegator whose virtual hooks do nothing. It returns no converter (null),
 * leaves engine and dialog sets untouched, and reports dialog initialization as successful with
 * true. Subclasses override only the hooks they need.
 */
using Talretec.Office.Dlg;
using BriraTor;
using ParameterSet = BriraTor.TalretecParameterSet;

namespace Hwp.Dlg
{
    public class DlgDelegator : IDlgDelegator
    {
        public virtual IParameterSetConverter OnParameterSetConverter()
        {
            return null;
        }

        public virtual void OnUpdateEngineSet(ParameterSet engineSet)
        {
        }

        public virtual void OnUpdateDlgSet(ParameterSet dlgSet)
        {
        }

        public virtual bool OnInitDlg(ParameterSetDlg dlg)
        {
            return true;
        }
    }
}
