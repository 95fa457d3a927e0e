/*
 * Options dialog for tracked changes. For each of the insert, delete, change and format
 * categories, it registers AddString on the style combo and DeleteString and InsertItem on the
 * color combo. At initialization it fills the change-line control with four images. It also fills
 * the change-color combo with sixteen named colors cut from one image strip, and selects a
 * default.
 */
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hwp.XControl;
using Talretec.Foundation.UI;

namespace Hwp.Dlg
{
    internal sealed class TrackingChangesOptionDlg : Hwp.XControl.Dialog
    {
        public TrackingChangesOptionDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_trackchange_option_dlg.xml", "TrackingChangesOptionDlg")
        {
            // Each category follows the same pattern: one registration for the style combo and two
            // for its color combo.
            AddForbiddenMethod("IDC_COMBO_INSERT",           "AddString");
            AddForbiddenMethod("IDC_COMBO_INSERT_COLOR",     "DeleteString");
            AddForbiddenMethod("IDC_COMBO_INSERT_COLOR",     "InsertItem");

            AddForbiddenMethod("IDC_COMBO_DELETE",           "AddString");
            AddForbiddenMethod("IDC_COMBO_DELETE_COLOR",     "DeleteString");
            AddForbiddenMethod("IDC_COMBO_DELETE_COLOR",     "InsertItem");


            AddForbiddenMethod("IDC_COMBO_CHANGE",           "AddString");
            AddForbiddenMethod("IDC_COMBO_CHANGE_COLOR",     "DeleteString");
            AddForbiddenMethod("IDC_COMBO_CHANGE_COLOR",     "InsertItem");

            AddForbiddenMethod("IDC_COMBO_FORMAT",           "AddString");
            AddForbiddenMethod("IDC_COMBO_FORMAT_COLOR",     "DeleteString");
            AddForbiddenMethod("IDC_COMBO_FORMAT_COLOR",     "InsertItem");
        }

        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            if (view.Id == "IDC_CHANGE_LINE")
            {
                DataSource data = new DataSource(Engine);
                // The entries carry empty text and are ordered none, left line, right line,
                // outline. Their positions follow the order of the Add calls.
                data.Add(new Data("", Engine.ImageManager.GetImage("dlg_trackchange_none.png")));
                data.Add(new Data("", Engine.ImageManager.GetImage("dlg_trackchange_leftline.png")));
                data.Add(new Data("", Engine.ImageManager.GetImage("dlg_trackchange_rightline.png")));
                data.Add(new Data("", Engine.ImageManager.GetImage("dlg_trackchange_outline.png")));

                SetControlDataSource(view.Id, data);
            }
            else if (view.Id == "IDC_COMBO_CHANGE_COLOR")
            {
                Combo combo = view as Combo;

                if (combo != null)
                {
                    // A temporary source is used only to cut 16 by 16 images from the color strip
                    // for the combo entries.
                    DataSource data = new DataSource(Engine);
                    data.ImageSource = "dlg_trackchange_color";
                    data.ItemHeight = 16;
                    data.ItemWidth = 16;

                    // The colors take images 1 through 16 in order, each name paired with the next
                    // index.
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_Black"      ), data.GetImage(1)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_Blue"       ), data.GetImage(2)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_Cyon"       ), data.GetImage(3)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_LightGreen" ), data.GetImage(4)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_Pink"       ), data.GetImage(5)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_Red"        ), data.GetImage(6)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_Yellow"     ), data.GetImage(7)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_White"      ), data.GetImage(8)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_DarkBlue"   ), data.GetImage(9)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_BlueGreen"  ), data.GetImage(10)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_Green"      ), data.GetImage(11)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_Violet"     ), data.GetImage(12)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_DarkRed"    ), data.GetImage(13)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_DarkYellow" ), data.GetImage(14)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_Gray50"     ), data.GetImage(15)));
                    combo.Add(new Data(Engine.StringManager.GetString("IDS_Gray25"     ), data.GetImage(16)));
                    // SelectedIndex is zero-based over the Add calls above, so index 5 is the
                    // sixth entry. Inserting or reordering colors above it changes the default.
                    combo.SelectedIndex = 5; // 기본 Md색상 Red

                    // The temporary source is disposed and cleared once the sixteen entries are
                    // added, so it lives only during this setup.
                    data.Dispose();
                    data = null;
                }
            }
        }
    }
}
