/*
 * Dialog loaded from hwp_cert_drm_dlg.xml. Its only custom step comes when the sender or receiver
 * certificate list view is initialized: that list gets a data source of two captionless entries
 * carrying the sm_cert and sm_expiration_cert images.
 */
using Controls = Talretec.Controls;
using Talretec.Controls;
using BriraTor;
using XControl = Hwp.XControl;

namespace Hwp.Dlg
{
    public class CertDrmDlg : XControl.Dialog
    {
        public CertDrmDlg(Engine engine)
            : base(engine, "hwp_cert_drm_dlg.xml", "CertDrmDlg")
        {
        }

        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            if (view.Id == "IDC_LIST_SENDER_CERT_INFO" || view.Id == "IDC_LIST_RECEIVER_CERT_INFO")
            {
                DataSource dataSource = new DataSource(Engine);
                dataSource.Add(new Data("", Engine.ImageManager.GetImage("sm_cert")));
                dataSource.Add(new Data("", Engine.ImageManager.GetImage("sm_expiration_cert")));
                SetControlDataSource(view.Id, dataSource);
            }
        }
    }
}
