/*
 * Text import dialog that registers every control for collapsing and gives the font-type control
 * an image strip. Before each update it shows or hides the preview group and its edit box,
 * depending on the keep-align check box.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hwp.XControl;

namespace Hwp.Dlg
{
    internal sealed class TextImportDlg : Hwp.XControl.Dialog
    {
        public TextImportDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_text_code_dlg.xml", "TextImportDlg")
        {
            // AllControls is passed here instead of a list of ids.
            AddVisibilityCollapseControl(AllControls);
        }

        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            if (view.Id == "IDC_FONTTYPE")
            {
                DataSource data = new DataSource(Engine);
                data.ImageSource = "dlg_font_type.png";
                // The font-type strip is cut into 15 by 14 cells, unlike the 16 by 16 strips used
                // elsewhere.
                data.ItemHeight = 14;
                data.ItemWidth = 15;
                SetControlDataSource(view.Id, data);
            }
        }

        public override void Update(int flag)
        {
            Check keepAlign = Find("IDC_KEEPALIGN", true) as Check;
            RichEdit previewEdit = Find("IDC_EDIT_PREVIEW", true) as RichEdit;
            GroupBox previewGroup = Find("PREVGROUP", true) as GroupBox;

            // The preview is collapsed when the keep-align check box exists and has been laid out
            // with a positive height. It is shown when the check box is missing or has zero
            // height.
            if (keepAlign != null && keepAlign.ActualHeight > 0)
            {
                if (previewGroup != null)
                {
                    previewGroup.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                }

                if (previewEdit != null)
                {
                    previewEdit.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
                }
            }
            else 
            {
                if (previewGroup != null)
                {
                    previewGroup.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                }

                if (previewEdit != null)
                {
                    previewEdit.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
                }
            }

            // The size is recomputed after the visibility change and before base.Update, so the
            // update works with the new layout.
            UpdateSize();
            base.Update(flag);
        }
    }
}
