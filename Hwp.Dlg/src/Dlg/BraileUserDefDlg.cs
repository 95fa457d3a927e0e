/*
 * Binds the base dialog to hwp_braille_userdef_dlg.xml under the name BraileUserDefDlg and adds no
 * behavior of its own.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    internal sealed class BraileUserDefDlg : Dialog
    {
        public BraileUserDefDlg(Engine engine)
            : base(engine, "hwp_braille_userdef_dlg.xml", "BraileUserDefDlg")
        {
        }
    }
}
