/*
 * Declares the track-change protection dialog; its layout and behaviour come entirely from the
 * named XML resource and dialog id.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;


namespace Hwp.Dlg
{
    sealed class ProtectTrackChangeDlg : Dialog
    {
        public ProtectTrackChangeDlg(Engine engine) :
            base(engine, "hwp_change_protect_trackchange_dlg.xml", "ProtectTrackChangeDlg")
        {
        }
    }
}
