/*
 * Creates a dialog from hwp_rotate_angle_dlg.xml under the id RotateAngleDlg with no added
 * behaviour.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    internal sealed class RotateAngleDlg : Hwp.XControl.Dialog 
    {
        public RotateAngleDlg(Engine engine) : base(engine, "hwp_rotate_angle_dlg.xml", "RotateAngleDlg")
        {
        }
    }
}
