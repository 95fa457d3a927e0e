/*
 * Dash-style selector that sends the first list entry to its own action and leaves every later
 * entry to the inherited set and action lookup.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;

    using Talretec.Foundation.Interface;
    using Talretec.Controls;

    using HclAppModule;
    using BriraTor;

    /// <summary>
    /// 도형 윤곽 선종류 실렉터
    /// </summary>
    internal class DashStyleListActor : HclSelectEditableActor
    {
        public DashStyleListActor()
        {
            ParameterType = ParameterType.ShapeDashStyleList;
        }

        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // 빈거 선택 시에는 파라매터 셋이 없음.
            if (itemIndex == -1)
                return null;

            // Item 0 also gets no set; OnGetActionId tells it apart from -1 by giving it action
            // 45450, while -1 gets action -1.
            if (itemIndex == 0)
                return null;

            return base.OnGetParameterSet(groupIndex, itemIndex);
        }

        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            // 빈거 선택 시에는 파라매터 셋이 없음.
            if (itemIndex == -1)
                return -1;

            if (itemIndex == 0)
                return 45450;

            // Items 1 and above use the inherited action id, matching the inherited set built in
            // OnGetParameterSet.
            return base.OnGetActionId(groupIndex, itemIndex);
        }
    }
}
