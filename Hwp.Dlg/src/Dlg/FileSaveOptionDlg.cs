namespace Hwp.Dlg
{
    /// <summary>
    /// 저장 옵션 대화 상자.
    /// </summary>
    internal sealed class FileSaveOptionDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// Save options, using its own layout.
        /// </summary>
        public FileSaveOptionDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_file_save_option_dlg.xml", "FileSaveOptionDlg")
        {
        }
    }
}
