/*
 * Keeps slide-show widgets in step with the current HslFrame, such as menu items, lists, edits,
 * panels and color buttons. Every override reads the frame afresh from HslApp.Instance.Current and
 * treats a null frame as nothing to show. Most classes declare only an empty constructor and take
 * all behaviour from HslUpdater or HslCheckableUpdater. The rest override one of these hooks:
 * OnUpdate to write into a widget, OnIsChecked or OnIsEnabled to answer a state question, or
 * OnGetSelectedIndex to pick a list entry. Queries go through the frame directly or through its UI
 * helper or show marker, and each of these may be null and is checked before use.
 * CursorBaseUpdater lets each cursor and ink subclass fix one cursor type in its constructor and
 * share a single checked test.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Office.Util;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Hsl.Define;

namespace Hsl.Updater.SlideShow
{
    /// <summary>
    /// Declares only an empty constructor, so every behaviour of this updater comes from
    /// HslUpdater.
    /// </summary>
    class ViewShowUpdater : HslUpdater
    {
        public ViewShowUpdater() { }
    }

    class ShowCurrentUpdater : HslUpdater
    {
        public ShowCurrentUpdater() { }
    }

    class ShowNextUpdater : HslUpdater
    {
        public ShowNextUpdater() { }
    }

    class ShowPreviousUpdater : HslUpdater
    {
        public ShowPreviousUpdater() { }
    }

    class ShowFirstUpdater : HslUpdater
    {
        public ShowFirstUpdater() { }
    }

    class ShowLastUpdater : HslUpdater
    {
        public ShowLastUpdater() { }
    }

    class NavigatorDocListUpdater : HslUpdater
    {
        /// <summary>
        /// Checks a navigator document menu item when its Id, parsed as an integer, equals the show
        /// marker's current navigator document index. Id must be a decimal integer string, since
        /// int.Parse throws otherwise. Example: Id "2" with current index 2 checks the item, while
        /// index 0 leaves it unchecked.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            MenuItemBase item = widget as MenuItemBase;
            if (item == null)
            {
                return;
            }

            // Unchecking before any lookup means a missing frame or marker leaves the item
            // unchecked rather than keeping an old check.
            item.IsChecked = false;

            // The frame is fetched on every update, so the result follows whichever frame is
            // current at that moment.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslShowMarker marker = frame.GetShowMarker();
            if (marker == null)
            {
                return;
            }

            if (marker.GetCurrentNavigatorDocumentIndex() == int.Parse(item.Id))
            {
                item.IsChecked = true;
            }
        }
    }

    class NavigatorPageListUpdater : HslUpdater
    {
        /// <summary>
        /// Same scheme as the document list, but the Id is compared against the marker's current
        /// navigator page index.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            MenuItemBase item = widget as MenuItemBase;
            if (item == null)
            {
                return;
            }

            item.IsChecked = false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslShowMarker marker = frame.GetShowMarker();
            if (marker == null)
            {
                return;
            }

            if (marker.GetCurrentNavigatorPageIndex() == int.Parse(item.Id))
            {
                item.IsChecked = true;
            }
        }
    }

    class ShowHelpUpdater : HslUpdater
    {
        public ShowHelpUpdater() { }
    }

    class AutoTransitionUpdater : HslCheckableUpdater
    {
        #region override method

        /// <summary>
        /// Reports the UI helper's auto-transition setting, and falls back to unchecked when there
        /// is no frame or helper.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            return uiHelper.IsShowAutoTransition();
        }

        #endregion
    }

    class QuitRunShowUpdater : HslUpdater
    {
        public QuitRunShowUpdater() { }
    }

    class PreviewHandlerCopyUpdater : HslUpdater
    {
        public PreviewHandlerCopyUpdater() { }
    }

    class BreakBlackScreenUpdater : HslUpdater
    {
        public BreakBlackScreenUpdater() { }
    }

    class BreakWhiteScreenUpdater : HslUpdater
    {
        public BreakWhiteScreenUpdater() { }
    }

    class VisibleInkUpdater : HslCheckableUpdater
    {
        public VisibleInkUpdater() { }
    }

    class ShowEmpasisEffectStartUpdater : HslCheckableUpdater
    {
        public ShowEmpasisEffectStartUpdater() { }
    }

    class ShowEmpasisEffectStopUpdater : HslCheckableUpdater
    {
        public ShowEmpasisEffectStopUpdater() { }
    }

    class ThemeShowButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Enabled only if the base class allows it and the current frame enables action 53473.
        /// With no frame the button is disabled.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(53473, true);
        }
    }

    class ViewThemeShowUpdater : HslUpdater
    {
        public ViewThemeShowUpdater() { }
    }

    /// <summary>
    /// Derives from ViewThemeShowUpdater, so anything added there also reaches this button updater.
    /// </summary>
    class ViewThemeShowButtonUpdater : ViewThemeShowUpdater
    {
        public ViewThemeShowButtonUpdater() { }
    }

    class ThemeShowListUpdater : HslUpdater
    {
        /// <summary>
        /// Selects the list entry for the current theme-show type, but only in lists whose Id names
        /// one of the four groups. An unknown Id, a missing frame or helper, or a widget that is
        /// not a List leaves the selection untouched.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            List list = widget as List;
            if (list == null)
            {
                return;
            }

            int groupIndex = GetGroupIndex(list.Id);
            if (groupIndex == -1)
            {
                return;
            }

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            int themeType = uiHelper.GetThemeShowType();
            // A -1 from GetIndex is assigned too, so a group list that does not hold the current
            // type gets SelectedIndex -1.
            list.SelectedIndex = GetIndex(themeType, groupIndex);
        }

        /// <summary>
        /// Maps a list Id to a group number: media 0, season 1, others 2, custom 3. Any other
        /// string gives -1, which OnUpdate takes as not a theme list.
        /// </summary>
        private int GetGroupIndex(string groupString)
        {
            switch (groupString)
            {
                // 미디어
                case "IDC_Media":
                    return 0;

                // 계절
                case "IDC_Season":
                    return 1;

                // 기타
                case "IDC_Others":
                    return 2;

                // 사용자 테마쇼
                case "IDC_Custom":
                    return 3;

                default:
                    break;
            }
            return -1;
        }

        /// <summary>
        /// Turns a theme-show type into a position inside the given group, or -1 when the type
        /// belongs to another group. Type 0 is the only custom entry; types 1 to 3 are media
        /// positions 0 to 2, types 4 to 7 are season positions 0 to 3, and types 8 to 13 are other
        /// positions 0 to 5. Example: type 6 in the season list (group 1) gives 2, while the same
        /// type in the media list gives -1, so only one group's list gets a non-negative index.
        /// Types outside 0 to 13 give -1 for every group.
        /// </summary>
        private int GetIndex(int type, int groupIndex)
        {
            switch (type)
            {
                // 사용자 테마쇼
                case 0:
                    if (groupIndex == 3)
                        return 0;
                    break;

                // 미디어
                case 1:
                    if (groupIndex == 0)
                        return 0;
                    break;

                case 2:
                    if (groupIndex == 0)
                        return 1;
                    break;

                case 3:
                    if (groupIndex == 0)
                        return 2;
                    break;

                // 계절
                case 4:
                    if (groupIndex == 1)
                        return 0;
                    break;

                case 5:
                    if (groupIndex == 1)
                        return 1;
                    break;

                case 6:
                    if (groupIndex == 1)
                        return 2;
                    break;

                case 7:
                    if (groupIndex == 1)
                        return 3;
                    break;

                // 기타
                case 8:
                    if (groupIndex == 2)
                        return 0;
                    break;

                case 9:
                    if (groupIndex == 2)
                        return 1;
                    break;

                case 10:
                    if (groupIndex == 2)
                        return 2;
                    break;

                case 11:
                    if (groupIndex == 2)
                        return 3;
                    break;

                case 12:
                    if (groupIndex == 2)
                        return 4;
                    break;

                case 13:
                    if (groupIndex == 2)
                        return 5;
                    break;
            }
            return -1;
        }
    }

    class ThemeShowCustomLinearUpdater : HslUpdater
    {
        /// <summary>
        /// Shows the linear panel only for the custom theme show, type 0. A missing frame or a
        /// non-Linear widget returns before any change and leaves visibility as it was.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            Linear linear = widget as Linear;
            if (linear == null)
            {
                return;
            }

            // 사용자 테마쇼가 아닐 경우 해당 콤보에 대해 숨김으로 설정
            linear.Visibility = AttrType.Visibility.Hide;

            // The panel is already hidden at this point, so a missing helper leaves it hidden, the
            // same as any non-custom type.
            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            // 사용자 테마쇼일 경우 해당 콤보에 대해 보임으로 설정
            if (uiHelper.GetThemeShowType() == 0)
            {
                linear.Visibility = AttrType.Visibility.Show;
            }
        }
    }

    class SetupThemeShowDlgUpdater : HslUpdater
    {
        public SetupThemeShowDlgUpdater() { }
    }

    class CustomShowDlgUpdater : HslUpdater
    {
        public CustomShowDlgUpdater() { }
    }

    class CreateShowDlgUpdater : HslUpdater
    {
        public CreateShowDlgUpdater() { }
    }

    class HideSlideUpdater : HslCheckableUpdater
    {
        public HideSlideUpdater() { }
    }

    class ShowSlideFixedUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Selects the entry matching the UI helper's show preview view state, and uses index 0
        /// when there is no frame or helper. The id argument is not consulted.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return 0;
            }

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return 0;
            }

            return uiHelper.GetShowPreviewViewState();
        }
    }

    class RehearsalUpdater : HslUpdater
    {
        public RehearsalUpdater() { }
    }

    class RehearsalGoUpdater : HslUpdater
    {
        public RehearsalGoUpdater() { }
    }

    class RehearsalPauseUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Checked while the frame reports the rehearsal as paused; unchecked when there is no
        /// frame.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.IsReheasalPause();
        }
    }

    class RehearsalRepeatUpdater : HslUpdater
    {
        public RehearsalRepeatUpdater() { }
    }

    class RehearsalTimeUpdater : HslUpdater
    {
        /// <summary>
        /// Writes the current rehearsal time into the edit as hh:mm:ss. A missing frame or a
        /// non-Edit widget leaves the text unchanged.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Edit edit = widget as Edit;
            if (edit == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // Division by 1000 turns milliseconds into whole seconds and drops any fraction. The
            // result is then split with integer division: 3725000 gives 3725 s, which is 1 h, 2
            // min, 5 s and the text "01:02:05".
            uint totalSec = frame.GetRehearsalTime() / 1000;

            uint nHour = totalSec / 3600;
            uint nMin = (totalSec % 3600) / 60;
            uint nSec = totalSec % 60;

            // Each field is padded to at least two digits, but hours do not wrap, so 100 hours
            // print as "100:00:00".
            edit.Text = String.Format("{0:00}:{1:00}:{2:00}", nHour, nMin, nSec);
        }
    }

    class RehearsalTotalTimeUpdater : HslUpdater
    {
        /// <summary>
        /// Uses the same millisecond-to-hh:mm:ss conversion as RehearsalTimeUpdater, applied to the
        /// total rehearsal time and written into a label caption.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Label label = widget as Label;
            if (label == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            uint totalSec = frame.GetRehearsalTotalTime() / 1000;

            uint nHour = totalSec / 3600;
            uint nMin = (totalSec % 3600) / 60;
            uint nSec = totalSec % 60;

            label.Caption = String.Format("{0:00}:{1:00}:{2:00}", nHour, nMin, nSec);
        }
    }

    class UseTimingsUpdater : HslCheckableUpdater
    {
        public UseTimingsUpdater() { }
    }

    class ShowMediaControlsUpdater : HslCheckableUpdater
    {
        #region override method

        /// <summary>
        /// Reports the UI helper's media-controls setting; unchecked when the frame or helper is
        /// missing.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            return uiHelper.IsShowMediaCtrls();
        }

        #endregion
    }

    class ViewShowsDlgUpdater : HslUpdater
    {
        public ViewShowsDlgUpdater() { }
    }

    class SetupShowDlgUpdater : HslUpdater
    {
        public SetupShowDlgUpdater() { }
    }

    class SetupStampDlgUpdater : HslUpdater
    {
        public SetupStampDlgUpdater() { }
    }

    class ShowEmpasisEffectUpdater : HslCheckableUpdater
    {
        public ShowEmpasisEffectUpdater() { }
    }

    class EmphasisColorUpdater : HslUpdater
    {
        /// <summary>
        /// Enabled only if the base allows it and the frame enables action 34355.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.IsEnabledAction(34355, true);
        }

        /// <summary>
        /// Paints the color button with the current emphasis color. It attaches a color scheme from
        /// the helper's color parameter set when one is returned. Without a widget, frame, helper
        /// or ColorButton the button is left as it was.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
            {
                return;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            HslAppModule.HslUIHelper uihelper = frame.GetUIHelper();
            if (uihelper == null)
            {
                return;
            }

            ColorButton btn = null;
            if (widget is ColorButton)
            {
                btn = widget as ColorButton;
            }

            if (btn == null)
            {
                return;
            }

            // The color value is split into bytes in machine order. On a little-endian machine the
            // lowest byte becomes red, the next green and the next blue, and any higher byte is
            // ignored. Example: 0x00FF8040 gives bytes 40, 80, FF, which means red 0x40, green
            // 0x80 and blue 0xFF.
            byte[] colorByteArray = BitConverter.GetBytes(uihelper.GetEmphasisColor());
            ColorInfo colorinfo = new ColorInfo(System.Windows.Media.Color.FromRgb(colorByteArray[0], colorByteArray[1], colorByteArray[2]));
            // When null comes back, the color is still assigned but without a scheme.
            BriraTor.TalretecParameterSet ps =
                uihelper.GetParameterSet(HslAppModule.ParameterType.PT_COLOR, -1, -1);
            if (ps != null)
            {
                ColorScheme cs = ParameterSetUtil.ToColorScheme(ps);
                if (colorinfo != null)
                {
                    colorinfo.ColorSchemeRef = cs;
                }
                // Disposed right after the scheme is built from it, so the parameter set is not
                // held past this call.
                ps.Dispose();
            }
            btn.ColorInfo = colorinfo;
        }
    }

    class EmphasisColorListUpdater : HslColorPickerUpdater
    {
        public EmphasisColorListUpdater() :
            base(HslAppModule.ParameterType.PT_NONE)
        {
        }

        /// <summary>
        /// Builds the emphasis color with the same byte split as EmphasisColorUpdater but attaches
        /// no color scheme. Returns null when there is no frame or helper.
        /// </summary>
        protected override ColorInfo OnGetColorInfo()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return null;
            }

            HslAppModule.HslUIHelper uihelper = frame.GetUIHelper();
            if (uihelper == null)
            {
                return null;
            }

            byte[] colorByteArray = BitConverter.GetBytes(uihelper.GetEmphasisColor());
            return new ColorInfo(System.Windows.Media.Color.FromRgb(colorByteArray[0], colorByteArray[1], colorByteArray[2]));
        }
    }

    class ShowPageListDlgUpdater : HslUpdater
    {
        public ShowPageListDlgUpdater() { }
    }

    class RemoveRecordTimeAllUpdater : HslUpdater
    {
        public RemoveRecordTimeAllUpdater() { }
    }

    class RemoveDescriptionCurrentPageUpdater : HslUpdater
    {
        public RemoveDescriptionCurrentPageUpdater() { }
    }

    class RemoveDescriptionAllUpdater : HslUpdater
    {
        public RemoveDescriptionAllUpdater() { }
    }

    /// <summary>
    /// Shared checked test for cursor and ink items. Each subclass fixes CursorType in its
    /// constructor, and the item is checked when the frame's current show cursor type equals it.
    /// With no frame every such item reads as unchecked.
    /// </summary>
    abstract class CursorBaseUpdater : HslCheckableUpdater
    {
        /// <summary>
        /// Set by each subclass constructor. If a subclass does not set it, the property keeps the
        /// enum's default value.
        /// </summary>
        protected HslDef.HslSlideShowCursorType CursorType
        {
            get;
            set;
        }

        protected override bool OnIsChecked()
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.GetShowCursorType() == CursorType;
        }
    }

    class CursorArrowUpdater : CursorBaseUpdater
    {
        /// <summary>
        /// The arrow item is tied to CursorNone, so it is checked whenever the frame reports
        /// CursorNone.
        /// </summary>
        public CursorArrowUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorNone;
        }
    }

    class CursorAimingPointUpdater : CursorBaseUpdater
    {
        public CursorAimingPointUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorAimingPoint;
        }
    }

    class CursorTripleChevronsArrowUpdater : CursorBaseUpdater
    {
        public CursorTripleChevronsArrowUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorTripleChevronsArrow;
        }
    }

    class CursorRedArrowUpdater : CursorBaseUpdater
    {
        public CursorRedArrowUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorRedArrow;
        }
    }

    class CursorBatonUpdater : CursorBaseUpdater
    {
        public CursorBatonUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorBaton;
        }
    }

    class CursorLaserRedUpdater : CursorBaseUpdater
    {
        public CursorLaserRedUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorLaserRed;
        }
    }

    class CursorLaserBlueUpdater : CursorBaseUpdater
    {
        public CursorLaserBlueUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorLaserBlue;
        }
    }

    class CursorLaserGreenUpdater : CursorBaseUpdater
    {
        public CursorLaserGreenUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorLaserGreen;
        }
    }

    class CursorLaserYellowUpdater : CursorBaseUpdater
    {
        public CursorLaserYellowUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorLaserYellow;
        }
    }

    class PenPointerUpdater : CursorBaseUpdater
    {
        public PenPointerUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorPenPointer;
        }
    }

    class PointerSpotlightUpdater : HslUpdater
    {
        public PointerSpotlightUpdater() { }
    }

    class SpotlightZoomInUpdater : HslUpdater
    {
        public SpotlightZoomInUpdater() { }
    }

    class PointerSpotLaserUpdater : HslCheckableUpdater
    {
        public PointerSpotLaserUpdater() { }
    }

    class PointerLineLaserUpdater : HslCheckableUpdater
    {
        public PointerLineLaserUpdater() { }
    }

    class AutoArrowModeUpdater : HslCheckableUpdater
    {
        public AutoArrowModeUpdater() { }
    }


    class ShowArrowModeUpdater : HslCheckableUpdater
    {
        public ShowArrowModeUpdater() { }
    }

    class HideArrowModeUpdater : HslCheckableUpdater
    {
        public HideArrowModeUpdater() { }
    }

    class StampButtonUpdater : HslUpdater
    {
        /// <summary>
        /// Enabled only when the base allows it and the frame enables action 53476.
        /// GetDRMCommandName below gives "StampButton" as this updater's command name.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.IsEnabledAction(53476, true);
        }

        protected override string GetDRMCommandName()
        {
            return "StampButton";
        }
    }

    class Stamp1Updater : HslUpdater
    {
        /// <summary>
        /// Enabled only when the base allows it and the frame enables action 53477.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(53477, true);
        }
        // Stamp1
        protected override string GetDRMCommandName()
        {
            return "Stamp1";
        }
    }

    class Stamp2Updater : HslUpdater
    {
        /// <summary>
        /// Enabled only when the base allows it and the frame enables action 53478.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return false;

            return frame.IsEnabledAction(53478, true);
        }
        // Stamp2
        protected override string GetDRMCommandName()
        {
            return "Stamp2";
        }
    }

    class Stamp1ListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Selects the stamp index the helper holds for this updater's ActionId, not for the id
        /// argument. Uses index 0 when there is no frame or helper.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return 0;
            }

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return 0;
            }
            return uiHelper.GetStampIndex(ActionId);
        }
    }

    class Stamp2ListUpdater : HslSelectEditableUpdater
    {
        /// <summary>
        /// Same as Stamp1ListUpdater. Each of the two asks by its own ActionId.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return 0;
            }

            HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return 0;
            }
            return uiHelper.GetStampIndex(ActionId);
        }
    }

    class EraseStampUpdater : HslUpdater
    {
        public EraseStampUpdater() { }
    }

    class ShowMemoUpdater : HslUpdater
    {
        /// <summary>
        /// Enabled only when the base allows it and the frame enables action 34525.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
            {
                return false;
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            return frame.IsEnabledAction(34525, true);
        }
    }

    class ShowVisibleMemoUpdater : HslCheckableUpdater
    {
        public ShowVisibleMemoUpdater() { }
    }

    class ShowAddMemoUpdater :HslUpdater
    {
        public ShowAddMemoUpdater() { }
    }

    class ShowEditMemoUpdater : HslUpdater
    {
        public ShowEditMemoUpdater() { }
    }

    class ShowCopyMemoUpdater : HslUpdater
    {
        public ShowCopyMemoUpdater() { }
    }

    class ShowInsertMemoUpdater : HslUpdater
    {
        public ShowInsertMemoUpdater() { }
    }
    class ShowRemoveMemoUpdater : HslUpdater
    {
        public ShowRemoveMemoUpdater() { }
    }


    #region Ink 관련 Updater
    /// <summary>
    /// Pen items reuse the cursor comparison, so each pen is checked when the frame's cursor type
    /// is that pen's type.
    /// </summary>
    class InkPenUpdater : CursorBaseUpdater
    {
        public InkPenUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorPen;
        }
    }

    class InkSignPenUpdater : CursorBaseUpdater
    {
        public InkSignPenUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorSignPen;
        }
    }

    class InkMarkerSignPenUpdater : CursorBaseUpdater
    {
        public InkMarkerSignPenUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorMarkerSignPen;
        }
    }

    class InkMarkerPenUpdater : CursorBaseUpdater
    {
        public InkMarkerPenUpdater()
        {
            CursorType = HslDef.HslSlideShowCursorType.CursorMarkerPen;
        }
    }

    /// <summary>
    /// Unlike the pens, the eraser is a plain checkable updater with no cursor type of its own.
    /// </summary>
    class InkEraseUpdater : HslCheckableUpdater
    {
        public InkEraseUpdater() { }
    }
    #endregion
}
