/*
 * Line-join selector that builds a new parameter set under the inherited SetId and stores a
 * remapped join value.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;

    using Talretec.Foundation.Interface;
    using Talretec.Controls;

    using HclAppModule;
    using BriraTor;

    /// <summary>
    /// 선 꺽이는 곳 실렉터
    /// </summary>
    internal class PenJoinActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            TalretecParameterSet paramSet = new TalretecParameterSet(SetId);
            // List position is remapped: item 0 stores 1, item 1 stores 2, item 2 stores 0; any
            // index outside 0 to 2 throws IndexOutOfRangeException.
            int[] joinType = { 1, 2, 0 };
            paramSet.SetUInt(40965, 6, joinType[itemIndex]);
            return paramSet;
        }
    }
}
