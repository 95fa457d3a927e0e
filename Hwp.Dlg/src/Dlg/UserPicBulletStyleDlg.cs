/*
 * Picture bullet style dialog with no logic of its own, created by the base class from its layout
 * file and its dialog name.
 */
using Talretec.Controls;
using Hwp.XControl;
namespace Hwp.Dlg
{
    sealed class UserPicBulletStyleDlg : Dialog
    {
        //------------------------------------------------------------------------------------------
        public UserPicBulletStyleDlg(Engine engine)
            : base(engine, "hwp_user_pic_bullet_shape_dlg.xml", "UserPicBulletStyleDlg")
        {
        }
    }
}
