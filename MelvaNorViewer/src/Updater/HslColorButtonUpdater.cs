/*
 * Sets a color button's displayed color from an application property, chosen by the key passed to
 * the constructor. Each update reads that property, converts it to a ColorInfo, and attaches the
 * current frame's color scheme so scheme-relative colors can resolve. The scheme comes from a
 * UI-helper parameter set, which is disposed once it has been converted.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using BriraTor;

using static Hsl.Define.HslDef;
using static Hsl.Updater.HslUpdater;

namespace Hsl.Updater
{
    internal abstract class HslColorButtonUpdater : HslUpdater
    {

        /// <summary>
        /// 문서에 기본으로 적용될 색상값을 갖는 속성의 키
        /// </summary>
        private HslFrameProperty globalColorKey;


        /// <summary>
        /// HslColorButtonUpdater 생성자
        /// </summary>
        /// <param name="globalColorKey">문서에 기본으로 적용될 색상값을 갖는 속성의 키</param>
        public HslColorButtonUpdater(HslFrameProperty globalColorKey)
        {
            this.globalColorKey = globalColorKey;
        }

        /// <summary>
        /// Returns without changes on a null widget, no current frame, no UI helper, or a widget
        /// that is not a ColorButton.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return;
            }

            HslAppModule.HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            ColorButton colorButton = null;
            if (widget is ColorButton)
            {
                colorButton = widget as ColorButton;
            }

            if (colorButton == null)
            {
                return;
            }

            // 문서에 기본으로 적용될 색상값을 갖는 속성으로부터 색상값 획득.
            ColorInfo colorInfo = ParameterSetUtil.ToColorInfo(HslApp.Instance.AppProperty.GetProperty(globalColorKey) as TalretecParameterSet);


            // The scheme parameter set is owned by this method and must be disposed after use,
            // which happens below once it has been converted.
            TalretecParameterSet colorSchemeParamSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.ColorScheme, -1, -1);

            if (colorSchemeParamSet != null)
            {
                ColorScheme colorScheme = ParameterSetUtil.ToColorScheme(colorSchemeParamSet);

                if (colorInfo != null)
                {
                    // Only a non-null ColorInfo receives the scheme. If the property conversion
                    // yields null, the button is still assigned null at the end.
                    colorInfo.ColorSchemeRef = colorScheme;
                }

                // Nothing after this line reads the parameter set, so it is released here while
                // the converted ColorScheme stays referenced by the ColorInfo.
                colorSchemeParamSet.Dispose();
            }

            colorButton.ColorInfo = colorInfo;
        }
    }
}
