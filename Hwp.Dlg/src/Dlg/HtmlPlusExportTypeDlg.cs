/*
 * Dialog whose constructor puts IDC_ENABLE_SAVE_PER_PAGE and IDC_DIALBLE_SAVE_PER_PAGE into the
 * same button group, number 1.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    internal sealed class HtmlPlusExportTypeDlg : Dialog
    {
        public HtmlPlusExportTypeDlg(Engine engine)
            : base(engine, "hwp_new_html_export_option.xml", "HtmlPlusExportTypeDlg")
        {
            AddGroupButton("IDC_ENABLE_SAVE_PER_PAGE", 1);
            AddGroupButton("IDC_DIALBLE_SAVE_PER_PAGE", 1);
        }
    }
}
