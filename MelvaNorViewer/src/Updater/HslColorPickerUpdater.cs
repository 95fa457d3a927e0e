/*
 * Refreshes a ColorPicker in a fixed order. First the OnSetColorButton hook runs, then recent
 * colors for the application are loaded. When the frame reports a changed color scheme, the scheme
 * and its ten default palette entries are rebuilt. Finally the current color is set from
 * OnGetColorInfo. The parameterType given to the constructor selects which UI-helper parameter set
 * the default OnGetColorInfo reads. Parameter sets fetched here are disposed after conversion.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using BriraTor;
using System;



namespace Hsl.Updater
{
    internal abstract class HslColorPickerUpdater : HslUpdater
    {
        /// <summary>
        /// Selects the UI-helper parameter set that holds the color to show as current; only
        /// OnGetColorInfo reads it.
        /// </summary>
        protected HslAppModule.ParameterType parameterType;


        public HslColorPickerUpdater(HslAppModule.ParameterType parameterType)
        {
            this.parameterType = parameterType;
        }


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

            ColorPicker colorPicker = widget as ColorPicker;
            if (colorPicker == null)
            {
                return;
            }

            // The subclass hook runs before recent colors, scheme and current color are assigned,
            // so any of those can overwrite what it sets.
            OnSetColorButton(colorPicker);

            colorPicker.RecentColors = HslApp.RecentManager.GetColors(HslApp.PathManager.AppName);

            // Changed Color
            if (hslFrame.IsChangedColorScheme(ParameterSetUtil.ToColorSchemeParameterSet(colorPicker.ColorScheme)))
            {
                // Reached only when the frame finds the picker's present scheme differs from the
                // document's, so an unchanged scheme skips refetching and rebuilding the palette.
                TalretecParameterSet newColorSchemeParamSet = uiHelper.GetParameterSet(HslAppModule.ParameterType.ColorScheme, -1, -1);
                if (newColorSchemeParamSet != null)
                {
                    ColorScheme newColorScheme = ParameterSetUtil.ToColorScheme(newColorSchemeParamSet);
                    colorPicker.ColorScheme = newColorScheme;

                    // Ten scheme-relative entries: two dark/light pairs followed by six accents.
                    // They resolve against the scheme assigned just above, which is why the scheme
                    // is set first.
                    ColorInfo[] colorInfos = new ColorInfo[]
                    {
                        new ColorInfo(ColorSchemeStyle.dk1),
                        new ColorInfo(ColorSchemeStyle.lt1),
                        new ColorInfo(ColorSchemeStyle.dk2),
                        new ColorInfo(ColorSchemeStyle.lt2),
                        new ColorInfo(ColorSchemeStyle.accent1),
                        new ColorInfo(ColorSchemeStyle.accent2),
                        new ColorInfo(ColorSchemeStyle.accent3),
                        new ColorInfo(ColorSchemeStyle.accent4),
                        new ColorInfo(ColorSchemeStyle.accent5),
                        new ColorInfo(ColorSchemeStyle.accent6)
                    };

                    // The parameter set is disposed only after both the scheme and the palette
                    // have been applied.
                    colorPicker.SetDefaultPaletteColors(colorInfos);
                    newColorSchemeParamSet.Dispose();
                }
            }

            // A scheme-style color has its style index remapped through the UI helper's
            // ColorMapping before display, then is bound to the picker's scheme. Plain colors keep
            // their value and only get the scheme reference.
            ColorInfo colorInfo = OnGetColorInfo();
            if (colorInfo != null)
            {
                if (colorInfo.Type == ColorInfoType.ColorSchemeStyle)
                {
                    colorInfo.ColorSchemeStyle = (ColorSchemeStyle)uiHelper.ColorMapping((int)colorInfo.ColorSchemeStyle);
                }

                colorInfo.ColorSchemeRef = colorPicker.ColorScheme;
            }

            // A null result is assigned as is, leaving the picker with no current color.
            colorPicker.CurrentColor = colorInfo;
        }

        /// <summary>
        /// 상속하는 객체에서 HslColorPickerUpdater.parameterType을 이용하여
        /// 컬러를 뽑아 가져오려는 객체(ColorInfo, XUIColorBrush, ...)를 재정의 한다.
        /// </summary>
        /// <returns>컬러를 뽑아 가져오려는 객체(ColorInfo, XUIColorBrush, ...)</returns>
        protected virtual ColorInfo OnGetColorInfo()
        {
            // Returns null when there is no frame, no UI helper, or no parameter set for
            // parameterType.
            HslFrame hslFrame = HslApp.Instance.Current;
            if (hslFrame == null)
            {
                return null;
            }

            HslAppModule.HslUIHelper uiHelper = hslFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return null;
            }

            ColorInfo colorInfo = null;

            TalretecParameterSet pSet = uiHelper.GetParameterSet(parameterType, -1, -1);

            if (pSet != null)
            {
                colorInfo = ParameterSetUtil.ToColorInfo(pSet);
                // The parameter set is released right after conversion; only the ColorInfo built
                // from it is returned.
                pSet.Dispose();
            }

            return colorInfo;
        }

        /// <summary>
        /// Empty by default; subclasses adjust the picker here before it is filled.
        /// </summary>
        protected virtual void OnSetColorButton(ColorPicker colorPicker)
        {

        }
    }
}
