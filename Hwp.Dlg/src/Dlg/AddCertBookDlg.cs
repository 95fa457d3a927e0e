/*
 * Builds a dialog from hwp_add_cert_book_dlg.xml under the name AddCertBookDlg. When
 * IDC_LIST_CERT_INFO is initialized, it gets a data source of two entries, each with empty text
 * and an image from the engine's image manager.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    internal sealed class AddCertBookDlg : Dialog
    {
        public AddCertBookDlg(Engine engine)
            : base(engine, "hwp_add_cert_book_dlg.xml", "AddCertBookDlg")
        {            
        }
        
        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            if (view.Id == "IDC_LIST_CERT_INFO")
            {
                DataSource ds = new DataSource(Engine);
                // The order is fixed: sm_cert is the first entry and sm_expiration_cert the
                // second.
                ds.Add(new Data("", Engine.ImageManager.GetImage("sm_cert")));
                ds.Add(new Data("", Engine.ImageManager.GetImage("sm_expiration_cert")));
                SetControlDataSource(view.Id, ds);
            }
        }
    }
}
