namespace Hcl.Actor.Shape
{
    /// <summary>
    /// 도형 효과 가장자리 - 가장자리 없음 버튼 구현부
    /// </summary>
    internal class ShapeSoftEdgeNoneActor : HclParamActor
    {
    }
}
