/*
 * Configures the base password dialog for open mode and gives it a fresh parameter set holding two
 * unsigned entries.
 */
using Talretec.Controls;
using BriraTor;

namespace Hword.Dlg
{
    class ConfirmRPasswordDlg : Talretec.Office.Dlg.ConfirmRWPasswordDlg
    {
        public ConfirmRPasswordDlg(Engine engine)
            : base(engine)
        {
            OpenMode = true;

            Set = new TalretecParameterSet(0);
            Set.SetUInt(3, 9, 0);
            Set.SetUInt(7, 9, 1);
        }
    }
}
