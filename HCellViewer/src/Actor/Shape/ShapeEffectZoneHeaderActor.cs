/*
 * Header buttons of the shape-effect zones, each applying a preset effect. The base OnRun takes
 * the clicked Button's id, asks GetParameterSet for a set, and runs ActionId with it, or without
 * one when the hook returns null; on success it returns focus to the main view. Each subclass maps
 * IDC_Effect1 to IDC_Effect5 to group 0 and an item index, then asks the frame's UI helper for the
 * matching set from its own effect list. Shadow, reflection, glow, soft edge and 3D rotation use
 * items 0 to 4 in order; bevel and overlay use their own picks.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;
    using HclAppModule;
    using BriraTor;
    using Talretec.Controls.Widgets;

    internal class ShapeEffectZoneHeaderActor : HclFrameActor
    {
        /// <summary>
        /// Any sender that is not a Button returns false before anything runs.
        /// </summary>
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            Button button = args.Sender as Button;
            if (button == null)
                return false;

            // A missing current frame ends the run with false.
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            // The hook may return null; that is not an error but selects the parameterless
            // ExecuteAction path below.
            TalretecParameterSet set = GetParameterSet(button.Id);
            bool executed = true;

            if (set == null)
            {
                executed = frame.ExecuteAction(ActionId);
            }
            else
            {
                // The set built for this run is disposed right after ExecuteSetAction, whether or
                // not the action succeeded.
                executed = frame.ExecuteSetAction(ActionId, set);
                set.Dispose();
                set = null;
            }

            // Focus returns to the main view only when the action reports success.
            if (executed)
                HclApp.Instance.Current.SetFocusMainView();

            return executed;
        }

        /// <summary>
        /// Default hook with no preset; subclasses override it to turn a button id into a set.
        /// </summary>
        protected virtual TalretecParameterSet GetParameterSet(string id)
        {
            return null;
        }
    }

    /// <summary>
    /// 도형 효과 그림자 추가 버튼 구현부
    /// </summary>
    internal class ShapeShadowZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        /// <summary>
        /// Shadow header: IDC_Effect1 gives item 0 of group 0 in ShapeShadowList, through
        /// IDC_Effect5 giving item 4. A missing frame or UI helper returns null, so OnRun falls
        /// back to the plain action.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            // Both indexes default to -1; a null id or one outside the five cases leaves them
            // there, and the helper is asked for group -1, item -1.
            int groupIndex = -1;
            int itemIndex = -1;
            switch (id)
            {
                case "IDC_Effect1":
                    groupIndex = 0;
                    itemIndex = 0;
                    break;
                case "IDC_Effect2":
                    groupIndex = 0;
                    itemIndex = 1;
                    break;
                case "IDC_Effect3":
                    groupIndex = 0;
                    itemIndex = 2;
                    break;
                case "IDC_Effect4":
                    groupIndex = 0;
                    itemIndex = 3;
                    break;
                case "IDC_Effect5":
                    groupIndex = 0;
                    itemIndex = 4;
                    break;
            }

            // The helper's result, null included, is returned as is; OnRun owns a non-null set and
            // disposes it.
            return uiHelper.GetParameterSet(ParameterType.ShapeShadowList, groupIndex, itemIndex);
        }
    }

    /// <summary>
    /// 도형 효과 반사 추가 버튼 구현부
    /// </summary>
    internal class ShapeReflectionZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        /// <summary>
        /// Reflection header with the same IDC_Effect1 to IDC_Effect5 to items 0 to 4 mapping as
        /// the shadow header, resolved against ShapeReflectionList.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            int groupIndex = -1;
            int itemIndex = -1;
            switch (id)
            {
                case "IDC_Effect1":
                    groupIndex = 0;
                    itemIndex = 0;
                    break;
                case "IDC_Effect2":
                    groupIndex = 0;
                    itemIndex = 1;
                    break;
                case "IDC_Effect3":
                    groupIndex = 0;
                    itemIndex = 2;
                    break;
                case "IDC_Effect4":
                    groupIndex = 0;
                    itemIndex = 3;
                    break;
                case "IDC_Effect5":
                    groupIndex = 0;
                    itemIndex = 4;
                    break;
            }

            // Unmatched ids still reach the helper with both indexes at -1.
            return uiHelper.GetParameterSet(ParameterType.ShapeReflectionList, groupIndex, itemIndex);
        }
    }

    /// <summary>
    /// 도형 효과 네온 추가 버튼 구현부
    /// </summary>
    internal class ShapeGlowZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        /// <summary>
        /// Glow header with the same items 0 to 4 mapping, resolved against ShapeGlowList; a
        /// missing frame or helper returns null.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            int groupIndex = -1;
            int itemIndex = -1;
            switch (id)
            {
                case "IDC_Effect1":
                    groupIndex = 0;
                    itemIndex = 0;
                    break;
                case "IDC_Effect2":
                    groupIndex = 0;
                    itemIndex = 1;
                    break;
                case "IDC_Effect3":
                    groupIndex = 0;
                    itemIndex = 2;
                    break;
                case "IDC_Effect4":
                    groupIndex = 0;
                    itemIndex = 3;
                    break;
                case "IDC_Effect5":
                    groupIndex = 0;
                    itemIndex = 4;
                    break;
            }

            return uiHelper.GetParameterSet(ParameterType.ShapeGlowList, groupIndex, itemIndex);
        }
    }

    /// <summary>
    /// 도형 효과 가장자리 추가 버튼 구현부
    /// </summary>
    internal class ShapeSoftEdgeZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        /// <summary>
        /// Soft-edge header with the same items 0 to 4 mapping, resolved against
        /// ShapeSoftEdgesList; a missing frame or helper returns null.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            int groupIndex = -1;
            int itemIndex = -1;
            switch (id)
            {
                case "IDC_Effect1":
                    groupIndex = 0;
                    itemIndex = 0;
                    break;
                case "IDC_Effect2":
                    groupIndex = 0;
                    itemIndex = 1;
                    break;
                case "IDC_Effect3":
                    groupIndex = 0;
                    itemIndex = 2;
                    break;
                case "IDC_Effect4":
                    groupIndex = 0;
                    itemIndex = 3;
                    break;
                case "IDC_Effect5":
                    groupIndex = 0;
                    itemIndex = 4;
                    break;
            }

            return uiHelper.GetParameterSet(ParameterType.ShapeSoftEdgesList, groupIndex, itemIndex);
        }
    }

    /// <summary>
    /// 도형 입체 효과 추가 버튼 구현부
    /// </summary>
    internal class ShapeBevelZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        /// <summary>
        /// Bevel header that reads ShapeBevelTopList with a mapping out of button order:
        /// IDC_Effect1 to IDC_Effect5 give items 0, 5, 1, 2 and 4 of group 0, so item 3 is never
        /// requested from these buttons.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            int groupIndex = -1;
            int itemIndex = -1;
            switch (id)
            {
                // 각지게
                case "IDC_Effect1":
                    groupIndex = 0;
                    itemIndex = 0;
                    break;
                // 좁게 원형
                case "IDC_Effect2":
                    groupIndex = 0;
                    // Worked case: IDC_Effect2 asks for item 5, while the next button,
                    // IDC_Effect3, asks for item 1.
                    itemIndex = 5;
                    break;
                // 둥글게
                case "IDC_Effect3":
                    groupIndex = 0;
                    itemIndex = 1;
                    break;
                // 볼록하게
                case "IDC_Effect4":
                    groupIndex = 0;
                    itemIndex = 2;
                    break;
                // 볼록하게 이음매
                case "IDC_Effect5":
                    groupIndex = 0;
                    itemIndex = 4;
                    break;
            }

            // All five buttons read the top bevel list; nothing here touches ShapeBevelBottomList.
            return uiHelper.GetParameterSet(ParameterType.ShapeBevelTopList, groupIndex, itemIndex);
        }
    }

    /// <summary>
    /// 도형 3차원회전 추가 버튼 구현부
    /// </summary>
    internal class ShapeRotation3DZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        /// <summary>
        /// 3D rotation header with the same items 0 to 4 mapping, resolved against
        /// ShapeRotation3DList; a missing frame or helper returns null.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            int groupIndex = -1;
            int itemIndex = -1;
            switch (id)
            {
                case "IDC_Effect1":
                    groupIndex = 0;
                    itemIndex = 0;
                    break;
                case "IDC_Effect2":
                    groupIndex = 0;
                    itemIndex = 1;
                    break;
                case "IDC_Effect3":
                    groupIndex = 0;
                    itemIndex = 2;
                    break;
                case "IDC_Effect4":
                    groupIndex = 0;
                    itemIndex = 3;
                    break;
                case "IDC_Effect5":
                    groupIndex = 0;
                    itemIndex = 4;
                    break;
            }

            return uiHelper.GetParameterSet(ParameterType.ShapeRotation3DList, groupIndex, itemIndex);
        }
    }

    /// <summary>
    /// 도형 겹치기 추가 버튼 구현부
    /// </summary>
    internal class ShapeFillOverlayZoneHeaderActor : ShapeEffectZoneHeaderActor
    {
        /// <summary>
        /// Overlay header mapping IDC_Effect1 to IDC_Effect5 to items 6, 9, 3, 0 and 7 of group 0
        /// in ShapeFillOverlayList.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            int groupIndex = -1;
            int itemIndex = -1;
            switch (id)
            {
                // 루미네센트
                case "IDC_Effect1":
                    groupIndex = 0;
                    // Example: the first button requests item 6 and the fourth requests item 0, so
                    // button order and list order differ.
                    itemIndex = 6;
                    break;
                // 분필로 쓴
                case "IDC_Effect2":
                    groupIndex = 0;
                    itemIndex = 9;
                    break;
                // 은폐한
                case "IDC_Effect3":
                    groupIndex = 0;
                    itemIndex = 3;
                    break;
                // 노트북 메모
                case "IDC_Effect4":
                    groupIndex = 0;
                    itemIndex = 0;
                    break;
                // 영사
                case "IDC_Effect5":
                    groupIndex = 0;
                    itemIndex = 7;
                    break;
            }

            // An unmatched id still asks for group -1, item -1.
            return uiHelper.GetParameterSet(ParameterType.ShapeFillOverlayList, groupIndex, itemIndex);
        }
    }
}
