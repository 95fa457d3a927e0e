/*
 * 3D rotation selector bound to ShapeRotation3DList whose OnGetGroupIndex maps IDC_Parallel,
 * IDC_Perspective and IDC_Oblique to groups 0, 1 and 2.
 */
namespace Hcl.Actor.Shape
{
    using HclAppModule;

    /// <summary>
    /// 도형 3차원회전 실렉터
    /// </summary>
    internal class ShapeRotation3DListActor : HclSelectEditableActor
    {
        public ShapeRotation3DListActor()
        {
            ParameterType = ParameterType.ShapeRotation3DList;
        }

        protected override int OnGetGroupIndex(string id)
        {
            if (id == null)
                return -1;

            if (id.Equals("IDC_Parallel"))
                return 0;
            else if (id.Equals("IDC_Perspective"))
                return 1;
            else if (id.Equals("IDC_Oblique"))
                return 2;

            // A null or unknown id gives -1.
            return -1;
        }
    }
}
