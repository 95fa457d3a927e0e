/*
 * PDF save-options dialog built from hwp_save_pdf_option_dlg.xml. Its constructor puts all six
 * IDC_PRINT_RANGE_ buttons, from ALL through CUSTOM, into one button group, number 1.
 */
using Talretec.Controls;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    public class SavePdfOptionDlg : Dialog
    {
        public SavePdfOptionDlg(Engine engine)
            : base(engine, "hwp_save_pdf_option_dlg.xml", "SavePdfOptionDlg")
        {
            AddGroupButton("IDC_PRINT_RANGE_ALL", 1);
            AddGroupButton("IDC_PRINT_RANGE_CURRENT_PAGE", 1);
            AddGroupButton("IDC_PRINT_RANGE_CURRENT_SECTION", 1);
            AddGroupButton("IDC_PRINT_RANGE_FROM_HERE", 1);
            AddGroupButton("IDC_PRINT_RANGE_TO_HERE", 1);
            AddGroupButton("IDC_PRINT_RANGE_CUSTOM", 1);
        }
    }
}
