/*
 * Section settings dialog loaded from XML that forbids AddString on four of its combo boxes.
 */
namespace Hwp.Dlg
{
    sealed class SectionDlg : Hwp.XControl.Dialog
    {
        public SectionDlg(Talretec.Controls.Engine engine) :
            base(engine, "hwp_section_dlg.xml", "SectionDlg")
        {
            // The start-page number combo and the picture, table and equation numbering combos all
            // refuse AddString.
            AddForbiddenMethod("IDC_COMBO_STARTPAGE_NUMBER", "AddString");
            AddForbiddenMethod("IDC_COMBO_NUMBER_PICTURE", "AddString");
            AddForbiddenMethod("IDC_COMBO_NUMBER_TABLE", "AddString");
            AddForbiddenMethod("IDC_COMBO_NUMBER_EQUATION", "AddString");
        }
    }
}
