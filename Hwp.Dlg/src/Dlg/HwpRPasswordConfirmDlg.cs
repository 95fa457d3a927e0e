/*
 * Creates a dialog from common_rpassword_confirm_dlg_hwp.xml under the id HwpRPasswordConfirmDlg,
 * adding nothing to the base Dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class HwpRPasswordConfirmDlg : Hwp.XControl.Dialog
    {
        public HwpRPasswordConfirmDlg(Engine engine) : base(engine, "common_rpassword_confirm_dlg_hwp.xml", "HwpRPasswordConfirmDlg")
        {
        }
    }
}
