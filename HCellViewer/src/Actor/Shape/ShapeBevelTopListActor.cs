namespace Hcl.Actor.Shape
{
    using HclAppModule;

    /// <summary>
    /// 도형 입체 효과 위쪽 루버링 리스트 액터
    /// </summary>
    internal class ShapeBevelTopListActor : HclSelectEditableActor
    {
        public ShapeBevelTopListActor()
        {
            // Gallery items come from the bevel top list.
            ParameterType = ParameterType.ShapeBevelTopList;
        }
    }
}
