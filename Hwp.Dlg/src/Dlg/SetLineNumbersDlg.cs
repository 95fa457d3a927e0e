/*
 * Declares the line-numbers dialog, driven only by its XML layout.
 */
using Talretec.Controls;

namespace Hwp.Dlg
{
    sealed class SetLineNumbersDlg : Hwp.XControl.Dialog
    {
        public SetLineNumbersDlg(Engine engine) :
            base(engine, "hwp_set_line_numbers_dlg.xml", "SetLineNumbersDlg")
        {
        }
    }
}
