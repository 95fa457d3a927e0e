/*
 * Dialog that only pairs the base class with common_print_headnote_footnote_dlg_hwp.xml and the
 * name PrintHeadNoteFootNoteDlg.
 */
using Talretec.Controls;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    internal sealed class PrintHeadNoteFootNoteDlg : Dialog
    {
        public PrintHeadNoteFootNoteDlg(Engine engine)
            : base(engine, "common_print_headnote_footnote_dlg_hwp.xml", "PrintHeadNoteFootNoteDlg")
        {
        }
    }
}
