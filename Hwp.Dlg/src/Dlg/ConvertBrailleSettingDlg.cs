/*
 * Braille conversion settings dialog loaded from common_convert_braille_dlg_hwp.xml. Its only
 * custom step gives the IDC_JUMJA_CONVERT_FONTFACE combo an image-based source whose items are 15
 * by 14.
 */
using Hwp.XControl;
using Talretec.Controls;
using Talretec.Controls.Views;

namespace Hwp.Dlg
{
    sealed class ConvertBrailleSettingDlg : Hwp.XControl.Dialog
    {
        public ConvertBrailleSettingDlg(Engine engine)         : base( engine, "common_convert_braille_dlg_hwp.xml", "ConvertBrailleSettingDlg")
        {
        }

        protected override void OnInitControl(View view)
        {
            if (view.Id == "IDC_JUMJA_CONVERT_FONTFACE")
            {
                DataSource source = new DataSource(Engine);
                source.ImageSource = "dlg_font_type.png";
                source.ItemHeight = 14;
                source.ItemWidth = 15;
                SetControlDataSource(view.Id, source);
            }
        }
    }
}
