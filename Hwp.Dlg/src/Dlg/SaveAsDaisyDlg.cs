/*
 * Declares a save-as dialog whose fields and behaviour come entirely from its XML layout.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    sealed class SaveAsDaisyDlg : Dialog
    {
        public SaveAsDaisyDlg(Engine engine) :
            base(engine, "hwp_save_as_daisy_dlg.xml", "SaveAsDaisyDlg")
        {
        }
    }
}
