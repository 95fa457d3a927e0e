/*
 * Creates a dialog from common_rpassword_ask_dlg_hwp.xml under the id HwpRPasswordAskDlg, adding
 * nothing to the base Dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class HwpRPasswordAskDlg : Hwp.XControl.Dialog
    {
                public HwpRPasswordAskDlg(Engine engine) : base(engine, "common_rpassword_ask_dlg_hwp.xml", "HwpRPasswordAskDlg")
        {
        }
    }
}
