namespace Hwp.Dlg
{
    /// <summary>
    /// 문서배포용 암호 대화 상자.
    /// </summary>
    internal sealed class FileDistributeDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// Layout for the distribution password dialog.
        /// </summary>
        public FileDistributeDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_file_distribute_dlg.xml", "FileDistributeDlg")
        {
        }
    }
}
