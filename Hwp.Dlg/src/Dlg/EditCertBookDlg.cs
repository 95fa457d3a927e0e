/*
 * Loads the certificate import dialog and gives its certificate list a data source of two images
 * with empty text.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    /// <summary>
    /// 공인인증서 가져오기 대화 상자.
    /// </summary>
    internal sealed class EditCertBookDlg : Hwp.XControl.Dialog
    {
        public EditCertBookDlg(Engine engine) : base(engine, "hwp_edit_cert_book_dlg.xml", "EditCertBookDlg")
        {
        }

        protected override void OnInitControl(View view)
        {
            if (view.Id == "IDC_LIST_CERT_INFO")
            {
                DataSource dataSource = new DataSource(Engine);
                // Entries are added in order, with sm_cert at position 0 and sm_expiration_cert at
                // position 1.
                dataSource.Add(new Data("", Engine.ImageManager.GetImage("sm_cert")));
                dataSource.Add(new Data("", Engine.ImageManager.GetImage("sm_expiration_cert")));
                this.SetControlDataSource(view.Id, dataSource);
            }
        }
    }
}
