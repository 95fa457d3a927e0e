using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;
using BriraTor;

namespace Hcl.Updater.Shape
{
    // [ 클래스 요약 ]
    // 도형의 윤곽선 Gradient 브러시 패널의 업데이트를 담당하는 Updater 클래스 입니다.
    // IDC_GradationSlider 위젯을 업데이트 합니다.

    // [ 상속 클래스 ] : GradientBrushUpdater

    internal class OutlineGradientBrushUpdater : GradientBrushUpdater
    {
        /// <summary>
        /// Gradient 브러시의 파라미터셋을 얻어옵니다.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet()
        {
            // The outline brush set is requested with true, in contrast to the fill default in the
            // base class.
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            UIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return null;

            TalretecParameterSet parameterSet = helper.GetBrushSet(true);
            if (parameterSet == null)
                return null;

            // Only sets with the gradient sub-set are returned, so the gradient updaters never see
            // other brush kinds.
            if (!parameterSet.ItemExist(40964))
            {
                parameterSet = null;
                return null;
            }

            return parameterSet;
        }

        /// <summary>
        /// 현재 경로 브러시가 채우기 브러시인지 테두리 브러시인지 알려줍니다.
        /// </summary>
        protected override void SetRecentBrush(TalretecParameterSet set)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            UIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;

            // Passing true marks the outline brush as the recent one, to match the outline set
            // read in GetParameterSet.
            helper.SetRecentBrush(set, true);
        }
    }
}
