/*
 * Dialog that only loads the DeleteCtrlMarkDlg layout from hwp_delete_ctrlmark_dlg.xml.
 */
using Hwp.XControl;

namespace Hwp.Dlg
{
    sealed class DeleteCtrlMarkDlg : Dialog
    {
        public DeleteCtrlMarkDlg( Talretec.Controls.Engine engine )
            : base( engine, "hwp_delete_ctrlmark_dlg.xml", "DeleteCtrlMarkDlg" )
        {
        }
    }
}
