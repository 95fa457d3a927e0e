/*
 * Fills a gradient brush panel from the current brush parameter set. Each entry of the stop array
 * under item 40968 of subset 40964 becomes a GradientStopData with its colour tied to the current
 * colour scheme, its position and its alpha scaled by 100, and the array is pushed into the slider
 * found under the widget. The add and delete buttons are enabled against the slider's maximum and
 * minimum stop counts. The stops combo is rebuilt with one entry per stop, and its selection picks
 * the stop shown in the position, colour and transparency controls. OutlineGradientBrushUpdater
 * runs the same flow on the outline brush by overriding GetParameterSet and SetRecentBrush.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using HclAppModule;
using BriraTor;

namespace Hcl.Updater.Shape
{
    using Data = Talretec.Controls.Data;
    // [ 클래스 요약 ]
    // 도형의 Gradient 브러시 패널의 업데이트를 담당하는 Updater 클래스 입니다.
    // IDC_GradationSlider 위젯을 업데이트 합니다.

    // [ 상속 클래스 ] : BrushUpdater

    internal class GradientBrushUpdater : BrushUpdater
    {
        /// <summary>
        /// Don't care 상태로 설정합니다.
        /// </summary>
        /// <param name="widget">Don't care 상태로 설정할 위젯</param>
        private void SetDonCare(Widget widget)
        {
            // Null widgets are ignored, so callers need no check of their own.
            if (widget == null)
                return;

            // The widget is only disabled; IsDontCare is left as it was.
            widget.IsEnabled = false;
        }

        /// <summary>
        /// 입력된 Widget의 데이터를 업데이트합니다.
        /// </summary>
        /// <param name="widget"> 데이터를 업데이트 할 Widget </param>
        /// <param name="flag"> 사용하지 않음 </param>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // The returns up to the missing 40964 check leave the widget untouched, while the
            // later failure paths disable it through SetDonCare.
            if (widget == null)
                return;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            UIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;

            // The set comes from the virtual GetParameterSet, so a derived class decides which
            // brush is read.
            TalretecParameterSet parameterSet = GetParameterSet();
            if (parameterSet == null)
                return;

            if (!parameterSet.ItemExist(40964))
            {
                parameterSet = null;
                return;
            }

            // [ 변수 요약 ]
            // gradientFillSet/gradientFillArraySet         : 그라데이션 채우기의 파라미터셋/파라미터배열셋
            // gradientStopCount                            : 그라데이션 스톱 개수
            // gradientStops                                : 화면 갱신을 위한 그라데이션 스톱 배열

            // 현재 속성 정보를 얻어옵니다.
            TalretecParameterSet gradientFillSet = parameterSet.GetItemSet(40964);
            if (gradientFillSet == null)
            {
                SetDonCare(widget);
                parameterSet = null;
                return;
            }

            // Without the stop array under 40968 there is nothing to show, so the panel is
            // disabled.
            if (!gradientFillSet.ItemExist(40968))
            {
                SetDonCare(widget);

                gradientFillSet.Dispose();
                gradientFillSet = null;
                parameterSet = null;
                return;
            }

            TalretecParameterArray gradientFillArraySet = gradientFillSet.GetItemArray(40968);
            // A count of zero gives an empty stop array; the combo is then left empty and the
            // method returns before SetRecentBrush is called.
            int gradientStopCount = gradientFillArraySet.GetCount();

            // 그라데이션 채우기 Slider에 설정할 Data를 구성한다.
            GradientStopData[] gradientStops = new GradientStopData[gradientStopCount];
            // Array index i matches combo entry i, so the combo selection can index gradientStops
            // directly.
            for (int i = 0; i < gradientStopCount; i++)
            {
                // 그라데이션 스톱의 Alpha 값은 0 ~ 1 사이의 값이지만 
                // Widget에 설정하기 위해서는 0 ~ 100 사이의 값으로 변경시켜준다.
                TalretecParameterSet gradientFill = gradientFillArraySet.GetItemSet(i);
                float position = gradientFill.GetFloat(40963);
                // The stored alpha is scaled to the 0–100 range of the widgets, for example 0.5
                // becomes 50.
                float alpha = gradientFill.GetFloat(40962) * 100;

                // 컬러
                TalretecParameterSet colorObj = gradientFill.GetItemSet(40961) as TalretecParameterSet;
                // The colour is converted before its subset and the stop set are disposed.
                ColorInfo colorInfo = ParameterSetUtil.ToColorInfo(colorObj);

                gradientFill.Dispose();
                colorObj.Dispose();
                colorObj = null;

                // 컬러의 ColorScheme은 항상 검색해서 얻어오도록 하자.
                TalretecParameterSet colorSchemeObj = helper.GetParameterSet(ParameterType.ColorScheme, -1, -1);
                // The colour scheme is fetched again for every stop, and if none is returned the
                // colour keeps a null scheme reference.
                ColorScheme colorScheme = null;
                if (colorSchemeObj != null)
                {
                    colorScheme = ParameterSetUtil.ToColorScheme(colorSchemeObj);
                    colorSchemeObj.Dispose();
                    colorSchemeObj = null;
                }
                if (colorInfo != null)
                    colorInfo.ColorSchemeRef = colorScheme;
                
                // A stop whose colour cannot be converted leaves its array slot null.
                if (colorInfo != null)
                {
                    GradientStopData gradientInfo = new GradientStopData(colorInfo, position);
                    gradientStops[i] = gradientInfo;
                    // The cast to byte drops the fraction of the scaled alpha, so 50.9 becomes 50.
                    gradientStops[i].Alpha = (byte)alpha;
                }
            }
            gradientFillArraySet.Dispose();
            gradientFillArraySet = null;

            if (gradientStops.Length != gradientStopCount)
                return;

            // Gradation Slider를 Update한다.
            GradationSlider gradationSlider = widget.Find("IDC_GradationSlider", true) as GradationSlider;
            // The slider receives the stops before the combo is rebuilt, because the combo
            // selection reads back the slider's selected stop index.
            if (gradationSlider != null)
                gradationSlider.SetGradientStopsData(gradientStops);

            // 스톱 추가 버튼 설정
            Button gradientAddStopButton = widget.Find("IDC_GradationAddStop", true) as Button;
            if (gradientAddStopButton != null && gradationSlider != null)
            {
                // Adding is blocked once the count reaches the slider maximum; with a maximum of
                // 10 and 10 stops the button is disabled.
                if (gradationSlider.MaxGradientStops <= gradientStopCount)
                    gradientAddStopButton.IsEnabled = false;
                else
                    gradientAddStopButton.IsEnabled = true;
            }

            // 스톱 삭제 버튼 설정
            Button gradientDeleteStopButton = widget.Find("IDC_GradationDeleteStop", true) as Button;
            if (gradientDeleteStopButton != null && gradationSlider != null)
            {
                // Deleting is blocked at the slider minimum; with a minimum of 2 and 2 stops the
                // button is disabled.
                if (gradientStopCount <= gradationSlider.MinGradientStops)
                    gradientDeleteStopButton.IsEnabled = false;
                else
                    gradientDeleteStopButton.IsEnabled = true;
            }

            // 선택된 그라데이션 스톱의 인덱스를 구하기 위해 그라데이션 슬라이더에 
            // 현재 선택된 그라데이션 스톱의 인덱스를 얻는다.
            int stopsIndex = 0;
            Combo gradientStopsCombo = widget.Find("IDC_GradationStopsCombo", true) as Combo;
            if (gradientStopsCombo != null)
            {
                // Without a slider, stopsIndex stays 0 and the first stop is selected.
                if (gradationSlider != null)
                    stopsIndex = gradationSlider.GetSelectedGradientStopIndex();

                // Combo 변경
                string sGradientStop = HclApp.StringManager.GetString("IDS_GradientStop", false);
                
                gradientStopsCombo.Clear();
                for (int i = 0; i < gradientStopCount; i++)
                {
                    // Each label is the resource string followed by a 1-based number, while the
                    // stored data value is the 0-based index i.
                    gradientStopsCombo.Add(new Data(sGradientStop + (i + 1) , null, i));
                }
                
                // An out-of-range slider index falls back to 0; if the slider reports 4 but there
                // are only 3 stops, entry 0 is selected.
                if (stopsIndex >= 0 && stopsIndex < gradientStopCount)
                    gradientStopsCombo.SelectedIndex = stopsIndex;
                else
                    gradientStopsCombo.SelectedIndex = 0;                    
            }

            // 그라데이션 스톱 콤보박스 인덱스가 실제 그라데이션 스톱의 범위 안에 있는지 확인한다.
            if (gradientStopsCombo == null || gradientStopsCombo.SelectedIndex >= gradientStopCount || gradientStopsCombo.SelectedIndex < 0)
                return;

            // 선택된 그라데이션 스톱의 Position 을 설정한다.
            Spin gradientStopsPosition = widget.Find("IDC_GradationPosition", true) as Spin;
            if (gradientStopsPosition != null)
                gradientStopsPosition.Value = gradientStops[gradientStopsCombo.SelectedIndex].Offset * 100.0;

            // 선택된 그라데이션 스톱 색상을 설정한다.
            ColorButton stopColorButton = widget.Find("IDC_GradationStopColor", true) as ColorButton;
            if (stopColorButton != null)
            {
                // The Luminance effect is removed from a new ColorInfo built from the stop colour
                // before the button shows it.
                ColorInfo stopColorInfo = new ColorInfo(gradientStops[gradientStopsCombo.SelectedIndex].ColorInfo);
                if (stopColorInfo.ColorEffect != null)
                    stopColorInfo.ColorEffect.Remove(ColorEffectType.Luminance);
                stopColorButton.ColorInfo = stopColorInfo;
            }

            // 선택된 그라데이션 스톱 컬러 피커를 설정한다.
            ColorPicker stopColorPicker = widget.Find("IDC_GradationStopColorPicker", true) as ColorPicker;
            if (stopColorPicker != null)
            {
                // The picker gets its own ColorInfo, built the same way as the colour button's.
                ColorInfo curStopColorInfo = new ColorInfo(gradientStops[gradientStopsCombo.SelectedIndex].ColorInfo);
                if (curStopColorInfo.ColorEffect != null)
                    curStopColorInfo.ColorEffect.Remove(ColorEffectType.Luminance);
                stopColorPicker.CurrentColor = curStopColorInfo;
            }

            // 선택된 그라데이션 스톱 투명도를 설정한다.
            ITalretecNumberEditable stopTransparencySlider = widget.Find("IDC_GradientStopTransparencySlider", true) as ITalretecNumberEditable;
            if (stopTransparencySlider != null)
                stopTransparencySlider.Value = gradientStops[gradientStopsCombo.SelectedIndex].Alpha;

            ITalretecNumberEditable stopTransparencySpin = widget.Find("IDC_GradientStopTransparencySpin", true) as ITalretecNumberEditable;
            // The spin and the slider both show the same alpha value.
            if (stopTransparencySpin != null)
                stopTransparencySpin.Value = gradientStops[gradientStopsCombo.SelectedIndex].Alpha;

            // 그라데이션 설정을 채우기와 테두리 양쪽에 설정해준다.
            SetRecentBrush(parameterSet);

            // The fill subset is disposed only here, after every control has read the stop array.
            gradientFillSet.Dispose();
            gradientFillSet = null;
            parameterSet = null;
        }
    }
}
