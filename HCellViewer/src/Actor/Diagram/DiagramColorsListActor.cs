/*
 * Turns a pick in one of six diagram color lists into a parameter set. The control id selects a
 * group index from 0 to 5, and the group and item indices are stored as unsigned values in a new
 * set.
 */
using Hcl.Workspace;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls;
using BriraTor;

namespace Hcl.Actor.Diagram
{
    /// <summary>
    /// Picture 속성 창 스마트아트 레이아웃 리스트
    /// </summary>
    class DiagramColorsListActor : HclSelectEditableActor
    {
        protected override int OnGetGroupIndex(string id)
        {
            if (HclDefine.CtrlId.IDC_DIAGRAM_COLORS_LIST0 == id) return 0;
            if (HclDefine.CtrlId.IDC_DIAGRAM_COLORS_LIST1 == id) return 1;
            if (HclDefine.CtrlId.IDC_DIAGRAM_COLORS_LIST2 == id) return 2;
            if (HclDefine.CtrlId.IDC_DIAGRAM_COLORS_LIST3 == id) return 3;
            if (HclDefine.CtrlId.IDC_DIAGRAM_COLORS_LIST4 == id) return 4;
            if (HclDefine.CtrlId.IDC_DIAGRAM_COLORS_LIST5 == id) return 5;
            // Any other control id gives -1, and a -1 group index makes OnGetParameterSet return
            // null.
            return -1;
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Example: item 3 picked in the third list (group 2) gives a set with color group 2
            // and color index 3; -1 on either side gives null.
            if (groupIndex == -1 || itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet((int)HclDefine.SetId.SET_RESERVED_2150);
            set.SetUInt((int)HclDefine.ParamId.IDP_COLOR_GROUP_ID, (uint)groupIndex);
            set.SetUInt((int)HclDefine.ParamId.IDP_COLOR_INDEX, (uint)itemIndex);

            return set;
        }
    }
}
