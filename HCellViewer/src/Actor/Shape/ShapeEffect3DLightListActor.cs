/*
 * Lighting selector bound to ParameterType.ShapeEffect3DLightList whose OnGetGroupIndex maps
 * IDC_Neutral, IDC_Warm, IDC_Cool and IDC_SpecialEffect to groups 0 to 3.
 */
namespace Hcl.Actor.Shape
{
    using HclAppModule;

    /// <summary>
    /// 도형 입체 효과 조명 실렉터
    /// </summary>
    internal class ShapeEffect3DLightListActor : HclSelectEditableActor
    {
        public ShapeEffect3DLightListActor()
        {
            ParameterType = ParameterType.ShapeEffect3DLightList;
        }

        protected override int OnGetGroupIndex(string id)
        {
            if (id == null)
                return -1;

            if (id.Equals("IDC_Neutral"))
                return 0;
            else if (id.Equals("IDC_Warm"))
                return 1;
            else if (id.Equals("IDC_Cool"))
                return 2;
            else if (id.Equals("IDC_SpecialEffect"))
                return 3;

            // A null or unknown id gives -1.
            return -1;
        }
    }
}
