/*
 * Soft-edge selector with no logic of its own; its constructor only binds
 * ParameterType.ShapeSoftEdgesList for the inherited selection code.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;
    using HclAppModule;
    using BriraTor;
    using Talretec.Foundation.Interface;
    using Talretec.Controls.Views;

    /// <summary>
    /// 도형 가장자리 실렉터
    /// </summary>
    internal class ShapeSoftEdgeListActor : HclSelectEditableActor
    {
        public ShapeSoftEdgeListActor()
        {
            ParameterType = ParameterType.ShapeSoftEdgesList;
        }
    }
}
