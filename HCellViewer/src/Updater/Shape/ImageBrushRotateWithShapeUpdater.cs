using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;

namespace Hcl.Updater.Shape
{
    // [ 클래스 요약 ]
    //  도형의 이미지 채우기 브러시 패널의 도형과 함께 회전 체크 버튼에 대한 업데이트를 담당하는 Updater 클래스 입니다.
    // IDC_ImageBrushRotateWithShape 위젯을 업데이트 합니다.

    // [ 상속 클래스 ] : BrushUpdater

    internal class ImageBrushRotateWithShapeUpdater : BrushUpdater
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

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            UIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;

            // The control is disabled while a chart form is selected or while an object matching
            // the IsObjectSelected(1, false) query is selected.
            if (helper.GetSelectedChartForm() != -1 || 
                HclApp.Instance.Current.DocProxy.IsObjectSelected(1, false))
                widget.IsEnabled = false;
            else
                widget.IsEnabled = true;
        }
    }
}
