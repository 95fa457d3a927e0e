using Talretec.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Document information of the word processor (summary, dates and statistics).
    /// </summary>
    public class DocInfoDlg_Hword : DocInfoDlgBase
    {
        public DocInfoDlg_Hword(Engine engine)
            : base(engine, "common_docinfo_dlg_hword.xml")
        {
        }
    }
}
