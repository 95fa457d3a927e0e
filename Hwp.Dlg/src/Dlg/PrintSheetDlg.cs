/*
 * Print dialog built from common_print_dlg_hwp.xml. The constructor forbids AddString on the
 * watermark page's picture fill-type combo and collapses eleven controls on the print option page.
 * During control init, the watermark font combo gets an image-strip data source. During focus
 * init, focus moves to the print list on the base page. Control ids name their page before a
 * double colon, as in PrintOptionPage::IDC_PRINT_MEMO.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    internal sealed class PrintSheetDlg : Dialog
    {
        public PrintSheetDlg(Engine engine)
            : base(engine, "common_print_dlg_hwp.xml", "PrintSheetDlg")
        {
            // The forbidden method is given as a pair: the control id first, then the method name.
            AddForbiddenMethod("PrintWatermarkPage::IDC_COMBO_PICTURE_FILLTYPE", "AddString");

            AddVisibilityCollapseControl("PrintOptionPage::IDC_PRINT_DRAW_OBJ");
            AddVisibilityCollapseControl("PrintOptionPage::IDC_PRINT_IMAGE");
            AddVisibilityCollapseControl("PrintOptionPage::IDC_PRINT_FORM_OBJECT");
            AddVisibilityCollapseControl("PrintOptionPage::IDC_PRINT_CLICK_HERE");
            AddVisibilityCollapseControl("PrintOptionPage::IDC_PRINT_MARKPEN");
            AddVisibilityCollapseControl("PrintOptionPage::IDC_PRINT_REVISION");
            AddVisibilityCollapseControl("PrintOptionPage::IDC_PRINT_MEMO");
            AddVisibilityCollapseControl("PrintOptionPage::IDC_PRINT_MEMO_CONTENTS");
            AddVisibilityCollapseControl("PrintOptionPage::IDC_PRINT_CROP_MARK");
            AddVisibilityCollapseControl("PrintOptionPage::IDC_PRINT_BARCODE");
            AddVisibilityCollapseControl("PrintOptionPage::IDC_PRINT_PRONOUNCE");
        }

        /// <summary>
        /// Only PrintWatermarkPage::IDC_FACENAME gets a data source here; every other control keeps
        /// what the base gives it.
        /// </summary>
        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            if (view.Id == "PrintWatermarkPage::IDC_FACENAME")
            {
                DataSource ds = new DataSource(Engine);
                // Items come from dlg_font_type.png at 15 wide and 14 high, the same settings the
                // representative font dialogs use.
                ds.ImageSource = "dlg_font_type.png";
                ds.ItemHeight = 14;
                ds.ItemWidth = 15;
                SetControlDataSource(view.Id, ds);
            }
        }

        /// <summary>
        /// Base focus handling runs first. The print list then takes focus only if it is found as a
        /// List widget; otherwise focus stays where the base put it.
        /// </summary>
        protected override void OnInitFocus()
        {
            base.OnInitFocus();

            Talretec.Controls.Widgets.List list = null;

            list = this.Find("PrintBasePage::IDC_PRINT_LIST", true) as Talretec.Controls.Widgets.List;

            if (list != null)
            {
                list.Focus();
            }
        }
    }
}
