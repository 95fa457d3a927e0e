/*
 * User information option dialog created from its layout XML and name, with no further setup.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hwp.XControl;
using Talretec.Foundation.UI;

namespace Hwp.Dlg
{
    internal sealed class UserInfoOptionDlg : Hwp.XControl.Dialog
    {
        public UserInfoOptionDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_user_info_option_dlg.xml", "UserInfoOptionDlg")
        {
        }
    }
}
