/*
 * Creates a dialog from common_rw_password_change_dlg_hwp.xml under the id HwpRWPasswordChangeDlg,
 * adding nothing to the base Dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class HwpRWPasswordChangeDlg : Hwp.XControl.Dialog
    {
        public HwpRWPasswordChangeDlg(Engine engine) : base(engine, "common_rw_password_change_dlg_hwp.xml", "HwpRWPasswordChangeDlg")
        {
        }
    }
}
