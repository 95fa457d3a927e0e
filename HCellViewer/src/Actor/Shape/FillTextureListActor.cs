/*
 * Texture fill selector whose only logic binds ParameterType.ShapeFillTextList in its constructor;
 * all selection handling is inherited.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;
    using HclAppModule;

    using Talretec.Foundation.Interface;

    /// <summary>
    /// 도형 채우기 텍스쳐 실렉터
    /// </summary>
    internal class FillTextureListActor : HclSelectEditableActor
    {
        public FillTextureListActor()
        {
            ParameterType = ParameterType.ShapeFillTextList;
        }
    }
}
