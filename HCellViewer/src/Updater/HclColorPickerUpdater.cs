/*
 * Abstract updater that keeps a ColorPicker in step with the document: its recent colors, its
 * theme scheme and default palette, and the color it shows as current. OnUpdate refreshes the
 * recent colors and scheme first, then asks GetColorInfo, which subclasses may override, for the
 * current color, so a scheme-style color is tied to the scheme just installed. GetColorInfo
 * chooses between a raw color for the updater's ActionId and a parameter set selected by
 * ParamType.
 */
namespace Hcl.Updater
{
    using System;
    using HclAppModule;
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Foundation.Interface;
    using Talretec.Office.Util;
    using BriraTor;

    /// <summary>
    /// ColorPicker의 상태를 갱신하는 역할을 한다.
    /// </summary>
    internal abstract class HclColorPickerUpdater : HclUpdater
    {
        /// <summary>
        /// Null means no parameter type was given, which sends GetColorInfo down the ActionId path.
        /// </summary>
        private HclAppModule.ParameterType? ParamType { get; set; }

        /// <summary>
        /// 생성자
        /// </summary>
        public HclColorPickerUpdater()
        {
            ParamType = null;
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="paramType"></param>
        public HclColorPickerUpdater(HclAppModule.ParameterType paramType)
        {
            ParamType = paramType;
        }

        /// <summary>
        /// 파라메터로 넘어온 ParamType이나 ActionId에 해당하는 색상을 추출한다.
        /// </summary>
        /// <returns></returns>
        protected virtual ColorInfo GetColorInfo()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return null;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return null;

            // The ActionId path is taken for a range selection, a missing ParamType, or
            // TablePatternCell; every other ParamType reads the parameter set of that type.
            if (frame.DocProxy.IsRangeSelected() || ParamType == null  || ParamType == HclAppModule.ParameterType.TablePatternCell)
            {
                // uint단위의 색상을 리턴
                uint colorValue = 0;
                // If GetColorRef returns false, colorValue stays 0 and is still converted below.
                if (uiHelper.GetColorRef(this.ActionId, ref colorValue))
                {
                    // 흰색은 자동으로 설정된 값임.
                    // 0xe0 의 값은ColorMenu 에서 넘어온 투명색..
                    if (colorValue == 0xDFFFFFFFu || colorValue == uint.MaxValue)
                        return null;
                }
                return new ColorInfo(Hcl.Define.HclUtil.IntToColor(colorValue));
            }

            // 선택 셀 또는 테이블에 대한 색상    
            return uiHelper.GetParameterSet(ParamType.Value).ToColorInfo();
            
        }

        /// <summary>
        /// 상태를 변경한다.(abstract)
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="flag"></param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            ColorPicker colorPickerWidget = widget as ColorPicker;
            if (colorPickerWidget == null)
                return;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            // RecentColor
            colorPickerWidget.RecentColors = HclApp.RecentManager.GetColors(HclApp.PathManager.AppName);

            // ColorScheme, DefaultPalette
            if (frame.IsChangedColorScheme(colorPickerWidget.ColorScheme.ToColorSchemeParameterSet()))
            {
                // The using block disposes the parameter set once the scheme and palette have been
                // copied out of it.
                using (var curParam = uiHelper.GetParameterSet(HclAppModule.ParameterType.GlobalColorSchme))
                {
                    if (curParam != null)
                    {
                        var scheme = curParam.ToColorScheme();
                        colorPickerWidget.ColorScheme = scheme;
                        // Ten default entries in the order light 1, dark 1, light 2, dark 2, then
                        // accents 1 to 6; they are scheme-style references rather than fixed
                        // colors, resolved through the widget's ColorScheme.
                        var currentThemePalette = new ColorInfo[10]
                        {
                            new ColorInfo(ColorSchemeStyle.lt1),
                            new ColorInfo(ColorSchemeStyle.dk1),
                            new ColorInfo(ColorSchemeStyle.lt2),
                            new ColorInfo(ColorSchemeStyle.dk2),
                            new ColorInfo(ColorSchemeStyle.accent1),
                            new ColorInfo(ColorSchemeStyle.accent2),
                            new ColorInfo(ColorSchemeStyle.accent3),
                            new ColorInfo(ColorSchemeStyle.accent4),
                            new ColorInfo(ColorSchemeStyle.accent5),
                            new ColorInfo(ColorSchemeStyle.accent6)
                        };
                        colorPickerWidget.SetDefaultPaletteColors(currentThemePalette, null);
                    }
                }
            }

            ColorInfo colorInfo = GetColorInfo();
            if (colorInfo != null)
            {
                // Scheme-style indices are passed through the UI helper's ColorMapping before they
                // are shown.
                if (colorInfo.Type == ColorInfoType.ColorSchemeStyle)
                    colorInfo.ColorSchemeStyle = (ColorSchemeStyle)uiHelper.ColorMapping((int)colorInfo.ColorSchemeStyle);

                // Links the color to the picker's scheme so scheme-style values resolve against
                // the one installed above.
                colorInfo.ColorSchemeRef = colorPickerWidget.ColorScheme;
            }

            // A null result clears the current color, as happens for the two sentinel values in
            // GetColorInfo.
            colorPickerWidget.CurrentColor = colorInfo;
        }
    }
}
