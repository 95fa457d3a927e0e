/*
 * Dialog that only pairs the base class with common_printing_dlg_hwp.xml and the name PrintingDlg.
 */
using Talretec.Controls;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    internal sealed class PrintingDlg : Dialog
    {
        public PrintingDlg(Engine engine)
            : base(engine, "common_printing_dlg_hwp.xml", "PrintingDlg")
        {
        }
    }
}
