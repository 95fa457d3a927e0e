using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Shows in full which usage data is collected and how it is used (opened from the usage
    /// data consent and from the options).
    /// </summary>
    public class MoreViewDlg : Dialog
    {
        public MoreViewDlg(Engine engine)
            : base(engine, "common_usability_data_more_dlg.xml")
        {
        }

        /// <summary>
        /// The text comes from the string table; the layout's own text stays when the table has
        /// none.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Edit text = Find("IDC_MoreViewText") as Edit;
            if (text == null)
            {
                return;
            }

            string contents = Engine.StringManager.GetString("IDS_UsabilityDataContents", ContainerType.Dialog, false);
            if (string.IsNullOrEmpty(contents) == false)
            {
                text.Text = contents;
            }
        }
    }
}
