/*
 * Creates a dialog from hwp_shear_dlg.xml under the id ShearDlg, adding nothing.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    internal sealed class ShearDlg : Hwp.XControl.Dialog 
    {
        public ShearDlg(Engine engine) : base(engine, "hwp_shear_dlg.xml", "ShearDlg")
        {
        }
    }
}
