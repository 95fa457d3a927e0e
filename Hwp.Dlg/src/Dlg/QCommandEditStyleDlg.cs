/*
 * Builds the quick-command style edit dialog from common_quick_command_edit_style_dlg_hwp.xml;
 * OnInitControl gives the style list a data source using dlg_style_type.png with 16 by 16 items.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class QCommandEditStyleDlg : Hwp.XControl.Dialog 
    {
        public QCommandEditStyleDlg(Engine engine) : base(engine, "common_quick_command_edit_style_dlg_hwp.xml", "QCommandEditStyleDlg")
        {
        }

        protected override void OnInitControl(View view)
        {
            switch (view.Id)
            {
                // Matches the unprefixed IDC_LIST_STYLES id, whereas QCommandAddDlg matches a
                // page-prefixed one.
                case "IDC_LIST_STYLES":
                    {
                        DataSource data = new DataSource(Engine);
                        data.ImageSource = "dlg_style_type.png";
                        data.ItemHeight = 16;
                        data.ItemWidth = 16;

                        SetControlDataSource(view.Id, data);
                        break;
                    }
            }
        }
    }
}
