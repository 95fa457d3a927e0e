/*
 * Creates a dialog from common_private_info_password_setting_dlg_hwp.xml under the id
 * PrivateInfoPasswordSettingDlg, adding nothing to the base Dialog.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class PrivateInfoPasswordSettingDlg : Hwp.XControl.Dialog
    {
        public PrivateInfoPasswordSettingDlg(Engine engine) : base(engine, "common_private_info_password_setting_dlg_hwp.xml", "PrivateInfoPasswordSettingDlg")
        {
        }
    }
}
