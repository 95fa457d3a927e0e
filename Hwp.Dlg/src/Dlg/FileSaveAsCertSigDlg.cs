/*
 * Loads the save-with-signature dialog, collapses its certificate download button, and gives the
 * personal certificate list a two-image data source.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    /// <summary>
    /// 객체에 서명한 보안인증서 파일로 저장하기 대화 상자.
    /// </summary>
    internal sealed class FileSaveAsCertSigDlg : Hwp.XControl.Dialog
    {
        public FileSaveAsCertSigDlg(Talretec.Controls.Engine engine) : base(engine, "hwp_file_save_as_cert_sig_dlg.xml", "FileSaveAsCertSigDlg")
        {
			AddVisibilityCollapseControl("IDC_BTN_CERT_DOWNLOAD");
        }

        protected override void OnInitControl(View view)
        {
            if (view.Id == "IDC_MY_CERT_LIST")
            {
                // Two entries with empty text are added in order: the sm_cert image first, then
                // sm_expiration_cert.
                DataSource dataSource = new DataSource(Engine);
                dataSource.Add(new Data("", Engine.ImageManager.GetImage("sm_cert")));
                dataSource.Add(new Data("", Engine.ImageManager.GetImage("sm_expiration_cert")));
                this.SetControlDataSource(view.Id, dataSource);
            }
        }
    }
}
