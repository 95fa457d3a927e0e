/*
 * Declares a dialog bound only to its XML layout and id, with no added logic.
 */
using Talretec.Controls;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    sealed class ProtectTrackNewDlg : Hwp.XControl.Dialog
    {
        public ProtectTrackNewDlg(Talretec.Controls.Engine engine) :
            base(engine, "hwp_protect_trackchange_dlg.xml", "ProtectTrackNewDlg")
        {
        }
    }
}
