namespace Hcl.Actor.Shape
{
    /// <summary>
    /// 도형 3차원회전 - 회전 없음 버튼 구현부
    /// </summary>
    internal class ShapeRotation3DNoneActor : HclParamActor
    {
    }
}
