/*
 * Loads the certificate encryption dialog and gives its receiver certificate list a data source.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hwp.XControl;

namespace Hwp.Dlg
{
    /// <summary>
    /// 객체에 서명한 암호 파일로 저장하기 대화 상자.
    /// </summary>
    internal sealed class HwpFileSaveAsCertEncDlg : Hwp.XControl.Dialog
    {
        public HwpFileSaveAsCertEncDlg(Talretec.Controls.Engine engine) : base(engine, "common_encrypt_by_certificate_hwp.xml", "HwpFileSaveAsCertEncDlg")
        {
        }

        protected override void OnInitControl(View view)
        {
            if (view.Id == "IDC_LIST_RECEIVER_CERT_INFO")
            {
                DataSource dataSource = new DataSource(Engine);
                // The list gets a single entry, the sm_cert image with empty text; unlike the two
                // signing dialogs, it has no sm_expiration_cert entry.
                dataSource.Add(new Data("", Engine.ImageManager.GetImage("sm_cert")));
                this.SetControlDataSource(view.Id, dataSource);
            }
        }
    }
}
