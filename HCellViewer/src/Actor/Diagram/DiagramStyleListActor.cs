/*
 * Builds the parameter set for a diagram style pick: the chosen item index is stored as the style
 * index in a new set, and the group index is ignored.
 */
using Hcl.Workspace;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using BriraTor;

namespace Hcl.Actor.Diagram
{
    /// <summary>
    /// Picture 속성 창 스마트아트 레이아웃 리스트
    /// </summary>
    class DiagramStyleListActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // -1 means no item was chosen, so null is returned and no set is built.
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new TalretecParameterSet((int)HclDefine.SetId.SET_RESERVED_2150);
            set.SetUInt((int)HclDefine.ParamId.IDP_STYLE_INDEX, (uint)itemIndex);

            return set;
        }
    }
}
