using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;
using BriraTor;

namespace Hcl.Updater.Shape
{
    // [ 클래스 요약 ]
    // 도형의 채우기/윤곽선 Gradient 브러시 패널의 도형과 함께 회전 체크 버튼에 대한 업데이트를 담당하는 Updater 클래스 입니다.
    // IDC_GradientBrushRotateWithShape 위젯을 업데이트 합니다.

    // [ 상속 클래스 ] : BrushUpdater

    internal class GradientBrushRotateWithShapeUpdater : BrushUpdater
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

            TalretecParameterSet fillSet = parameterSet.GetItemSet(40964);
            if (fillSet == null)
            {
                parameterSet = null;
                return;
            }

            // [ 변수 요약 ]
            // gradationType                                : 물리 구조 그룹 유형
            int gradationType = 0;
            if (fillSet.ItemExist(40961))
                gradationType = fillSet.GetInt(40961);

            // IDC_GradationBrushRotateWithShape
            if (widget is Check)
            {
                Check gradationBrushRotateWithShape = widget as Check;
                if (gradationBrushRotateWithShape != null)
                {
                    // Type 3 disables the check and leaves its checked state untouched.
                    if (gradationType == 3)
                    {
                        gradationBrushRotateWithShape.IsEnabled = false;
                    }
                    else
                    {
                        int shapePos = fillSet.GetInt(40967);
                        // Only the value 1 counts as checked; any other stored value shows
                        // unchecked.
                        gradationBrushRotateWithShape.IsChecked = shapePos == 1 ? true : false;
                        gradationBrushRotateWithShape.IsEnabled = true;
                    }
                }                
            }

            fillSet.Dispose();
            fillSet = null;
            parameterSet = null;


            // [ 변수 요약 ]
            // frame                                        : HclFrame 객체
            // helper                                       : UIHelper 객체 (속성을 정의하고 있다)

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            UIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;

            // This runs last, so the check is disabled while a chart form is selected, even for
            // non-type-3 gradients, and a type-3 gradient keeps it disabled.
            widget.IsEnabled = helper.GetSelectedChartForm() == -1 && gradationType != 3 ? true : false;
        }
    }
}
