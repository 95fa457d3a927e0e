namespace Hcl.Actor.Shape
{
    /// <summary>도형 화살표 옵션 대화 상자
    /// </summary>
    internal class ArrowOptionDlgActor : OutlineOptionDlgActor
    {
        /// <summary>
        /// Inherits the outline page target, so arrows open the same line zone.
        /// </summary>
        public ArrowOptionDlgActor()
        {
        }
    }
}
