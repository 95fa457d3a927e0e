/*
 * Arrow-kind selector with no logic of its own; its constructor only binds
 * ParameterType.ShapeArrowStyleList for the inherited selection code.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;

    using Talretec.Foundation.Interface;
    using Talretec.Controls;

    using HclAppModule;

    /// <summary>
    /// 윤곽(화살표 종류) 실렉터
    /// </summary>
    internal class ArrowStyleListActor : HclSelectEditableActor
    {
        public ArrowStyleListActor()
        {
            ParameterType = ParameterType.ShapeArrowStyleList;
        }
    }
}
