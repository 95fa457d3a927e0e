namespace Hcl.Actor.Shape
{
    using HclAppModule;

    /// <summary>
    /// 도형 입체 효과 아래쪽 루버링 리스트 액터
    /// </summary>
    internal class ShapeBevelBottomListActor : HclSelectEditableActor
    {
        public ShapeBevelBottomListActor()
        {
            // Gallery items come from the bevel bottom list.
            ParameterType = ParameterType.ShapeBevelBottomList;
        }
    }
}
