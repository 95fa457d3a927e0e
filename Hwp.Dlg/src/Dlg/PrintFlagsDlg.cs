/*
 * Dialog that only pairs the base class with common_print_flags_dlg_hwp.xml and the name
 * PrintFlagsDlg.
 */
using Talretec.Controls;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    internal sealed class PrintFlagsDlg : Dialog
    {
        public PrintFlagsDlg(Engine engine)
            : base(engine, "common_print_flags_dlg_hwp.xml", "PrintFlagsDlg")
        {
        }
    }
}
