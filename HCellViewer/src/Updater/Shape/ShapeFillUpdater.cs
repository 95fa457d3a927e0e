/*
 * Updaters for the shape fill and outline controls. Each one overrides hooks of its base updater,
 * such as enable state, visibility, list contents or a full update, and reads the active frame
 * through HclApp.Instance.Current, its UIHelper or its DocProxy. When no frame is current, these
 * hooks return -1, false or 0, or make no change, instead of failing. Several classes only bind a
 * base updater to a property key or parameter type in their constructor. The gradient updaters
 * rearrange the dark and bright list sections of a popup, and keep a color picker in step with the
 * document's color scheme and with the color of the button that owns the picker.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Util;
using Talretec.Foundation.UI.Views;
using Talretec.Controls.Panels;
using Talretec.Controls.Native;
using HclEngineWrapper;
using BriraTor;
using System.Windows;
using HclAppModule;
using Talretec.Office.UI;
using System.Windows.Interop;
using Talretec.Foundation.UI;
using System.Security.Cryptography;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Resources;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Windows.Shapes;
using System.Windows.Media.TextFormatting;

namespace Hcl.Updater.Shape
{
    // 도형 꾸러미
    class ShapeStyleListUpdater : HclListOwnerDrawUpdater
    {
        /// <summary>
        /// Sets a fixed 54 by 54 image size for the owner-drawn style thumbnails.
        /// </summary>
        public ShapeStyleListUpdater()
        {
            this.ImageWidth = 54;
            this.ImageHeight = 54;
        }

        /// <summary>
        /// Starts the list with no selection. The real selection is supplied later by
        /// OnGetSelectedIndex.
        /// </summary>
        protected override void OnInitList(Talretec.Controls.Widgets.List list)
        {
            if (list == null)
                return;

            list.SelectedIndex = -1;
        }

        /// <summary>
        /// The item count is fixed at 42 for every id, so it has to match the number of styles the
        /// helper can report.
        /// </summary>
        protected override int OnGetItemCount(string id)
        {
            return 42;
        }

        /// <summary>
        /// Every item belongs to the single group 0.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }

        /// <summary>
        /// Returns -1, meaning no selection, when there is no frame or no UIHelper. Otherwise it
        /// returns the shape style index that UIHelper reports for the current selection.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame current = HclApp.Instance.Current;
            if (current == null)
                return -1;

            UIHelper uiHelper = (UIHelper)current.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetShapeStyleIndex();
        }
    }
    // 윤곽선 없음
    class OutlineEmptyUpdater : HclCheckableUpdater
    {
    }

    // 윤곽선 색 버튼
    class OutlineColorUpdater : ColorButtonUpdater
    {
        /// <summary>
        /// Binds the shared color button behaviour to the OUTLINE_COLOR property key.
        /// </summary>
        public OutlineColorUpdater()
            : base(HclAppProperty.Key.OUTLINE_COLOR)
        {
        }
    }

    // 윤곽선 색 목록
    class OutlineColorListUpdater : HclColorPickerUpdater
    {
        /// <summary>
        /// The picker reads and writes the Outline parameter set.
        /// </summary>
        public OutlineColorListUpdater()
            : base(ParameterType.Outline)
        {
        }
    }

    // 채우기 없음
    class FillEmptyUpdater : HclCheckableUpdater
    {
    }

    // 채우기 색 버튼
    class FillColorUpdater : ColorButtonUpdater
    {
        /// <summary>
        /// Binds the shared color button behaviour to the FillColor property key.
        /// </summary>
        public FillColorUpdater()
            : base(HclAppProperty.Key.FillColor)
        {
        }

        /// <summary>
        /// Disables the button when there is no frame or when the selected object type is 12. In
        /// every other case the base enable rule decides. The null check has to come first because
        /// DocProxy is reached through Current.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (HclApp.Instance.Current == null)
                return false;

            int selectedObjectType = HclApp.Instance.Current.DocProxy.GetSelectedObjectType();

            if (selectedObjectType == 12)
                return false;

            return base.OnIsEnabled();
        }
    }

    // 도형 효과 버튼
    class ShapeEffectButtonUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            // With no current frame, the null-conditional gives a null docProxy. The shape effect
            // check is then skipped and the base rule alone decides.
            HclAppModule.HclDocProxy docProxy = HclApp.Instance.Current?.DocProxy;
            if (docProxy != null)
            {
                if (!docProxy.IsShapeEffectEnabled())
                    return false;
            }

            return base.OnIsEnabled();
        }
    }

    // 채우기 색 목록
    class FillColorListUpdater : HclColorPickerUpdater
    {
        public FillColorListUpdater()
            : base(ParameterType.Fill)
        {

        }
    }
    class FillMenuGroupUpdater : HclUpdater
    {
        /// <summary>
        /// A disabled button inside a drop container is collapsed rather than shown greyed out, and
        /// any other button is shown. Widgets that are not buttons keep their visibility.
        /// </summary>
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            if (widget == null)
                return;

            Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
            if (button != null)
            {
                if (!button.IsEnabled &&
                    button.ContainerType == ContainerType.Drop)
                {
                    button.Visibility = AttrType.Visibility.Collapse;
                    return;
                }

                button.Visibility = AttrType.Visibility.Show;
            }
        }
    }

    //그레이디언트 선형
    class FillGradationLinearUpdater : HclUpdater
    {
        /// <summary>
        /// Virtual, so a subclass can change the layout by reporting another group type. It returns
        /// 0 when there is no frame or helper, and 0 falls into the branch that shows both lists.
        /// </summary>
        protected virtual int GetGradientGroupType()
        {
            HclFrame current = HclApp.Instance.Current;
            if (current == null)
                return 0;

            UIHelper uiHelper = (UIHelper)current.GetUIHelper();
            if (uiHelper == null)
                return 0;

            return uiHelper.GetGradientGroupType();
        }

        /// <summary>
        /// Finds the two separators and the two lists by id. If any of them is missing it returns
        /// without touching the layout. Group types 1 and 3 leave only the bright section, type 4
        /// leaves only the dark section, and any other value shows both sections with their own
        /// captions.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
                return;

            Linear linear = widget as Linear;
            if (linear == null)
                return;

            HclFrame current = HclApp.Instance.Current;
            if (current == null)
                return;

            UIHelper uiHelper = (UIHelper)current.GetUIHelper();
            if (uiHelper == null)
                return;

            int groupType = this.GetGradientGroupType();

            Talretec.Controls.Widgets.Separator darkSeparator = linear.Find("IDC_DarkSeparator", true) as Talretec.Controls.Widgets.Separator;
            if (darkSeparator == null)
                return;

            Talretec.Controls.Widgets.List dark = linear.Find("IDC_Dark", true) as Talretec.Controls.Widgets.List;
            if (dark == null)
                return;

            Talretec.Controls.Widgets.Separator brightSeparator = linear.Find("IDC_BrightSeparator", true) as Talretec.Controls.Widgets.Separator;
            if (brightSeparator == null)
                return;

            Talretec.Controls.Widgets.List bright = linear.Find("IDC_Bright", true) as Talretec.Controls.Widgets.List;
            if (bright == null)
                return;

            // A section counts as shown by its separator's visibility. The visibility of the list
            // itself is not read.
            bool darkShow = false;
            bool brightShow = false;

            if (darkSeparator.Visibility == AttrType.Visibility.Show)
                darkShow = true;
            if (brightSeparator.Visibility == AttrType.Visibility.Show)
                brightShow = true;

            // Example: group type 3 with both sections shown resets the popup height, collapses
            // the dark pair, leaves the bright pair shown and captions its separator as the
            // gradation heading.
            if (groupType == 1 || groupType == 3)
            {
                if (darkShow && brightShow)
                {
                    // Walks up from the native element of the linear panel to the enclosing
                    // PopupBorder and, if one is found, asks it to reset its height measure. Here
                    // this happens only when two sections are about to become one.
                    PopupBorder popupBorder = Talretec.Controls.Views.Util.FindParent<PopupBorder>((DependencyObject)linear.GetNativeImpl());
                    if (popupBorder != null)
                        popupBorder.ResetHeightMeasure();
                }

                if (darkShow)
                {
                    darkSeparator.Visibility = AttrType.Visibility.Collapse;
                    dark.Visibility = AttrType.Visibility.Collapse;
                }

                if (brightShow == false)
                {
                    brightSeparator.Visibility = AttrType.Visibility.Show;
                    bright.Visibility = AttrType.Visibility.Show;
                }

                brightSeparator.Caption = HclApp.StringManager.GetString("IDS_Gradation");
            }
            else if (groupType == 4)
            {
                // Mirror of the branch above: the popup height is reset when both sections were
                // shown, the dark pair is kept and the bright pair is collapsed.
                if (darkShow && brightShow)
                {
                    PopupBorder popupBorder = Talretec.Controls.Views.Util.FindParent<PopupBorder>((DependencyObject)linear.GetNativeImpl());
                    if (popupBorder != null)
                        popupBorder.ResetHeightMeasure();
                }

                if (darkShow == false)
                {
                    darkSeparator.Visibility = AttrType.Visibility.Show;
                    dark.Visibility = AttrType.Visibility.Show;
                }

                if (brightShow)
                {
                    brightSeparator.Visibility = AttrType.Visibility.Collapse;
                    bright.Visibility = AttrType.Visibility.Collapse;
                }

                darkSeparator.Caption = HclApp.StringManager.GetString("IDS_Gradation");
            }
            else
            {
                // The height is reset only when exactly one section was shown, that is, when the
                // layout grows from one section to two.
                if (darkShow && !brightShow || darkShow == false && brightShow)
                {
                    PopupBorder popupBorder = Talretec.Controls.Views.Util.FindParent<PopupBorder>((DependencyObject)linear.GetNativeImpl());
                    if (popupBorder != null)
                        popupBorder.ResetHeightMeasure();
                }

                if (darkShow == false)
                {
                    darkSeparator.Visibility = AttrType.Visibility.Show;
                    dark.Visibility = AttrType.Visibility.Show;
                }

                if (brightShow == false)
                {
                    brightSeparator.Visibility = AttrType.Visibility.Show;
                    bright.Visibility = AttrType.Visibility.Show;
                }

                // Both captions are restored because group types 1, 3 and 4 overwrite one of them
                // with the gradation heading.
                brightSeparator.Caption = HclApp.StringManager.GetString("IDS_FillGradationBrightList");
                darkSeparator.Caption = HclApp.StringManager.GetString("IDS_FillGradationDarkList");
            }
        }
    }

    // 그레이디언트 중지 색
    class HclGradationStopColorPickerUpdater : HclUpdater
    {
        /// <summary>
        /// Holds the owning color button once it has been found. OnSetColorButton does nothing
        /// further after that.
        /// </summary>
        ColorButton m_ColorButton = null;
        protected ParameterType parameterType;
        public HclGradationStopColorPickerUpdater(ParameterType parameterType)
        {
            this.parameterType = parameterType;
        }

        /// <summary>
        /// Order of work: resolve the owning button, load the recent colors, rebuild the scheme and
        /// palette if they changed, then show the button's current color in the picker.
        /// </summary>
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
                return;

            HclFrame current = HclApp.Instance.Current;
            if (current == null)
                return;

            UIHelper uiHelper = (UIHelper)current.GetUIHelper();
            if (uiHelper == null)
                return;

            ColorPicker colorPicker = widget as ColorPicker;
            if (colorPicker == null)
                return;

            this.OnSetColorButton(colorPicker);

            // Recent colors are looked up by the application name and reloaded on every update.
            colorPicker.RecentColors = ((OfficeRecentManager)HclApp.RecentManager).GetColors(HclApp.PathManager.AppName, null);
            // The scheme and palette are rebuilt only when the frame reports that the picker's
            // scheme differs from the document's scheme.
            if (current.IsChangedColorScheme(colorPicker.ColorScheme.ToColorSchemeParameterSet()) == true)
            {
                TalretecParameterSet args = uiHelper.GetParameterSet(ParameterType.ColorScheme, -1, -1);
                if (args != null)
                {
                    ColorScheme scheme = args.ToColorScheme();
                    colorPicker.ColorScheme = scheme;

                    // Ten default palette entries, in this order: dk1, lt1, dk2, lt2, then accent1
                    // to accent6.
                    var paletteLists = new ColorInfo[]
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
                        new ColorInfo(ColorSchemeStyle.accent6),
                    };

                    colorPicker.SetDefaultPaletteColors(paletteLists, null);
                    args.Dispose();
                }
            }

            // This is null while no owning button has been found, and in that case the picker's
            // current color is left as it is.
            ColorInfo colorInfo = this.OnGetColorInfo();
            if (colorInfo != null)
            {
                // A scheme-style color is remapped through UIHelper.ColorMapping before it is
                // shown. Colors of other types are passed through unchanged.
                if (colorInfo.Type == ColorInfoType.ColorSchemeStyle)
                    colorInfo.ColorSchemeStyle = (ColorSchemeStyle)uiHelper.ColorMapping((int)colorInfo.ColorSchemeStyle);

                colorPicker.CurrentColor = colorInfo;
                // The color is tied to the picker's scheme, which may just have been replaced
                // above.
                colorInfo.ColorSchemeRef = colorPicker.ColorScheme;
            }
        }

        /// <summary>
        /// Expects the picker to sit two levels below a ColorButton. If either parent is missing,
        /// or the grandparent is not a ColorButton, the field stays null and the lookup is tried
        /// again on the next update.
        /// </summary>
        protected virtual void OnSetColorButton(ColorPicker colorPicker)
        {
            if (m_ColorButton != null)
                return;

            if (colorPicker.Parent == null)
                return;

            if (colorPicker.Parent.Parent == null)
                return;

            m_ColorButton = colorPicker.Parent.Parent as ColorButton;
        }

        /// <summary>
        /// Virtual, so a subclass can take the color from another source. It returns null when no
        /// button has been found.
        /// </summary>
        protected virtual ColorInfo OnGetColorInfo()
        {
            if (m_ColorButton == null)
                return null;

            return m_ColorButton.ColorInfo;
        }
    }

    // 그레이디언트 중지 색
    class GradationStopColorPickerUpdater : HclGradationStopColorPickerUpdater
    {
        /// <summary>
        /// Stop color picker that works on the Fill parameter set.
        /// </summary>
        public GradationStopColorPickerUpdater()
            : base(ParameterType.Fill)
        {
        }
    }

    // 그림(화면, 파일) dlg
    class FillPictureDlgUpdater : HclUpdater
    {
        /// <summary>
        /// Same rule as FillMenuGroupUpdater: a disabled button inside a drop container is
        /// collapsed, and any other button is shown.
        /// </summary>
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            if (widget == null)
                return;

            Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
            if (button != null)
            {
                if (!button.IsEnabled &&
                    button.ContainerType == ContainerType.Drop)
                {
                    button.Visibility = AttrType.Visibility.Collapse;
                    return;
                }

                button.Visibility = AttrType.Visibility.Show;
            }
        }
    }

    // 개체가 하나라도 있을 때 활성화되는 버튼
    class HclContainsShapesUpdater : HclUpdater
    {
        /// <summary>
        /// Re-evaluated on each call. The widget is shown if the helper reports a shape or a
        /// picture, if a chart form other than -1 is selected, or if DocProxy reports object type 6
        /// or 1 as selected with a false second argument. Otherwise it is collapsed. Nothing
        /// changes when there is no widget or no current frame.
        /// </summary>
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            if (widget == null || HclApp.Instance.Current == null)
                return;

            UIHelper uiHelper = HclApp.Instance.Current.GetUIHelper();

            Talretec.Controls.Widgets.Widget w = widget as Talretec.Controls.Widgets.Widget;
            if (w != null)
                ((Talretec.Controls.Views.View)w).Visibility = (uiHelper.ContainsShape() || uiHelper.ContainsPicture() || uiHelper.GetSelectedChartForm() != -1 || HclApp.Instance.Current.DocProxy.IsObjectSelected(6, false) || HclApp.Instance.Current.DocProxy.IsObjectSelected(1, false)) ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
        }
    }

    // 그레이디언트
    class FillGradationButtonUpdater : HclContainsShapesUpdater
    {
    }

    // 그림 효과
    class FillTextureButtonUpdater : HclContainsShapesUpdater
    {
    }

    // 무늬
    class FillHatchButtonUpdater : HclContainsShapesUpdater
    {
    }

    // 클립아트대화상자 모드버튼
    class FillInsertClipartDlgUpdater : HclLightSizeUpdater
    {
    }

    /// <summary>
    /// Enabled only when the base rule allows it and the current frame reports action 40969 as
    /// enabled. The base rule is checked first, so the frame is not consulted when the base rule
    /// already disables the control.
    /// </summary>
    class InsertPictureClipboardUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
                return false;

            HclFrame current = HclApp.Instance.Current;
            if (current == null)
                return false;

            return current.IsEnabledAction(40969);
        }
    }
}
