using Talretec.Controls;
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hcl.Updater.Shape
{
    // [ 클래스 요약 ]
    // 도형의 Gradient 브러시 패널 중 기존 브러시에 설정할 각도에 대한 업데이트를 담당하는 Updater 클래스 입니다.
    // IDC_GradientBrushAngle 위젯을 업데이트 합니다.

    // [ 상속 클래스 ] : BrushUpdater

    internal class GradientBrushAngleUpdater : BrushUpdater
    {
        /// <summary>
        /// 입력된 Widget의 데이터를 업데이트합니다.
        /// </summary>
        /// <param name="widget"> 데이터를 업데이트 할 Widget </param>
        /// <param name="flag"> 사용하지 않음 </param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            TalretecParameterSet parameterSet = GetParameterSet();
            if (parameterSet == null)
                return;

            if (!parameterSet.ItemExist(40964))
            {
                parameterSet = null;
                return;
            }

            // [ 변수 요약 ]
            // fillSet                                      : 도형의 채우기 서브 속성에 해당하는 파라미터셋
            // gradationType                                : 물리 구조 그룹 유형

            TalretecParameterSet fillSet = parameterSet.GetItemSet(40964);
            if (fillSet == null)
            {
                parameterSet = null;
                return;
            }

            Spin gradientBrushAngle = widget as Spin;
            if (gradientBrushAngle == null)
            {
                fillSet.Dispose();
                fillSet = null;
                parameterSet = null;
                return;
            }
            // A missing type item becomes -1 and is treated like an unknown type, so the spin is
            // disabled.
            int gradationType = fillSet.ItemExist(40961) ? fillSet.GetInt(40961) : -1;
            if (gradationType < 0)
            {
                gradientBrushAngle.IsDontCare = true;
                gradientBrushAngle.IsEnabled = false;
            }
            else if (gradientBrushAngle != null && gradationType == 0)
            {
                // A type-0 gradient that lacks the angle item keeps the spin enabled but shows it
                // as don't care.
                if (fillSet.ItemExist(40962))
                    gradientBrushAngle.Value = fillSet.GetFloat(40962);
                else
                    gradientBrushAngle.IsDontCare = true;
            }
            else
            {
                gradientBrushAngle.IsDontCare = true;
                gradientBrushAngle.IsEnabled = false;
            }

            fillSet.Dispose();
            fillSet = null;
            parameterSet = null;
        }
    }
}
