using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using HclAppModule;
using BriraTor;

namespace Hcl.Updater.Shape
{
    // [ 클래스 요약 ]
    // 도형/표의 윤곽선 무늬 채우기 패널의 업데이트를 담당하는 Updater 클래스 입니다.
    // IDC_HatchStyleButton 위젯을 업데이트 합니다.

    // [ 상속 클래스 ] : BrushUpdater

    internal class HatchBrushUpdater : BrushUpdater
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

            TalretecParameterSet parameterSet = GetParameterSet();
            if (parameterSet == null)
                return;

            // The hatch sub-set (40965) gates the whole update, and other brush kinds return
            // early.
            if (!parameterSet.ItemExist(40965))
            {
                parameterSet = null;
                return;
            }

            TalretecParameterSet hatchSet = parameterSet.GetItemSet(40965);
            if (hatchSet == null)
            {
                parameterSet = null;
                return;
            }

            // [ 변수 요약 ]
            // hatchStyle                                   : 무늬 버튼에 대한 Button 객체

            Button hatchStyle = widget.Find("IDC_HatchStyleButton", true) as Button;
            // If the style button is missing, nothing else in the panel is updated, including the
            // colours and alphas.
            if (hatchStyle == null)
            {
                hatchSet.Dispose();
                parameterSet = null;
                return;
            }

            // [ 변수 요약 ]
            // hatchStyle_                                  : 무늬 스타일
            uint hatchStyle_ = 0;
            if (hatchSet.ItemExist(40961))
                hatchStyle_ = (uint)hatchSet.GetUInt(40961);
            hatchStyle.SelectedIndex = (int)hatchStyle_;


            // [ 무늬 채우기 전경색 영역 ]

            // [ 변수 요약 ]
            // hatchForeColorButton                         : 무늬 채우기 전경 컬러에 대한 ColorButton 객체
            // hatchForeColorInfo                           : 무늬 채우기 전경 컬러 정보
            
            ColorButton hatchForeColorButton = widget.Find("IDC_ForegroundColorButton", true) as ColorButton;
            ColorInfo hatchForeColorInfo = null;
            if (hatchForeColorButton != null)
            {
                if (hatchSet.ItemExist(40962))
                {
                    TalretecParameterSet hatchForeColorSet = hatchSet.GetItemSet(40962);
                    hatchForeColorInfo = ParameterSetUtil.ToColorInfo(hatchForeColorSet);

                    hatchForeColorSet.Dispose();

                    TalretecParameterSet colorSchemeObj = helper.GetParameterSet(ParameterType.ColorScheme, -1, -1);
                    ColorScheme colorScheme = null;
                    if (colorSchemeObj != null)
                    {
                        colorScheme = ParameterSetUtil.ToColorScheme(colorSchemeObj);
                        colorSchemeObj.Dispose();
                        colorSchemeObj = null;
                    }
                    // The scheme is attached so that theme colours can resolve; it is fetched
                    // fresh each time.
                    hatchForeColorInfo.ColorSchemeRef = colorScheme;
                }

                // When the colour item is missing this assigns null, which clears the button.
                hatchForeColorButton.ColorInfo = hatchForeColorInfo;
            }

            // [ 변수 요약 ]
            // hatchForeAlphaSlider                         : 전경 불투명도 슬라이더에 대한 ITalretecNumberEditable 객체
            // hatchForeAlphaSpin                           : 전경 불투명도 스핀에 대한 ITalretecNumberEditable 객체
            // hatchForeAlpha                               : 무늬 채우기 전경 알파값

            ITalretecNumberEditable hatchForeAlphaSlider = widget.Find("IDC_ForegroundAlphaSlider", true) as ITalretecNumberEditable;
            ITalretecNumberEditable hatchForeAlphaSpin = widget.Find("IDC_ForegroundAlphaSpin", true) as ITalretecNumberEditable;
            // Both alpha widgets must exist; if either is missing, neither is updated.
            if (hatchForeAlphaSlider != null && hatchForeAlphaSpin != null)
            {
                if (hatchSet.ItemExist(40964))
                {
                    // Alpha is stored from 0 to 1 and shown as a percentage, so 0.4 shows as 40.
                    float hatchForeAlpha = hatchSet.GetFloat(40964) * 100;
                    hatchForeAlphaSlider.Value = hatchForeAlpha;
                    hatchForeAlphaSpin.Value = hatchForeAlpha;
                }
                else
                {
                    hatchForeAlphaSlider.IsDontCare = true;
                    hatchForeAlphaSpin.IsDontCare = true;
                }
            }

            // [ 무늬 채우기 배경색 영역 ]

            // [ 변수 요약 ]
            // hatchBackColorButton                         : 무늬 채우기 배경 컬러에 대한 ColorButton 객체
            // hatchBackColorInfo                           : 무늬 채우기 배경 컬러 정보
            
            ColorButton hatchBackColorButton = widget.Find("IDC_BackgroundColorButton", true) as ColorButton;
            ColorInfo hatchBackColorInfo = null;
            if (hatchBackColorButton != null)
            {
                if (hatchSet.ItemExist(40963))
                {
                    TalretecParameterSet hatchBackColorSet = hatchSet.GetItemSet(40963);
                    hatchBackColorInfo = ParameterSetUtil.ToColorInfo(hatchBackColorSet);

                    hatchBackColorSet.Dispose();

                    TalretecParameterSet colorSchemeObj = helper.GetParameterSet(ParameterType.ColorScheme, -1, -1);
                    ColorScheme colorScheme = null;
                    if (colorSchemeObj != null)
                    {
                        colorScheme = ParameterSetUtil.ToColorScheme(colorSchemeObj);
                        colorSchemeObj.Dispose();
                        colorSchemeObj = null;
                    }
                    hatchBackColorInfo.ColorSchemeRef = colorScheme;
                }

                hatchBackColorButton.ColorInfo = hatchBackColorInfo;
            }

            // [ 변수 요약 ]
            // hatchBackAlphaSlider                         : 배경 불투명도 슬라이더에 대한 ITalretecNumberEditable 객체
            // hatchBackAlphaSpin                           : 배경 불투명도 스핀에 대한 ITalretecNumberEditable 객체
            // hatchBackAlpha                               : 무늬 채우기 배경 알파값

            ITalretecNumberEditable hatchBackAlphaSlider = widget.Find("IDC_BackgroundAlphaSlider", true) as ITalretecNumberEditable;
            ITalretecNumberEditable hatchBackAlphaSpin = widget.Find("IDC_BackgroundAlphaSpin", true) as ITalretecNumberEditable;
            if (hatchBackAlphaSlider != null && hatchBackAlphaSpin != null)
            {
                // Within the hatch set, 40965 is the background alpha, not the hatch sub-set key
                // used on the parent set.
                if (hatchSet.ItemExist(40965))
                {
                    float hatchBackAlpha = hatchSet.GetFloat(40965) * 100;
                    hatchBackAlphaSlider.Value = hatchBackAlpha;
                    hatchBackAlphaSpin.Value = hatchBackAlpha;
                }
                else
                {
                    hatchBackAlphaSlider.IsDontCare = true;
                    hatchBackAlphaSpin.IsDontCare = true;
                }
            }

            // 채우기와 테두리에 대한 설정을 해준다.
            SetRecentBrush(parameterSet);

            hatchSet.Dispose();
            parameterSet = null;
        }
    }
}
