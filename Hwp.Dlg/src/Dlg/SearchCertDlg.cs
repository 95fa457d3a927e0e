/*
 * Public dialog built from hwp_search_cert_dlg.xml with id SearchCertDlg and nothing added.
 */
using Talretec.Controls;

namespace Hwp.Dlg
{
    public class SearchCertDlg : Hwp.XControl.Dialog 
    {
        public SearchCertDlg(Engine engine) : base(engine, "hwp_search_cert_dlg.xml", "SearchCertDlg")
        {
        }
    }
}
