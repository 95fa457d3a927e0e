/*
 * Hyperlink revision dialog loaded from XML. It blocks one list call on the category combo and
 * gives the object tree its icon set when that control is initialised.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    sealed class RevisionHyperlinkDlg : Dialog
    {
        public RevisionHyperlinkDlg(Engine engine) :
            base(engine, "hwp_revision_hyperlink_dlg.xml", "RevisionHyperlinkDlg")
        {
            // AddString calls on the category combo are forbidden, so that control's items cannot
            // be added that way.
            AddForbiddenMethod("IDC_HYPERLINK_CATEGORY", "AddString");
        }

        /// <summary>
        /// Reacts only to IDC_OBJECT_TREE; every other view is left to default initialisation, and
        /// this override does not call the base. The three entries carry no text, only images, in a
        /// fixed order.
        /// </summary>
        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            if (view.Id == "IDC_OBJECT_TREE")
            {
                XTreeView xTreeView = view as XTreeView;

                if (xTreeView != null)
                {
                    DataSource dataSource = new DataSource(Engine);

                    dataSource.Add(new Data(string.Empty, Engine.ImageManager.GetImage("sm_url_folder_close.png")));//Group.
                    dataSource.Add(new Data(string.Empty, Engine.ImageManager.GetImage("sm_opendlg.png")));//OpenFile.
                    dataSource.Add(new Data(string.Empty, Engine.ImageManager.GetImage("sm_url_file.png")));//File.

                    xTreeView.DataSource = dataSource;
                }
            }
        }
    }
}
