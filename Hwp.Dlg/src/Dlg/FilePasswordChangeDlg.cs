namespace Hwp.Dlg
{
    /// <summary>
    /// 문서 암호 바꾸기 대화 상자.
    /// </summary>
    internal sealed class FilePasswordChangeDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// Layout for changing the document password.
        /// </summary>
        public FilePasswordChangeDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_file_password_change_dlg.xml", "FilePasswordChangeDlg")
        {
        }
    }
}
