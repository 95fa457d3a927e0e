/*
 * Dialog loaded from hwp_cert_sig_validate_dlg.xml. When its receiver certificate list view is
 * initialized, it gets a data source with one captionless sm_cert image entry; other views are
 * left as the layout defines them.
 */
using Talretec.Controls;

namespace Hwp.Dlg
{
    internal sealed class CertSigValidateDlg : XControl.Dialog
    {
        public CertSigValidateDlg(Engine engine)
            : base(engine, "hwp_cert_sig_validate_dlg.xml", "CertSigValidateDlg")
        {
        }

        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            if (view.Id == "IDC_LIST_RECEIVER_CERT_INFO")
            {
                DataSource dataSource = new DataSource(Engine);
                dataSource.Add(new Data("", Engine.ImageManager.GetImage("sm_cert")));
                SetControlDataSource(view.Id, dataSource);
            }
        }
    }
}
