using System.Windows;

using HD = Hsl.Define.HslDef;

using Talretec.Controls.Widgets;

using HslAppModule;
using Talretec.Office.Util;

namespace Hsl.Updater.SlideShow
{
    /// <summary>
    /// 형광펜, 펜 굵기 UI 초기화 업데이트 클래스.
    /// </summary>
    internal class ShowPenWidthStyleListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Maps the current pen width, read from the frame's show-pen-width parameter set and
        /// converted to points, to its position in a fixed list of widths, with -1 meaning no
        /// match.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frameUI = HslApp.Instance.Current;
            if (frameUI == null)
                return -1;

            int showInkType = (int)frameUI.GetShowPenType();
            // The eraser has no width, so nothing is selected.
            if (showInkType == (int)HD.HslShowInkType.TypeEraserInk)
                return -1;

            float logicalWidth = 0;
            BriraTor.TalretecParameterSet parameterSet = null;
            parameterSet = frameUI.GetUIHelper().GetParameterSet(ParameterType.HSLPET_ShowPenWidth, 0, 0);
            if (parameterSet != null)
            {
                logicalWidth = parameterSet.GetFloat(16384);
            }

            // The returned position is used as the selected index, so this order has to match the
            // list's items. For example, a width of 1.5 pt returns 4.
            float[] arrValue = new float[] {0.25f, 0.5f, 0.75f, 1.0f, 1.5f, 2.25f, 3.0f, 4.5f, 6.0f, 24.0f};

            float pt = UnitConverter.LogicalToPt(logicalWidth, 914400);
            for (int i = 0; i < arrValue.Length; i++)
            {
                if (arrValue[i] == pt)
                    return i;
            }

            return -1;
        }
    }
}
