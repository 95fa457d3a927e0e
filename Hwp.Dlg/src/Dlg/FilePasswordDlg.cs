namespace Hwp.Dlg
{
    /// <summary>
    /// 문서 암호 대화 상자.
    /// </summary>
    internal sealed class FilePasswordDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// Layout for setting a document password.
        /// </summary>
        public FilePasswordDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_file_password_dlg.xml", "FilePasswordDlg")
        {
        }
    }
}
