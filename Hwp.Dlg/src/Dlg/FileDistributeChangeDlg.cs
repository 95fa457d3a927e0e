namespace Hwp.Dlg
{
    /// <summary>
    /// 문서배포용 암호 바꾸기 대화 상자.
    /// </summary>
    internal sealed class FileDistributeChangeDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// Dialog for changing the distribution password.
        /// </summary>
        public FileDistributeChangeDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_file_distribute_change_dlg.xml", "FileDistributeChangeDlg")
        {
        }
    }
}
