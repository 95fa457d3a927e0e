/*
 * User bullet style dialog with no behavior of its own, built by the base class from a layout file
 * and a dialog name.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    sealed class UserBulletStyleDlg : Dialog
    {
        //------------------------------------------------------------------------------------------
        public UserBulletStyleDlg(Engine engine)
            : base(engine, "hwp_user_bullet_shape_dlg.xml", "UserBulletStyleDlg")
        {
        }
    }
}
