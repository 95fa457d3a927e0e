/*
 * Configures the base password dialog with open mode off, keeps the document proxy it was created
 * for, and fills a fresh parameter set with three unsigned entries and a localized confirmation
 * caption.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using BriraTor;
using System.Text;

namespace Hword.Dlg
{
    class ConfirmWPasswordDlg : ConfirmRWPasswordDlg
    {
        public ConfirmWPasswordDlg(HwordAppModule.HwordDocProxy doc, Engine engine)
            : base(engine)
        {
            OpenMode = false;

            this.doc = doc;
            bIsNotMachedWritePassword = false;

            Set = new TalretecParameterSet(0);
            Set.SetUInt(3, 9, 1);
            Set.SetUInt(5, 9, 1);
            Set.SetString(4, HwordApp.StringManager.GetString("IDS_PasswordConfirm"));
            Set.SetUInt(7, 9, 1);
        }

        HwordAppModule.HwordDocProxy doc;
        bool bIsNotMachedWritePassword;
	}
}
