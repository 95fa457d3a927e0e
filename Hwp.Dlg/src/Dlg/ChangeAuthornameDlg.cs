namespace Hwp.Dlg
{
    /// <summary>
    /// 지은이 교체를 위한 다이얼로그
    /// </summary>
    internal sealed class ChangeAuthornameDlg : XControl.Dialog
    {
        /// <summary>
        /// Behaviour comes entirely from the layout file and the base dialog.
        /// </summary>
        public ChangeAuthornameDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_change_author_name_dlg.xml", "ChangeAuthornameDlg")
        {
        }
    }
}
