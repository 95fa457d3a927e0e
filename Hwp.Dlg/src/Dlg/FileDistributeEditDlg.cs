namespace Hwp.Dlg
{
    /// <summary>
    /// 문서배포용 암호 만들기 대화 상자.
    /// </summary>
    internal sealed class FileDistributeEditDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// Dialog for creating a distribution password.
        /// </summary>
        public FileDistributeEditDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_file_distribute_edit_dlg.xml", "FileDistributeEditDlg")
        {
        }
    }
}
