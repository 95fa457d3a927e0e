/*
 * Font modify dialog built from hwp_represent_font_modify_dlg.xml. Each of its seven
 * IDC_COMBO_FONT_ combos gets a separate data source on init, drawing from dlg_font_type.png with
 * items 15 wide and 14 high. Any other control id is left to the base behavior.
 */
using Talretec.Controls;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    internal sealed class RepresentFontModifyDlg : Dialog
    {
        public RepresentFontModifyDlg(Engine engine)
            : base(engine, "hwp_represent_font_modify_dlg.xml", "RepresentFontModifyDlg")
        {
        }

        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            if (view.Id == "IDC_COMBO_FONT_KOR" ||
                view.Id == "IDC_COMBO_FONT_ENG" ||
                view.Id == "IDC_COMBO_FONT_HANJA" ||
                view.Id == "IDC_COMBO_FONT_JPN" ||
                view.Id == "IDC_COMBO_FONT_ETC" ||
                view.Id == "IDC_COMBO_FONT_SPECIAL" ||
                view.Id == "IDC_COMBO_FONT_USER")
            {
                // A new DataSource is built per combo, so no two combos share one instance.
                DataSource ds = new DataSource(Engine);
                ds.ImageSource = "dlg_font_type.png";
                ds.ItemHeight = 14;
                ds.ItemWidth = 15;
                SetControlDataSource(view.Id, ds);
            }
        }
    }
}
