/*
 * Surface-material selector bound to ParameterType.ShapeEffect3DMaterialList; IDC_Standard,
 * IDC_SpecialEffect and IDC_Translucent map to groups 0, 1 and 2.
 */
namespace Hcl.Actor.Shape
{
    using HclAppModule;

    /// <summary>
    /// 도형 3차원 서식, 표면 재질 실렉터
    /// </summary>
    internal class ShapeEffect3DMaterialListActor : HclSelectEditableActor
    {
        public ShapeEffect3DMaterialListActor()
        {
            ParameterType = ParameterType.ShapeEffect3DMaterialList;
        }

        protected override int OnGetGroupIndex(string id)
        {
            if (id == null)
                return -1;

            if (id.Equals("IDC_Standard"))
                return 0;
            else if (id.Equals("IDC_SpecialEffect"))
                return 1;
            else if (id.Equals("IDC_Translucent"))
                return 2;

            // A null or unknown id gives -1; here IDC_SpecialEffect is group 1, not 3 as in the
            // lighting selector.
            return -1;
        }
    }
}
