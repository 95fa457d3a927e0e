/*
 * Defines the dialogs for managing, adding or editing, importing or exporting, creating, copying,
 * picking templates for and substituting paragraph styles. Each class passes its layout XML file
 * and dialog name to the Hwp.XControl.Dialog base and adds only small overrides. Some overrides
 * pick a help page from the caption after base initialization. Others give list or tree controls
 * an image source when a control with a known id is initialized.
 */
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hwp.XControl;

namespace Hwp.Dlg
{
    internal sealed class FormatStyleDlg : Hwp.XControl.Dialog
    {
        public FormatStyleDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_formatstyle_dlg.xml", "FormatStyleDlg")
        {
        }
    }

    internal sealed class AddEditFormatStyleDlg : Hwp.XControl.Dialog
    {
        public AddEditFormatStyleDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_addeditstyle_dlg.xml", "AddEditFormatStyleDlg")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // The caption is compared with the localized string, so the help path changes only
            // when the caption was set from that same resource. Otherwise whatever help the base
            // set stays.
            if (Caption == Engine.StringManager.GetString("IDS_AddStyleDlg"))
            {
                Help = "/format/style/style(new).htm";
            }
        }

    }

    internal sealed class ImportExportFormatStyleDlg : Hwp.XControl.Dialog
    {
        public ImportExportFormatStyleDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_importstyle_dlg.xml", "ImportExportFormatStyleDlg")
        {
            // The file-name label, combo and browse button are registered by id with
            // AddCloneControl. They are the only controls registered this way here.
            AddCloneControl("IDC_STATIC_TITLE_FILENAME");
            AddCloneControl("IDC_COMBO_STYLE_FILENAME");
            AddCloneControl("IDC_BTN_STYLE_BROWSEFILE");
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            if (Caption == Engine.StringManager.GetString("IDS_ExportStyle"))
            {
                Help = "/format/style/style(new_style).htm";
            }
        }

        /// <summary>
        /// The source and target lists share the same style-type image strip, cut into 16 by 16
        /// cells. Other control ids get no data source here.
        /// </summary>
        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            if (view.Id == "IDC_LIST_STYLE_SOURCE" || view.Id == "IDC_LIST_STYLE_TARGET")
            {
                DataSource data = new DataSource(Engine);
                data.ImageSource = "dlg_style_type.png";
                data.ItemHeight = 16;
                data.ItemWidth = 16;

                SetControlDataSource(view.Id, data);
            }
        }
    }

    internal sealed class NewFormatStyleDlg : Hwp.XControl.Dialog
    {
        public NewFormatStyleDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_styleexportnew_dlg.xml", "NewFormatStyleDlg")
        {
        }
    }

    internal sealed class FormatStyleConfirmCopyDlg : Hwp.XControl.Dialog
    {
        public FormatStyleConfirmCopyDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_style_confirm_copyall_dlg.xml", "FormatStyleConfirmCopyDlg")
        {
        }
   }

    internal sealed class FormatStyleTemplateDlg : Hwp.XControl.Dialog
    {
        public FormatStyleTemplateDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_styletemplates_dlg.xml", "FormatStyleTemplateDlg")
        {
        }

        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            if (view.Id == "IDC_TREE_STYLE")
            {
                XTreeView tree = view as XTreeView;
                if (tree != null)
                {
                    DataSource data = new DataSource(Engine);
                    // The order of these Add calls fixes each image's position in the source:
                    // file, closed folder, then the third image. The empty text means each entry
                    // carries only an image.
                    data.Add(new Data("", Engine.ImageManager.GetImage("sm_url_file.png")));
                    data.Add(new Data("", Engine.ImageManager.GetImage("sm_url_folder_close.png")));
                    data.Add(new Data("", Engine.ImageManager.GetImage("sm_opendlg.png")));
                    tree.DataSource = data;
                }
            }
        }
    }

    internal sealed class FormatStyleSubstDlg : Hwp.XControl.Dialog
    {
        public FormatStyleSubstDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_style_subst_dlg.xml", "FormatStyleSubstDlg")
        {
        }

        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            // The style list gets the same image strip and 16 by 16 cell size as the import/export
            // lists.
            if (view.Id == "IDC_LIST_STYLE_STYLES")
            {
                DataSource data = new DataSource(Engine);
                data.ImageSource = "dlg_style_type.png";
                data.ItemHeight = 16;
                data.ItemWidth = 16;

                SetControlDataSource(view.Id, data);
            }
        }
    }
}
