namespace Hwp.Dlg
{
    /// <summary>
    /// 그림 내보내기 대화 상자.
    /// </summary>
    internal sealed class DocImgExportDlg : XControl.Dialog
    {
        /// <summary>
        /// Layout from the image options XML resource.
        /// </summary>
        public DocImgExportDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_docimg_option_dlg.xml", "DocImgExportDlg")
        {
        }
    }
}
