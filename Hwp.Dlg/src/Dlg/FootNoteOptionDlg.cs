/*
 * Registers InsertItem as a forbidden method on the line-width combo of both the footnote page and
 * the endnote page, each addressed as Page::Control.
 */
namespace Hwp.Dlg
{
    /// <summary>
    /// 각주/미주 모양 대화 상자.
    /// </summary>
    internal sealed class FootNoteOptionDlg : Hwp.XControl.Dialog
    {
        public FootNoteOptionDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_sheet_footnote_option_dlg.xml", "FootNoteOptionDlg")
        {
            AddForbiddenMethod("NoteFootnoteOptionDlg::IDC_COMBO_LINE_WIDTH", "InsertItem");
            AddForbiddenMethod("NoteEndnoteOptionDlg::IDC_COMBO_LINE_WIDTH", "InsertItem");
        }
    }
}
