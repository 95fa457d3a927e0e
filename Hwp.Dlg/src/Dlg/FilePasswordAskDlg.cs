namespace Hwp.Dlg
{
    /// <summary>
    /// 문서 읽기 암호 대화 상자.
    /// </summary>
    internal sealed class FilePasswordAskDlg : Hwp.XControl.Dialog
    {
		/// <summary>
		/// Prompts for the password needed to open a document.
		/// </summary>
		public FilePasswordAskDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_file_password_ask_dlg.xml", "FilePasswordAskDlg")
        {
        }
    }
}
