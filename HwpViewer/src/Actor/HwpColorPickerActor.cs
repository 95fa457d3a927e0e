/*
 * Takes the color from a ColorPicker instead of a ColorButton and otherwise reuses the base
 * color-button flow.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using HwpAppModule;
using BriraTor;
using Widget = Talretec.Controls.Widgets.Widget;

namespace Hwp.Actor
{
    /// <summary>
    /// ColorPicker 를 선택했을 때 실행하는 Actor
    /// </summary>
    internal abstract class HwpColorPickerActor : HwpColorButtonActor
    {
        #region 생성자/소멸자
        public HwpColorPickerActor(ParameterType parameterType)
            :base(parameterType, "")
        {
        }
        #endregion

        #region IActor 멤버
        /// <summary>
        /// Returns null when the sender is not a ColorPicker or has no current color; with the
        /// empty fallback name, the base then returns false.
        /// </summary>
        override protected ColorInfo OnGetColorInfo(object sender)
        {
            ColorPicker colorPicker = sender as ColorPicker;
            if (colorPicker == null || colorPicker.CurrentColor == null)
                return null;
			
            return colorPicker.CurrentColor;
        }
        #endregion
    }
}
