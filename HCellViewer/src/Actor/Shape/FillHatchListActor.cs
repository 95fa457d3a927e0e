namespace Hcl.Actor.Shape
{
    using Hcl;
    using HclAppModule;

    using Talretec.Foundation.Interface;

    /// <summary>
    /// 도형 채우기 그림패턴 버튼에서 그림패턴(Hatch) 실렉터
    /// </summary>
    internal class FillHatchListActor : HclSelectEditableActor
    {
        public FillHatchListActor()
        {
            // Gallery items come from the hatch pattern list of the shape fill.
            ParameterType = ParameterType.ShapeFillHatchList;
        }
    }
}
