using Talretec.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Document information of the presentation viewer (summary, dates and statistics).
    /// </summary>
    public class DocInfoDlg_MelvaNor : DocInfoDlgBase
    {
        public DocInfoDlg_MelvaNor(Engine engine)
            : base(engine, "common_docinfo_dlg_melvanor.xml")
        {
        }
    }
}
