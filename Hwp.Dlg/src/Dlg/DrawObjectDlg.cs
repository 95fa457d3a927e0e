/*
 * Sets up the drawing-object registration dialog at construction by grouping its buttons and
 * registering a forbidden method on three combo boxes.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hwp.Dlg
{
    /// <summary>
    /// 그리기 도형 개체 등록하기 대화 상자.
    /// </summary>
    internal sealed class DrawObjectDlg : Hwp.XControl.Dialog
    {
        public DrawObjectDlg(Engine engine) : base(engine, "hwp_draw_object_dlg.xml", "DrawObjectDlg")
        {
            // The four creation-type radios share group number 1, and the four text-wrap buttons
            // below share group number 2.
            AddGroupButton("IDC_RADIO_CREATION_TYPE_LINE", 1);
			AddGroupButton("IDC_RADIO_CREATION_TYPE_RECT", 1);
			AddGroupButton("IDC_RADIO_CREATION_TYPE_ELLIPSE", 1);
			AddGroupButton("IDC_RADIO_CREATION_TYPE_ARC", 1);
            
            AddGroupButton("IDC_BUTTON_TEXT_WRAP1", 2);
            AddGroupButton("IDC_BUTTON_TEXT_WRAP2", 2);
            AddGroupButton("IDC_BUTTON_TEXT_WRAP3", 2);
            AddGroupButton("IDC_BUTTON_TEXT_WRAP4", 2);

            // Registers AddString as a forbidden method on the horizontal reference, vertical
            // reference and text-flow combos.
            AddForbiddenMethod("IDC_COMBO_HORZ_REL_TO", "AddString");
            AddForbiddenMethod("IDC_COMBO_VERT_REL_TO", "AddString");
            AddForbiddenMethod("IDC_COMBO_TEXT_FLOW", "AddString");
        }
    }
}
