/*
 * Refreshes the image-fill brush panel from the brush parameter set given by the base class's
 * GetParameterSet. It reads the image fill sub-set (40966), takes the opacity from a nested
 * picture-effects set, and sets the rotate-with-shape check. It then uses the stored tile rect
 * type to pick one of three layouts: both option panels hidden when the type is absent, tile
 * controls when it is any value but 1, and stretch insets when it is 1. The current frame's UI
 * helper is needed only for the chart-form test. The parent set is handed to SetRecentBrush once
 * the widgets are filled in.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Foundation.Interface;
using HclAppModule;
using BriraTor;
using TalretecVisibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Hcl.Updater.Shape
{
    /// <summary>
    /// OnUpdate is the only override here; it reads the brush data through the base class's
    /// GetParameterSet and reports it back through SetRecentBrush.
    /// </summary>
    internal class ImageBrushUpdater : BrushUpdater
    {
        /// <summary>
        /// The flag argument is never read; the outcome depends only on the widget tree and the
        /// current brush parameter set.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // Every later Find searches under this widget, so a null widget returns before any
            // lookup.
            if (widget == null)
                return;

            // The frame and helper are checked before the parameter set, so a missing frame
            // returns without hiding the panels or disabling the tile check.
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            // The helper is used only later, for GetSelectedChartForm when the rotate check is
            // updated.
            UIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return;

            TalretecParameterSet parameterSet = GetParameterSet();
            // Without a brush set the tile and stretch panels are hidden and the tile check is
            // cleared and disabled, so stale values are not shown.
            if (parameterSet == null)
            {
                // IDC_ImageBrushTileStyle is looked up first, and the panels are hidden only if
                // this check exists; without it the method returns with nothing changed.
                Check stretchOrTileCheck = widget.Find("IDC_ImageBrushTileStyle", true) as Check;
                if (stretchOrTileCheck != null)
                {
                    Linear stretchWidgetSet = widget.Find("IDC_StretchWidgetSet", true) as Linear;
                    if (stretchWidgetSet != null)
                    {
                        // Each child of the stretch set is collapsed one by one; the Linear
                        // container itself keeps its own visibility.
                        foreach (Widget panelWidget in stretchWidgetSet.Children)
                            panelWidget.Visibility = TalretecVisibility.Collapse;
                    }

                    Linear tileWidgetSet = widget.Find("IDC_TileWidgetSet", true) as Linear;
                    if (tileWidgetSet != null)
                    {
                        foreach (Widget panelWidget in tileWidgetSet.Children)
                            panelWidget.Visibility = TalretecVisibility.Collapse;
                    }
                    
                    stretchOrTileCheck.IsChecked = false;
                    stretchOrTileCheck.IsEnabled = false;
                }
                return;
            }

            // The tile check is re-enabled here because a previous update with no brush set may
            // have disabled it.
            Check stretchOrTile = widget.Find("IDC_ImageBrushTileStyle", true) as Check;
            if (stretchOrTile != null)
                stretchOrTile.IsEnabled = true;

            // A set without the image fill sub-set returns now, so only the re-enabled tile check
            // has changed.
            if (!parameterSet.ItemExist(40966))
            {
                parameterSet = null;
                return;
            }

            // Inside this sub-set the same numeric keys take new meanings, so each key below is
            // read from imageFill, not from the parent set.
            TalretecParameterSet imageFill = parameterSet.GetItemSet(40966);
            if (imageFill == null)
            {
                parameterSet = null;
                return;
            }

            // 불투명도 업데이트
            float transparency = 0;
            // The transparency starts at 0, so a missing effects set, alpha set or alpha item
            // shows 0 on both widgets rather than a don't-care state.
            if (imageFill.ItemExist(40974))
            {
                TalretecParameterSet imagePictureEffects = imageFill.GetItemSet(40974);
                if (imagePictureEffects != null)
                {
                    // The opacity sits two levels down: effects set 40974, then alpha set 40962,
                    // then float item 40961.
                    if (imagePictureEffects.ItemExist(40962))
                    {
                        // [ 변수 요약 ]
                        // pictureAlphaSet                      : 불투명도 슬라이더 또는 스핀에 대한 파라미터 셋
                        // transparency                         : 불투명도 값

                        TalretecParameterSet pictureAlphaSet = imagePictureEffects.GetItemSet(40962);
                        if (pictureAlphaSet != null)
                        {
                            if (pictureAlphaSet.ItemExist(40961))
                            {
                                // Stored from 0 to 1 and shown as a percentage, so 0.25 shows as
                                // 25.
                                transparency = pictureAlphaSet.GetFloat(40961) * 100;
                            }

                            // The inner alpha set is released before its parent effects set, and
                            // both are released before any widget is touched.
                            pictureAlphaSet.Dispose();
                            pictureAlphaSet = null;
                        }
                    }

                    imagePictureEffects.Dispose();
                    imagePictureEffects = null;
                }
            }

            // The slider and spin are each set on their own, so one can be updated even when the
            // other is missing.
            ITalretecNumberEditable imageAlphaSlider = widget.Find("IDC_ImageAlphaSlider", true) as ITalretecNumberEditable;
            if (imageAlphaSlider != null)
                imageAlphaSlider.Value = transparency;

            ITalretecNumberEditable imageAlphaSpin = widget.Find("IDC_ImageAlphaSpin", true) as ITalretecNumberEditable;
            if (imageAlphaSpin != null)
                imageAlphaSpin.Value = transparency;

            // 아이템과 함께 회전 체크 업데이트
            if (imageFill.ItemExist(40973))
            {
                // This check is touched only when item 40973 exists; otherwise it keeps both the
                // checked and enabled state from the last update.
                Check imageBrushRotateWithShape = widget.Find("IDC_ImageBrushRotateWithShape", true) as Check;
                if (imageBrushRotateWithShape != null)
                {
                    // A stored 0 shows unchecked, while both 1 and 2 show checked.
                    int shapePos = imageFill.GetInt(40973);
                    // Any non-zero value counts as checked.
                    imageBrushRotateWithShape.IsChecked = shapePos == 0 ? false : true;

                    // The check is disabled whenever a chart form is selected, matching the other
                    // rotate-with-shape updaters.
                    imageBrushRotateWithShape.IsEnabled = helper.GetSelectedChartForm() == -1 ? true : false;
                }
            }

            // 늘이기 또는 바둑판식으로 반복 업데이트
            // [ 변수 요약 ]
            // tileRectType                                : 바둑판식으로 반복의 상하좌우 모두 다를때인지 아닌 경우인지 판단하는 인덱스

            int tileRectType = -1;
            // Inside the image fill, 40966 is the tile rect type, not the parent's image fill key;
            // -1 means the item is absent.
            if (imageFill.ItemExist(40966))
            {
                tileRectType = imageFill.GetInt(40966);
            }

            // This lookup uses the same ID as stretchOrTile above, and the check it finds drives
            // the choice between tile and stretch mode.
            Check imageBrushTileStylelCheck = widget.Find("IDC_ImageBrushTileStyle", true) as Check;
            if (imageBrushTileStylelCheck != null)
            {
                // With no rect type, both the stretch and tile panels are hidden and the mode
                // check is cleared.
                if (tileRectType == -1)
                {
                    Linear stretchWidgetSet = widget.Find("IDC_StretchWidgetSet", true) as Linear;
                    if (stretchWidgetSet != null)
                    {
                        foreach (Widget panelWidget in stretchWidgetSet.Children)
                            panelWidget.Visibility = TalretecVisibility.Collapse;
                    }

                    Linear tileWidgetSet = widget.Find("IDC_TileWidgetSet", true) as Linear;
                    if (tileWidgetSet != null)
                    {
                        foreach (Widget panelWidget in tileWidgetSet.Children)
                            panelWidget.Visibility = TalretecVisibility.Collapse;
                    }

                    imageBrushTileStylelCheck.IsChecked = false;
                }
                else if (tileRectType != 1)
                {
                    // Every rect type except -1 and 1 comes here, including values the symmetry
                    // combo does not list.
                    imageBrushTileStylelCheck.IsChecked = true;

                    // 바둑판식으로 반복
                    int index = 0;
                    // When item 40971 is missing, the nine alignment buttons keep their previous
                    // checked states.
                    if (imageFill.ItemExist(40971))
                    {
                        // The keys 0 to 8 run row by row from the top-left corner, so index 4 is
                        // the centre and index 8 is the bottom-right corner.
                        Dictionary<int, string> tileDic = new Dictionary<int, string>()
                        {
                            { 0, "IDC_TileLeftTop"},
                            { 1, "IDC_TileTop"},
                            { 2, "IDC_TileRightTop"},

                            { 3, "IDC_TileLeft"},
                            { 4, "IDC_TileCenter"},
                            { 5, "IDC_TileRight"},

                            { 6, "IDC_TileLeftBottom"},
                            { 7, "IDC_TileBottom"},
                            { 8, "IDC_TileRightBottom"}
                        };

                        // Exactly one of the nine alignment buttons is checked, the one matching
                        // the stored index; an index outside 0 to 8 clears all of them.
                        index = imageFill.GetInt(40971);
                        // Every key from 0 to 8 is present, so TryGetValue always succeeds; for
                        // example, a stored index of 2 checks IDC_TileRightTop and clears the
                        // other eight buttons.
                        for (int i = 0; i < tileDic.Count; i++)
                        {
                            string ctrCode = "";
                            // Buttons that are not found are skipped, so a layout that has only
                            // some of the nine still updates those it has.
                            if (tileDic.TryGetValue(i, out ctrCode))
                            {
                                Button tileCheck = widget.Find(ctrCode, true) as Button;
                                if (tileCheck != null)
                                {
                                    if (index == i)
                                        tileCheck.IsChecked = true;
                                    else
                                        tileCheck.IsChecked = false;
                                }
                            }
                        }
                    }

                    // The offsets are written as stored, with no scaling, unlike the scale spins
                    // below.
                    float tileOffsetX = 0;
                    // Each offset or scale spin is written only when its item exists; a missing
                    // item leaves the spin showing its old value.
                    if (imageFill.ItemExist(40967))
                    {
                        tileOffsetX = imageFill.GetFloat(40967);
                        Spin tileOffsetXSpin = widget.Find("IDC_TileOffsetX", true) as Spin;
                        if (tileOffsetXSpin != null)
                            tileOffsetXSpin.Value = tileOffsetX;
                    }

                    float tileOffsetY = 0;
                    if (imageFill.ItemExist(40968))
                    {
                        tileOffsetY = imageFill.GetFloat(40968);
                        Spin tileOffsetYSpin = widget.Find("IDC_TileOffsetY", true) as Spin;
                        if (tileOffsetYSpin != null)
                            tileOffsetYSpin.Value = tileOffsetY;
                    }

                    float tileScaleX = 0;
                    if (imageFill.ItemExist(40969))
                    {
                        tileScaleX = imageFill.GetFloat(40969);
                        Spin tileScaleXSpin = widget.Find("IDC_TileScaleX", true) as Spin;
                        // The scale is stored as a fraction and shown as a percentage, so 1.0
                        // shows as 100.
                        if (tileScaleXSpin != null)
                            tileScaleXSpin.Value = tileScaleX * 100;
                    }

                    float tileScaleY = 0;
                    if (imageFill.ItemExist(40970))
                    {
                        tileScaleY = imageFill.GetFloat(40970);
                        Spin tileScaleYSpin = widget.Find("IDC_TileScaleY", true) as Spin;
                        if (tileScaleYSpin != null)
                            tileScaleYSpin.Value = tileScaleY * 100;
                    }

                    Combo tileSymmetryCombo = widget.Find("IDC_TileSymmetry", true) as Combo;
                    if (tileSymmetryCombo != null)
                    {
                        // The combo's selection is rebuilt from the rect type on each update, not
                        // kept from the previous state.
                        int tileSymmetryIndex = 0;
                        // The stored type values and the combo order differ, so they are mapped: 0
                        // to 0, 3 to 1, 2 to 2 and 4 to 3; any other value falls back to 0.
                        switch (tileRectType)
                        {
                            case 0:
                                tileSymmetryIndex = 0;
                                break;
                            case 2:
                                tileSymmetryIndex = 2;
                                break;
                            case 3:
                                tileSymmetryIndex = 1;
                                break;
                            case 4:
                                tileSymmetryIndex = 3;
                                break;
                            // Any other type that reaches this branch, such as 5, selects the
                            // first combo entry, the same as type 0.
                            default:
                                tileSymmetryIndex = 0;
                                break;
                        }
                        tileSymmetryCombo.SelectedIndex = tileSymmetryIndex;
                    }

                    // In tiling mode the stretch widgets are hidden and the tile widgets are
                    // shown.
                    Linear stretchWidgetSet = widget.Find("IDC_StretchWidgetSet", true) as Linear;
                    if (stretchWidgetSet != null)
                    {
                        foreach (Widget panelWidget in stretchWidgetSet.Children)
                            panelWidget.Visibility = TalretecVisibility.Collapse;
                    }

                    Linear tileWidgetSet = widget.Find("IDC_TileWidgetSet", true) as Linear;
                    if (tileWidgetSet != null)
                    {
                        foreach (Widget panelWidget in tileWidgetSet.Children)
                            panelWidget.Visibility = TalretecVisibility.Show;
                    }
                }
                else
                {
                    // A rect type of exactly 1 selects stretch mode, so the mode check is cleared
                    // even when the stretch rect is missing.
                    imageBrushTileStylelCheck.IsChecked = false;

                    // 늘이기
                    if (imageFill.ItemExist(40972))
                    {
                        // When the stretch rect item 40972 is missing, neither panel's visibility
                        // changes, so the layout from the last update stays on screen.
                        TalretecParameterSet rect = null;
                        rect = imageFill.GetItemSet(40972);

                        // Inside the rect, 40961 to 40964 are left, top, right and bottom; for
                        // example, stored insets of 0.1 and 0.25 show as 10 and 25.
                        if (rect.ItemExist(40961))
                        {
                            // Each inset is stored as a fraction of the size and shown as a
                            // percentage, so 0.1 shows as 10.
                            float stretchLeft = rect.GetFloat(40961) * 100;
                            Spin stretchLeftSpin = widget.Find("IDC_StretchLeft", true) as Spin;
                            if (stretchLeftSpin != null)
                                stretchLeftSpin.Value = stretchLeft;
                        }

                        if (rect.ItemExist(40963))
                        {
                            float stretchRight = rect.GetFloat(40963) * 100;
                            Spin stretchRightSpin = widget.Find("IDC_StretchRight", true) as Spin;
                            if (stretchRightSpin != null)
                                stretchRightSpin.Value = stretchRight;
                        }

                        if (rect.ItemExist(40962))
                        {
                            float stretchTop = rect.GetFloat(40962) * 100;
                            Spin stretchTopSpin = widget.Find("IDC_StretchTop", true) as Spin;
                            if (stretchTopSpin != null)
                                stretchTopSpin.Value = stretchTop;
                        }

                        if (rect.ItemExist(40964))
                        {
                            float stretchBottom = rect.GetFloat(40964) * 100;
                            Spin stretchBottomSpin = widget.Find("IDC_StretchBottom", true) as Spin;
                            if (stretchBottomSpin != null)
                                stretchBottomSpin.Value = stretchBottom;
                        }

                        // The rect is released once its four insets are read, before any panel
                        // visibility is changed.
                        rect.Dispose();
                        rect = null;

                        // The tile children are hidden before the stretch children are shown,
                        // which mirrors the order used in the tiling branch.
                        Linear tileWidgetSet = widget.Find("IDC_TileWidgetSet", true) as Linear;
                        if (tileWidgetSet != null)
                        {
                            foreach (Widget panelWidget in tileWidgetSet.Children)
                                panelWidget.Visibility = TalretecVisibility.Collapse;
                        }

                        Linear stretchWidgetSet = widget.Find("IDC_StretchWidgetSet", true) as Linear;
                        if (stretchWidgetSet != null)
                        {
                            foreach (Widget panelWidget in stretchWidgetSet.Children)
                            {
                                // Both visibility and enabled state are set on each stretch child,
                                // so the enabled state follows the current isTextTab value on
                                // every refresh.
                                Widget childPanel = panelWidget as Widget;
                                childPanel.Visibility = TalretecVisibility.Show;
                                // The stretch widgets are disabled when isTextTab is true.
                                childPanel.IsEnabled = isTextTab == true ? false : true;
                            }
                        }
                    }
                }
            }

            // 그림자 채우기와 테두리에 대한 브러시 정보 설정
            SetRecentBrush(parameterSet);

            // The image fill is disposed only on this path; the early returns above leave it
            // undisposed.
            imageFill.Dispose();
            imageFill = null;
            // The parent set is set to null but never disposed in this method, on this path or on
            // any of the early returns.
            parameterSet = null;
        }
    }
}
