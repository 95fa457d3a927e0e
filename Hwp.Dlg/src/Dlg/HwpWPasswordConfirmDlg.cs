/*
 * Password confirmation dialog with no logic of its own, built by the base class from a layout
 * file and a dialog name.
 */
using Talretec.Controls;
using Hwp.XControl;
namespace Hwp.Dlg
{
    sealed class HwpWPasswordConfirmDlg : Dialog
    {
        public HwpWPasswordConfirmDlg(Engine engine)
            : base(engine, "common_wpassword_confirm_dlg_hwp.xml", "HwpWPasswordConfirmDlg")
        {
        }
    }
}
