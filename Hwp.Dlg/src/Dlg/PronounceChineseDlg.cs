/*
 * Builds the dialog from hwp_pronouncechinese_dlg.xml with the top and bottom radios in group 1.
 * OnInitControl gives only the font-name combo a data source whose ImageSource is
 * dlg_font_type.png; every other view id is left untouched.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views; 
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    internal sealed class PronounceChineseDlg : Hwp.XControl.Dialog 
    {
        public PronounceChineseDlg(Engine engine) : base(engine, "hwp_pronouncechinese_dlg.xml", "PronounceChineseDlg")
        {
            //-----------------------------------------------------------
            //UI Mapper : group_radio
            //-----------------------------------------------------------
            AddGroupButton("IDC_RADIO_TOP", 1);
            AddGroupButton("IDC_RADIO_BOTTOM", 1);
        }

        
        protected override void OnInitControl(View view)
        {
            switch (view.Id)
            {
                case "IDC_COMBO_FONTNAME":
                    {
                        DataSource data = new DataSource(Engine);
                        data.ImageSource = "dlg_font_type.png";
                        // Items are set 14 high and 15 wide before the source is handed to
                        // SetControlDataSource for the combo.
                        data.ItemHeight = 14;
                        data.ItemWidth = 15;
                        SetControlDataSource(view.Id, data);
                        break;
                    }
            }
        }
    }
}
