/*
 * Builds the quick-command add dialog from common_quick_command_add_dlg_hwp.xml; OnInitControl
 * attaches to the style list a data source using dlg_style_type.png with 16 by 16 items and leaves
 * all other views alone.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class QCommandAddDlg : Hwp.XControl.Dialog 
    {
        public QCommandAddDlg(Engine engine) : base(engine, "common_quick_command_add_dlg_hwp.xml", "QCommandAddDlg")
        {
        }

        protected override void OnInitControl(View view)
        {
            switch (view.Id)
            {
                // The id carries the QCommandAddStyleDlg:: page prefix, so only the style list on
                // that page matches.
                case "QCommandAddStyleDlg::IDC_LIST_STYLES":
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
