/*
 * Line-kind selector that builds a new parameter set under the inherited SetId each time an item
 * is picked.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;

    using Talretec.Foundation.Interface;
    using Talretec.Controls;

    using HclAppModule;
    using BriraTor;

    /// <summary>
    /// 선 종류 실렉터
    /// </summary>
    internal class LineCompoundListActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet paramSet = new TalretecParameterSet(SetId);
            // The selected list index is written unchanged under item 40962, so list position is
            // the stored value.
            paramSet.SetUInt(40962, 6, itemIndex);
            return paramSet;
        }
    }
}
