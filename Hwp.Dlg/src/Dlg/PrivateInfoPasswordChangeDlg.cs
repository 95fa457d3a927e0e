/*
 * Creates a dialog from common_private_info_password_change_dlg_hwp.xml under the id
 * PrivateInfoPasswordChangeDlg, adding nothing to the base Dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class PrivateInfoPasswordChangeDlg : Hwp.XControl.Dialog
    {
        public PrivateInfoPasswordChangeDlg(Engine engine) : base(engine, "common_private_info_password_change_dlg_hwp.xml", "PrivateInfoPasswordChangeDlg")
        {
        }
    }
}
