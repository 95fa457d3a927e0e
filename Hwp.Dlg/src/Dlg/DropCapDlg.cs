/*
 * Sets up the drop-cap dialog: button grouping and a forbidden method at construction, then an
 * image-based data source for the face-name control when the controls initialize.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hwp.XControl;

namespace Hwp.Dlg
{
    /// <summary>
    /// 문단 첫 글자 장식 대화 상자.
    /// </summary>
    internal sealed class DropCapDlg : Hwp.XControl.Dialog
    {
        public DropCapDlg(Engine engine) : base(engine, "hwp_dropcap_dlg.xml", "DropCapDlg")
        {
            AddForbiddenMethod("IDC_DROPCAP_LINEWEIGHT", "InsertItem");
            // The four template buttons share group number 1.
            AddGroupButton("IDC_DROPCAP_TEMPLATE1", 1);
            AddGroupButton("IDC_DROPCAP_TEMPLATE2", 1);
            AddGroupButton("IDC_DROPCAP_TEMPLATE3", 1);
            AddGroupButton("IDC_DROPCAP_TEMPLATE4", 1);
        }

        protected override void OnInitControl(View view)
        {
            // Only IDC_DROPCAP_FACENAME gets a data source; other views get no extra setup here.
            if (view.Id == "IDC_DROPCAP_FACENAME")
            {
                DataSource dataSource = new DataSource(Engine);
                // Items come from dlg_font_type.png, with an item width of 15 and a height of 14.
                dataSource.ImageSource = "dlg_font_type.png";
                dataSource.ItemHeight = 14;
                dataSource.ItemWidth = 15;
                this.SetControlDataSource(view.Id, dataSource);
            }
        }
    }
}
