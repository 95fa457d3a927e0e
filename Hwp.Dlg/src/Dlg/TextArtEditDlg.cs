/*
 * Text art editing dialog that, during control initialization, attaches a custom image data source
 * to its font combo only.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    sealed class TextArtEditDlg : Dialog
    {
        //------------------------------------------------------------------------------------------
        public TextArtEditDlg(Engine engine)
            : base(engine, "hwp_text_art_edit.xml", "TextArtEditDlg")
        {
        }

        //------------------------------------------------------------------------------------------
        protected override void OnInitControl(View view)
        {
            // Only the font combo is matched here, and every other view is left untouched by this
            // override.
            if (view.Id == "IDC_COMBO_FONT")
            {
                // The data source uses dlg_font_type.png as its image, with an item height of 14
                // and a width of 15. It is then attached by the view's id.
                DataSource ds = new DataSource(Engine);
                ds.ImageSource = "dlg_font_type.png";
                ds.ItemHeight = 14;
                ds.ItemWidth = 15;
                SetControlDataSource(view.Id, ds);
            }
        }
    }
}
