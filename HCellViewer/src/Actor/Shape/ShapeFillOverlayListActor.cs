/*
 * Color-overlay selector bound to ShapeFillOverlayList; only IDC_Sample maps to group 0, while
 * IDC_User, null and any other id give -1.
 */
namespace Hcl.Actor.Shape
{
    using HclAppModule;

    /// <summary>
    /// 도형 겹치기 실렉터
    /// </summary>
    internal class ShapeFillOverlayListActor : HclSelectEditableActor
    {
        public ShapeFillOverlayListActor()
        {
            ParameterType = ParameterType.ShapeFillOverlayList;
        }

        protected override int OnGetGroupIndex(string id)
        {
            if (id == null)
                return -1;

            if (id.Equals("IDC_Sample"))
                return 0;
            else if (id.Equals("IDC_User"))
                return -1;

            return -1;
        }
    }
}
