using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;

namespace Hcl.Updater.Shape
{
    // [ 클래스 요약 ]
    // 도형 윤곽선 Gradient List 패널의 업데이트를 담당하는 Updater 클래스 입니다.
    // IDC_DefaultGardationList 위젯을 업데이트 합니다.

    // [ 상속 클래스 ] : FillGradationListUpdater

    internal class OutlineGradationListUpdater : FillGradationListUpdater
    {
        /// <summary>
        /// 도형 선택에 따른 Gradient 브러시에 대한 선형, 방사형, 사각형 등의 인덱스 값을 구해옵니다.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            if (id == null)
                return -1;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return -1;

            UIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return -1;
            
            // The Value flag picks the group, where true maps to group 0 and false to group 1, and
            // Key is the index within that group.
            KeyValuePair<int, bool> keyValue = helper.GetGradientBrushIndex(ParameterType.LineFill);
            int groupIndex = keyValue.Value == true ? 0 : 1;
            int brushIndex = keyValue.Key;
            int brushGroupIndex = OnGetGroupIndex(id);
            
            // A list whose group differs from the current brush reports -1, so it shows no
            // selection.
            if (groupIndex == brushGroupIndex)
                return brushIndex;

            return -1;
        }
    }
}
