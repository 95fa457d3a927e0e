/*
 * Creates a dialog from common_wpassword_ask_dlg_hwp.xml under the id HwpWPasswordAskDlg, adding
 * nothing to the base Dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class HwpWPasswordAskDlg : Hwp.XControl.Dialog
    {
        public HwpWPasswordAskDlg(Engine engine) : base(engine, "common_wpassword_ask_dlg_hwp.xml", "HwpWPasswordAskDlg")
        {
        }
    }
}
