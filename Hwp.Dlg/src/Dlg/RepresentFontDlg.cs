/*
 * Font dialog whose constructor only binds its XML layout. Whenever one of the seven
 * IDC_COMBO_FONT_ combos is initialized, it gets a new data source drawing items from
 * dlg_font_type.png at width 15 and height 14. Other controls get no data source from this method.
 */
using Talretec.Controls;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    internal sealed class RepresentFontDlg : Dialog
    {
        public RepresentFontDlg(Engine engine)
            : base(engine, "hwp_represent_font_dlg.xml", "RepresentFontDlg")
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
                // Each matching combo receives its own new DataSource instance.
                DataSource ds = new DataSource(Engine);
                ds.ImageSource = "dlg_font_type.png";
                ds.ItemHeight = 14;
                ds.ItemWidth = 15;
                SetControlDataSource(view.Id, ds);
            }
        }
    }
}
