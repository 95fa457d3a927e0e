namespace Hcl.Actor.Shape
{
    /// <summary>
    /// 도형 겹치기 - 색 오버레이 없음 버튼 구현부
    /// </summary>
    internal class ShapeFillOverlayNoneActor : HclParamActor
    {
    }
}
