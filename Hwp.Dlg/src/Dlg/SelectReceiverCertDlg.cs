/*
 * Public dialog from hwp_select_receiver_cert_dlg.xml whose OnInitControl gives only IDC_CERT_LIST
 * a data source of two images.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    public class SelectReceiverCertDlg : Hwp.XControl.Dialog 
    {
        public SelectReceiverCertDlg(Engine engine) : base(engine, "hwp_select_receiver_cert_dlg.xml", "SelectReceiverCertDlg")
        {
        }

        protected override void OnInitControl(View view)
        {
            switch (view.Id)
            {
                case "IDC_CERT_LIST":
                    {
                        DataSource data = new DataSource(Engine);

                        // Two entries are added in order, each with empty text and an image:
                        // sm_cert first, then sm_expiration_cert; swapping the lines swaps their
                        // order in the source.
                        data.Add(new Data("", (Image)Engine.ImageManager.GetImage("sm_cert")));
                        data.Add(new Data("", (Image)Engine.ImageManager.GetImage("sm_expiration_cert")));

                        SetControlDataSource(view.Id, data);
                        break;
                    }
            }
        }
    }
}
