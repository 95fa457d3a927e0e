namespace Hwp.Dlg
{
    /// <summary>
    /// 문서 비교 대화 상자.
    /// </summary>
    internal sealed class FileDiffDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// Comparison dialog using the file diff layout.
        /// </summary>
        public FileDiffDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_file_diff_dlg.xml", "FileDiffDlg")
        {
        }
    }
}
