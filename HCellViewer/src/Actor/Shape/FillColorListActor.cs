/*
 * Shape-fill actors: a no-fill button, a color button, a color picker, and gradient selectors for
 * fill and outline. The no-fill button, color button and picker share the app property
 * HclAppProperty.Key.FillColor. The outline gradient selector inherits the fill selector's group
 * mapping but nests the UI helper's set inside a new set.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;

    using Talretec.Foundation.Interface;
    using Talretec.Controls;

    using HclAppModule;
    using BriraTor;

    /// <summary>
    /// 도형 채우기 없음 버튼 구현부
    /// </summary>
    internal class FillEmptyActor : Hcl.Actor.HclParamActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            bool executed = base.OnExecute(set);
            // The stored fill color is cleared to null only when the inherited execution reports
            // success, so a failed run keeps the last color.
            if (executed)
                HclApp.Instance.AppProperty.SetProperty(HclAppProperty.Key.FillColor, null);

            return executed;
        }
    }

    /// <summary>
    /// 도형 채우기 색 컬러피커 설정
    /// </summary>
    internal class FillColorActor : Hcl.Actor.ColorButtonActor
    {
        /// <summary>
        /// Hands the shared FillColor key and the id "FillEmpty" to the base color button.
        /// </summary>
        public FillColorActor()
            : base(HclAppProperty.Key.FillColor, "FillEmpty")
        {
        }
    }

    internal class FillColorListActor : Hcl.Actor.ColorPickerActor
    {
        public FillColorListActor()
            : base(HclAppProperty.Key.FillColor)
        {
        }
    }

    /// <summary>
    /// 도형 채우기 그라적션 실렉터
    /// </summary>
    internal class FillGradationListActor : HclSelectEditableActor
    {
        public FillGradationListActor()
        {
            ParameterType = ParameterType.ShapeFillGradList;
        }

        /// <summary>
        /// Maps IDC_Bright to group 0 and IDC_Dark to group 1; a null or any other id gives -1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == null)
                return -1;

            if (id == "IDC_Bright")
                return 0;

            if (id == "IDC_Dark")
                return 1;

            return -1;
        }
    }

    /// <summary>
    /// 선 그라데이션 실렉터
    /// </summary>
    internal class OutlineGradationListActor : FillGradationListActor
    {
        public OutlineGradationListActor()
        {
            ParameterType = ParameterType.ShapeOutlineGradationList;
        }

        /// <summary>
        /// Asks the UI helper for the picked item's set and nests it under item 40971 of a new set
        /// with id 32789; a missing frame, helper or helper set returns null.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet uiSet = uiHelper.GetParameterSet(ParameterType, groupIndex, itemIndex);
            if (uiSet == null)
                return null;

            TalretecParameterSet newSet = new TalretecParameterSet(32789);
            newSet.SetItemSet(40971, uiSet);

            // The helper's set is disposed only after SetItemSet, so only newSet leaves this
            // method, and the caller owns it.
            uiSet.Dispose();
            uiSet = null;

            return newSet;
        }
    }
}
