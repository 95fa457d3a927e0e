/*
 * Dialog that only loads the DbfImportDlg layout from hwp_dbase_set_dlg.xml.
 */
using Hwp.XControl;

namespace Hwp.Dlg
{
    sealed class DbfImportDlg : Dialog
    {
        public DbfImportDlg( Talretec.Controls.Engine engine )
            : base( engine, "hwp_dbase_set_dlg.xml", "DbfImportDlg" )
        {
        }
    }
}
