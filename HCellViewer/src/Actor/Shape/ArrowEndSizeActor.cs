/*
 * End-arrow size selector that builds a new parameter set under the inherited SetId each time an
 * item is picked.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;

    using Talretec.Foundation.Interface;
    using Talretec.Controls;

    using HclAppModule;
    using BriraTor;

    /// <summary>
    /// 끝 화살표 크기 실렉터
    /// </summary>
    internal class ArrowEndSizeActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet paramSet = new TalretecParameterSet(SetId);
            // The selected list index is written unchanged under item 40970; only the item number
            // separates it from the begin-size selector.
            paramSet.SetUInt(40970, 6, itemIndex);
            return paramSet;
        }
    }
}
