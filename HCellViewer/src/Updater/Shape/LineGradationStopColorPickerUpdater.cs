using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;

namespace Hcl.Updater.Shape
{
    // [ 클래스 요약 ]
    // 도형의 윤곽선 Gradient 브러시 패널 중 색상 피커의 업데이트를 담당하는 Updater 클래스 입니다.
    // IDC_GradationStopColorPicker 위젯을 업데이트 합니다.

    // [ 상속 클래스 ] : HclGradationStopColorPickerUpdater

    internal class LineGradationStopColorPickerUpdater : HclGradationStopColorPickerUpdater
    {
        /// <summary>
        /// This is bound to the line parameter type, so the picker follows the outline rather than
        /// the fill.
        /// </summary>
        public LineGradationStopColorPickerUpdater() : base(ParameterType.Line)
        { }
    }
}
