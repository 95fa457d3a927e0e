/*
 * Creates a dialog from common_private_info_password_ask_dlg_hwp.xml under the id
 * PrivateInfoPasswordAskDlg, adding nothing to the base Dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class PrivateInfoPasswordAskDlg : Hwp.XControl.Dialog
    {
        public PrivateInfoPasswordAskDlg(Engine engine) : base(engine, "common_private_info_password_ask_dlg_hwp.xml", "PrivateInfoPasswordAskDlg")
        {
        }
    }
}
