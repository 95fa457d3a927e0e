using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;
using BriraTor;

namespace Hcl.Updater.Shape
{
    // [ 클래스 요약 ]
    // 도형의 윤곽선 Gradient 브러시 패널 중 기존 브러시에 설정할 각도에 대한 업데이트를 담당하는 Updater 클래스 입니다.
    // IDC_GradientBrushAngle 위젯을 업데이트 합니다.

    // [ 상속 클래스 ] : GradientBrushAngleUpdater

    internal class OutlineGradientBrushAngleUpdater : GradientBrushAngleUpdater
    {
        /// <summary>
        /// Gradient 브러시의 파라미터셋을 얻어옵니다.
        /// </summary>
        protected override TalretecParameterSet GetParameterSet()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            UIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return null;

            TalretecParameterSet parameterSet = null;
            // The outline variant reads with true; the angle logic in the base class stays
            // unchanged.
            parameterSet = helper.GetBrushSet(true);
            if (parameterSet == null)
                return null; 

            // Without the gradient sub-set, null is returned and the base update exits early.
            if (!parameterSet.ItemExist(40964))
            {
                parameterSet = null;
                return null;
            }

            return parameterSet;
        }
    }
}
