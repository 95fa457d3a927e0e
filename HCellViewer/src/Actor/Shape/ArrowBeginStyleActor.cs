/*
 * Begin-arrow style selector that builds a new parameter set under the inherited SetId each time
 * an item is picked.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;

    using Talretec.Foundation.Interface;
    using Talretec.Controls;

    using HclAppModule;
    using BriraTor;

    /// <summary>
    /// 시작 화살표 모양 실렉터
    /// </summary>
    internal class ArrowBeginStyleActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet paramSet = new TalretecParameterSet(SetId);
            // The selected list index is written unchanged under item 40967, so list position and
            // stored value are the same number.
            paramSet.SetUInt(40967, 6, itemIndex);
            return paramSet;
        }
    }
}
