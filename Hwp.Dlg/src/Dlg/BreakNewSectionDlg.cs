/*
 * Dialog that only pairs the base class with hwp_break_new_section_dlg.xml and its name.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    internal sealed class BreakNewSectionDlg : Dialog
    {
        public BreakNewSectionDlg(Engine engine)
            : base(engine, "hwp_break_new_section_dlg.xml", "BreakNewSectionDlg")
        {
        }
    }
}
