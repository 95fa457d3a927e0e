/*
 * Refreshes the shape-property widgets of the viewer's UI from the current document state. Each
 * class derives from HclUpdater or one of its number-edit, checkbox or select variants and
 * overrides only the hooks the base calls: OnUpdate, OnVisible, OnIsEnabled, OnIsChecked, or the
 * small virtuals GetColorInfo, GetParameterSet and SetRecentBrush; classes with no body rely
 * wholly on their base. The overrides reach the document through HclApp.Instance.Current and its
 * UIHelper, read parameter sets, push values into widgets and dispose most of the sets they read.
 * SizePropertyZoneUpdater also turns the workspace manager's pending size edits into recorded
 * macro calls, either on an update with flag -1 or when its zone is hidden, and then clears that
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talretec.Office.Util;
using Talretec.Controls.Widgets;
using BriraTor;
using Talretec.Controls.Manager;
using System.Windows;
using Talretec.Controls.Views;

namespace Hcl.Updater.Shape
{
    /// <summary>
    /// Keeps size-related macro recording in step with the size property zone and decides whether
    /// the zone is shown. It implements IDisposable because it subscribes to the zone's native
    /// visibility event.
    /// </summary>
    class SizePropertyZoneUpdater : HclUpdater, IDisposable
    {
        /// <summary>
        /// Zone captured on the first update; it holds the visibility subscription until Dispose
        /// removes it.
        /// </summary>
        private Zone m_zone = null;
        protected override void OnUpdate(Widget widget, int flag)
        {
            Talretec.Controls.Views.FrameWindow frameWindow = HclDlgApp.FrameManager.CurrentFrame;

            // Runs only while m_zone is still null, so the handler is attached once and repeated
            // updates do not add duplicate subscriptions.
            if (m_zone == null)
            {
                m_zone = widget as Zone;
                m_zone.GetNativeImpl().IsVisibleChanged += SizePropertyZoneUpdater_IsVisibleChanged;                
            }

            // Flag -1 forces a flush of pending edits, but only while the document is recording a
            // macro and a current frame exists.
            if (flag == -1 && HclApp.Instance.Current.DocProxy.IsMacroRecord() && frameWindow != null)
            {
                double modifiedValue = 0;
                // Walks the dictionary by index with ElementAt; each key selects one Record call,
                // and keys outside the six shape cases record nothing.
                for (int i = 0; i < frameWindow.WorkspaceManager.ModifiedControlDic.Count; i++)
                {
                    modifiedValue = frameWindow.WorkspaceManager.ModifiedControlDic.ElementAt(i).Value;

                    switch (frameWindow.WorkspaceManager.ModifiedControlDic.ElementAt(i).Key)
                    {
                        case WorkspaceManager.ModifiedControl.ShapeWidthChanged:
                            HclApp.Instance.Current.DocProxy.RecordSetWidthMacro(modifiedValue);
                            break;
                        case WorkspaceManager.ModifiedControl.ShapeHeightChanged:
                            HclApp.Instance.Current.DocProxy.RecordSetHeightMacro(modifiedValue);
                            break;
                        case WorkspaceManager.ModifiedControl.ShapeAngleChanged:
                            HclApp.Instance.Current.DocProxy.RecordAngleChangeMacro(modifiedValue);
                            break;
                        case WorkspaceManager.ModifiedControl.ShapeWidthRatioChanged:
                            HclApp.Instance.Current.DocProxy.RecordSetWidthRatioMacro(modifiedValue);
                            break;
                        case WorkspaceManager.ModifiedControl.ShapeHeightRatioChanged:
                            HclApp.Instance.Current.DocProxy.RecordSetHeightRatioMacro(modifiedValue);
                            break;
                        case WorkspaceManager.ModifiedControl.ShapeLockAspectRatioChanged:
                            // The lock flag is stored as a double like the other values and is
                            // truncated for the call, so 1.0 becomes 1 and 0.0 becomes 0.
                            HclApp.Instance.Current.DocProxy.RecordLockAspectRatioMacro((int)modifiedValue);
                            break;
                    }
                }

                // Clearing after recording means the same edits are not recorded again by the
                // visibility handler or the next flag -1 update; entries with unmatched keys are
                // dropped too.
                frameWindow.WorkspaceManager.ModifiedControlDic.Clear();
            }

            base.OnUpdate(widget, flag);
        }

        /// <summary>
        /// Flushes the same pending edits when the zone becomes hidden, so values changed just
        /// before the panel closes still reach the macro.
        /// </summary>
        private void SizePropertyZoneUpdater_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // NewValue arrives boxed, so it is compared with Equals against a boxed false; a
            // change to visible skips the flush.
            object hideValue = false;
            if (e.NewValue.Equals(hideValue))
            {
                Talretec.Controls.Views.FrameWindow frameWindow = HclDlgApp.FrameManager.CurrentFrame;

                // Unlike OnUpdate, this path checks Current for null because the event can fire
                // outside an update pass.
                if (HclApp.Instance.Current != null && HclApp.Instance.Current.DocProxy.IsMacroRecord() && frameWindow != null)
                {
                    double modifiedValue = 0;
                    for (int i = 0; i < frameWindow.WorkspaceManager.ModifiedControlDic.Count; i++)
                    {
                        modifiedValue = frameWindow.WorkspaceManager.ModifiedControlDic.ElementAt(i).Value;

                        switch (frameWindow.WorkspaceManager.ModifiedControlDic.ElementAt(i).Key)
                        {
                            case WorkspaceManager.ModifiedControl.ShapeWidthChanged:
                                HclApp.Instance.Current.DocProxy.RecordSetWidthMacro(modifiedValue);
                                break;
                            case WorkspaceManager.ModifiedControl.ShapeHeightChanged:
                                HclApp.Instance.Current.DocProxy.RecordSetHeightMacro(modifiedValue);
                                break;
                            case WorkspaceManager.ModifiedControl.ShapeAngleChanged:
                                HclApp.Instance.Current.DocProxy.RecordAngleChangeMacro(modifiedValue);
                                break;
                            case WorkspaceManager.ModifiedControl.ShapeWidthRatioChanged:
                                HclApp.Instance.Current.DocProxy.RecordSetWidthRatioMacro(modifiedValue);
                                break;
                            case WorkspaceManager.ModifiedControl.ShapeHeightRatioChanged:
                                HclApp.Instance.Current.DocProxy.RecordSetHeightRatioMacro(modifiedValue);
                                break;
                            case WorkspaceManager.ModifiedControl.ShapeLockAspectRatioChanged:
                                HclApp.Instance.Current.DocProxy.RecordLockAspectRatioMacro((int)modifiedValue);
                                break;
                        }
                    }

                    // Emptied here for the same reason as in OnUpdate, so whichever path runs
                    // first records each entry once.
                    frameWindow.WorkspaceManager.ModifiedControlDic.Clear();
                }
            }
        }

        /// <summary>
        /// Shows the zone with no chart form selected or with form 2, and collapses it for any
        /// other form.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            // A missing frame or UI helper returns without touching Visibility, so the zone keeps
            // its previous state.
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return;
            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return;
            int chartForm = uiHelper.GetSelectedChartForm();
            if (chartForm == 2 || chartForm == -1)
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            else
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
        }

        /// <summary>
        /// Detaches the handler from the captured zone and drops the reference; a second call finds
        /// m_zone null and only assigns null again.
        /// </summary>
        public void Dispose()
        {
            if (m_zone != null)
            {
                m_zone.GetNativeImpl().IsVisibleChanged -= SizePropertyZoneUpdater_IsVisibleChanged;
            }

            m_zone = null;
        }
    }

    /// <summary>
    /// No overrides; value display and editing come entirely from HclNumberEditableUpdater, as in
    /// the height updater below.
    /// </summary>
    internal class ShapeWidthUpdater : HclNumberEditableUpdater
    {
    }

    internal class ShapeHeightUpdater : HclNumberEditableUpdater
    {
    }

    /// <summary>
    /// Sets the lock-aspect-ratio checkbox from one of two sources depending on what kind of object
    /// is selected.
    /// </summary>
    internal class LockAspectRatioUpdater : HclCheckableUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // When IsObjectSelected(1, false) holds, the memo's lock flag is used and the
            // parameter-set path below is skipped.
            if (HclApp.Instance.Current.DocProxy.IsObjectSelected(1, false))
            {
                (widget as Talretec.Foundation.Interface.ITalretecCheckable).IsChecked = HclApp.Instance.Current.DocProxy.IsSelectedMemoLockAspectRatio();
                return;
            }

            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return;
            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            // Stays null when the helper yields no set, and that null is written to the checkbox
            // as is.
            bool? isChecked = null;
            TalretecParameterSet set = uiHelper.GetNvPrSet();
            if (set != null)
            {
                isChecked = NvPrUtil.GetCheck(set, 40963);
                // The set is disposed right after the single read, so it is not kept past this
                // update.
                set.Dispose();
                set = null;
            }

            (widget as Talretec.Foundation.Interface.ITalretecCheckable).IsChecked = isChecked;
        }
    }

    /// <summary>
    /// Shows the original width and height of the selection in centimetres and controls whether the
    /// original-size command is enabled.
    /// </summary>
    internal class OriginalSizeUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            // Disabled outright for selection kind 1; otherwise the base decides.
            if (HclApp.Instance.Current != null && HclApp.Instance.Current.DocProxy.IsObjectSelected(1, false))
                return false;

            return base.OnIsEnabled();
        }

        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            // Enabled state follows IsObjectSelected(2, true) and is set before the early returns
            // below, so it applies even when no sizes are shown.
            if (HclApp.Instance.Current.DocProxy.IsObjectSelected(2, true))
            {
                widget.IsEnabled = true;
            }
            else
            {
                widget.IsEnabled = false;
            }

            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return;
            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet set = uiHelper.GetTransformationSet();
            if (set == null)
                return;

            // Both items must exist; if either is missing, both text boxes are emptied rather than
            // showing one stale value.
            if (!set.ItemExist(40970) || !set.ItemExist(40971))
            {
                //'사용자 크기 조절' 선택된 항목이 없을 경우에는 원본 크기, 너비, 높이를 설정할 수 없음
                (widget.Find("IDC_OriginalWidth", true) as Talretec.Foundation.Interface.ITalretecTextable).Text = string.Empty;
                (widget.Find("IDC_OriginalHeight", true) as Talretec.Foundation.Interface.ITalretecTextable).Text = string.Empty;
            }
            else
            {
                // The size comes back in logical units and is converted with the DPI of a Unit
                // built for Emu.Length.
                System.Windows.Size size = uiHelper.GetOriginalSize(set);
                Unit unit = Unit.Create(Emu.Length);
                float width = UnitConverter.LogicalToCm(Convert.ToSingle(size.Width), unit.Dpi);
                // Each value is formatted with F2 and a " cm" suffix, for example 2.5 becomes
                // "2.50 cm".
                float height = UnitConverter.LogicalToCm(Convert.ToSingle(size.Height), unit.Dpi);
                (widget.Find("IDC_OriginalWidth", true) as Talretec.Foundation.Interface.ITalretecTextable).Text = string.Format("{0:F2}", width) + " cm";
                (widget.Find("IDC_OriginalHeight", true) as Talretec.Foundation.Interface.ITalretecTextable).Text = string.Format("{0:F2}", height) + " cm";
            }

            set = null;
        }

    }

    /// <summary>
    /// Drives the object-position radio group, selecting by position mode and enabling or disabling
    /// the whole group together.
    /// </summary>
    internal class ObjectPositionUpdater : HclSelectEditableUpdater
    {
        /// <summary>
        /// The selected radio index is the helper's position mode; -1 is returned when no frame or
        /// helper exists.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return -1;
            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetObjectPosMode();
        }

        /// <summary>
        /// Replaces the base check so that enablement covers every sibling radio and OnUpdate runs
        /// only when the group ends up enabled.
        /// </summary>
        protected override void CheckEnableAndUpdate(HclCommand command, Widget widget, int flag)
        {
            Radio radio = widget as Radio;
            if (radio == null)
                return;

            // Command 가 비활성 상태이면 모든 Radio 를 비활성 한다.
            if (!IsEnabled(command))
            {
                SetEnable(radio, false);
                return;
            }

            SetEnable(radio, true);
            OnUpdate(widget, flag);
        }

        /// <summary>
        /// Applies one enabled state to every radio returned by GetSiblings; a null list changes
        /// nothing.
        /// </summary>
        private void SetEnable(Radio radio, bool isEnabled)
        {
            IList<Radio> radioGrpList = radio.GetSiblings();
            if (radioGrpList != null)
            {
                for (int i = 0; i < radioGrpList.Count; i++)
                {
                    radioGrpList[i].IsEnabled = isEnabled;
                }
            }
        }

        /// <summary>
        /// 개체 배치 RadioButton의 활성화 여부를 체크합니다.
        /// 단, 표 개체 선택 시에는 항상 활성화됩니다.
        /// </summary>
        /// <param name="command">개체 배치와 관련된 UI 커맨드</param>
        /// <returns>활성화 여부</returns>
        private bool IsEnabled(HclCommand command)
        {
            // This assignment changes the command itself, so the forced enabled state stays on the
            // command after this call.
            if (command != null && HclApp.Instance.Current != null && HclApp.Instance.Current.DocProxy.IsObjectSelected(1, false))
                command.IsEnabled = true;

            if (!OnIsEnabled())
                return false;

            // With OnIsEnabled passing, a null command counts as enabled; otherwise the command's
            // own flag decides.
            return command == null || command.IsEnabled;
        }
    }

    //개체 인쇄 설정
    internal class PrintObjectUpdater : HclCheckableUpdater
    {
        protected override bool OnIsEnabled()
        {
            //PartTable 속도 문제로 Disable 시킴
            if (HclApp.Instance.Current != null && HclApp.Instance.Current.DocProxy.IsObjectSelected(1, false))
                return false;

            return base.OnIsEnabled();
        }

        /// <summary>
        /// Reports unchecked when there is no frame or helper; otherwise the helper's print-object
        /// mode is the checked state.
        /// </summary>
        protected override bool OnIsChecked()
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return false;
            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return false;

            return uiHelper.IsPrintObjectMode();
        }
    }

    //개체 인쇄 설정 > [개체 배치 바뀌어도 행동 안 함]
    internal class OjbectPositionChangeNothingUpdater : HclUpdater
    {
    }

    /// <summary>
    /// Takes all behavior from HclUpdater; the order updaters below it that have no body do the
    /// same.
    /// </summary>
    internal class GroupUpdater : HclUpdater
    {
    }

    internal class UngroupUpdater : HclUpdater
    {
    }

    internal class OrderFirstUpdater : HclUpdater
    {
    }

    internal class OrderFrontUpdater : HclUpdater
    {
    }

    internal class OrderLastUpdater : HclUpdater
    {
    }

    internal class OrderBackUpdater : HclUpdater
    {
    }

    /// <summary>
    /// Enablement depends only on IsEnabledAction(45626) and never consults the base OnIsEnabled;
    /// without a frame the button is disabled.
    /// </summary>
    internal class ShapeAlignButtonUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return false;

            return hclFrame.IsEnabledAction(45626);
        }
    }

    /// <summary>
    /// The alignment and spacing updaters that follow have no overrides and behave exactly as
    /// HclUpdater does.
    /// </summary>
    internal class AlignLeftUpdater : HclUpdater
    {
    }

    internal class AlignCenterUpdater : HclUpdater
    {
    }

    internal class AlignRightUpdater : HclUpdater
    {
    }

    internal class AlignTopUpdater : HclUpdater
    {
    }

    internal class AlignMiddleUpdater : HclUpdater
    {
    }

    internal class AlignBottomUpdater : HclUpdater
    {
    }

    internal class AlignHorizSpaceEqualUpdater : HclUpdater
    {
    }

    internal class AlignVertSpaceEqualUpdater : HclUpdater
    {
    }

    /// <summary>
    /// The snap toggles rely entirely on HclCheckableUpdater for their checked and enabled state.
    /// </summary>
    class ToggleSnapBoundsUpdater : HclCheckableUpdater
    {
    }

    class ToggleSnapGridUpdater : HclCheckableUpdater
    {
    }

    internal class Rotate270Updater : HclUpdater
    {
    }

    internal class Rotate90Updater : HclUpdater
    {
    }

    internal class FlipYUpdater : HclUpdater
    {
    }

    internal class FlipXUpdater : HclUpdater
    {
    }

    internal class ShapeDefaultPropertyUpdater : HclUpdater
    {
    }

    internal class StraightConnectorUpdater : HclCheckableUpdater
    {
    }

    internal class BentConnectorUpdater : HclCheckableUpdater
    {
    }

    internal class CurvedConnectorUpdater : HclCheckableUpdater
    {
    }

    internal class SavePictureDlgUpdater : HclUpdater
    {
    }

    /// <summary>
    /// Fills a color button in a zone header with one color from the current color scheme and
    /// checks it when it matches the color that GetColorInfo reports.
    /// </summary>
    internal class ZoneHeaderColorBaseUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return;
            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            if (widget == null)
                return;

            ColorButton colorButton = null;
            if (widget is ColorButton)
                colorButton = widget as ColorButton;
            if (colorButton == null || colorButton.Id == null)
                return;

            // The button Id picks the item key inside the scheme set, for example "IDC_Effect3"
            // maps to 40968; any other Id leaves -1.
            int itemType = -1; //ColorButton에 대한 초기값은 설정함
            switch (colorButton.Id)
            {
                case "IDC_Bright":
                    itemType = 40963;
                    break;
                case "IDC_Dark":
                    itemType = 40962;
                    break;
                case "IDC_Effect1":
                    itemType = 40966;
                    break;
                case "IDC_Effect2":
                    itemType = 40967;
                    break;
                case "IDC_Effect3":
                    itemType = 40968;
                    break;
                case "IDC_Effect4":
                    itemType = 40969;
                    break;
                case "IDC_Effect5":
                    itemType = 40970;
                    break;
            }

            // The scheme set is requested with -1 for both index arguments, as the other scheme
            // lookups in this code do.
            TalretecParameterSet colorSet = uiHelper.GetParameterSet(HclAppModule.ParameterType.COLOR_SCHEME, -1, -1);
            if (colorSet == null)
                return;
            ParameterSetUtil.ToColorScheme(colorSet);

            TalretecParameterSet itemSet = colorSet.GetItemSet(itemType);
            ColorInfo info = ParameterSetUtil.ToColorInfo(itemSet);
            // The button's ColorInfo must be set before OnCheckedColorButton runs, because that
            // method compares against it.
            colorButton.ColorInfo = info;

            OnCheckedColorButton(colorButton);

            // The item set is disposed before the parent scheme set it came from.
            itemSet.Dispose();
            colorSet.Dispose();
            colorSet = null;
        }
        /// <summary>
        /// Unchecks the button first, so every early return below leaves it unchecked.
        /// </summary>
        protected virtual void OnCheckedColorButton(ColorButton colorButton)
        {
            ColorInfo selectedColorInfo = GetColorInfo();
            colorButton.IsChecked = false;
            if (selectedColorInfo == null)
                return;

            if (colorButton == null || colorButton.Id == null)
                return;

            if (colorButton.ColorInfo == null)
                return;

            if (colorButton.ColorInfo.Type == ColorInfoType.ColorSchemeStyle)
            {
                // The scheme reference is written onto the object returned by GetColorInfo before
                // the comparison, so a scheme-style button lends its scheme to the selected color.
                selectedColorInfo.ColorSchemeRef = colorButton.ColorInfo.ColorSchemeRef;
            }

            // Checked state comes from ARGB equality only, so two colors with equal ARGB values
            // count as a match.
            colorButton.IsChecked = colorButton.ColorInfo.Argb == selectedColorInfo.Argb;
        }

        /// <summary>
        /// Returns null here, so a button handled by this base class alone is never checked;
        /// subclasses supply the fill or line color.
        /// </summary>
        protected virtual ColorInfo GetColorInfo()
        {
            return null;
        }
    }

    /// <summary>
    /// Shows the fill zone when action 45443 is enabled or IsObjectSelected(1, true) holds, and
    /// collapses it otherwise; with no frame it leaves visibility unchanged.
    /// </summary>
    internal class ShapeFillZoneUpdater : HclUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return;
            if (hclFrame.IsEnabledAction(45443) ||
                hclFrame.DocProxy.IsObjectSelected(1, true))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }
        }
    }

    internal class FillZoneHeaderColorUpdater : ZoneHeaderColorBaseUpdater
    {
        /// <summary>
        /// The selected color is read from the FILL parameter set; null from a missing frame,
        /// helper or set leaves every header button unchecked.
        /// </summary>
        protected override ColorInfo GetColorInfo()
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return null;
            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return null;

            ColorInfo info = null;
            TalretecParameterSet fillSet = uiHelper.GetParameterSet(HclAppModule.ParameterType.FILL, -1, -1);
            if (fillSet != null)
            {
                info = ParameterSetUtil.ToColorInfo(fillSet);
                fillSet.Dispose();
                fillSet = null;
            }
            return info;
        }
    }

    internal class ShapeLineZoneUpdater : HclUpdater
    {
        /// <summary>
        /// Visibility of the line zone follows action 45451 alone; with no frame it is left as it
        /// was.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                 return;
            if (hclFrame.IsEnabledAction(45451))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }
        }
    }

    internal class OutlineZoneHeaderColorUpdater : ZoneHeaderColorBaseUpdater
    {
        /// <summary>
        /// Same pattern as the fill version, but the selected color comes from the LINE set, so
        /// outline header buttons are checked against the line color.
        /// </summary>
        protected override ColorInfo GetColorInfo()
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return null;

            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return null;

            ColorInfo info = null;
            TalretecParameterSet lineSet = uiHelper.GetParameterSet(HclAppModule.ParameterType.LINE, -1, -1);
            if (lineSet != null)
            {
                info = ParameterSetUtil.ToColorInfo(lineSet);
                lineSet.Dispose();
                lineSet = null;
            }
            return info;
        }
    }

    /// <summary>
    /// Selects the fill tab that matches the current brush type and adjusts which tabs are visible.
    /// </summary>
    internal class FillTabUpdater : HclUpdater
    {
        /// <summary>
        /// Virtual so a subclass can supply another brush type; -1 means no frame or helper.
        /// </summary>
        protected virtual int GetBrushType()
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return -1;
            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return -1;

            return uiHelper.GetBrushType();
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Tab tabCtrl = widget as Tab;
            if (tabCtrl == null)
                return;

            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return;

            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            int index = GetBrushType();
            // A -1 type clears the tab selection and returns before any tab visibility is changed.
            if (index == -1)
            {
                tabCtrl.SelectedIndex = -1;
                return;
            }

            // The brush type is used directly as a child index, so it has to fall inside the tab's
            // Children range.
            tabCtrl.Children[index].Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;

            // Only a tab with exactly seven children has child 5 collapsed; tabs with any other
            // count keep it.
            if (tabCtrl.Children.Count == 7)
                tabCtrl.Children[5].Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;

            TabItem autoColorTabItem = tabCtrl.Find("IDC_AutoColorTabItem", false) as TabItem;
            int chartFormIndex = uiHelper.GetSelectedChartForm();
            if (autoColorTabItem != null)
            {
                // The auto-color tab is collapsed when the chart form is -1 and shown for any
                // other value.
                autoColorTabItem.Visibility = (chartFormIndex == -1) ? Talretec.Foundation.Interface.AttrType.Visibility.Collapse : Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }

            // The selection is set last, after the visibility changes above.
            tabCtrl.SelectedIndex = index;
        }
    }

    /// <summary>
    /// Selects the line tab that matches the current pen brush type and enables or disables the
    /// gradation tab.
    /// </summary>
    internal class LineTabUpdater : HclUpdater
    {
        protected virtual int GetPenBrushType()
        {
            return HclApp.Instance.Current.GetUIHelper().GetPenBrushType();
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            Tab tabCtrl = widget as Tab;
            if (tabCtrl == null)
                return;

            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return;

            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            // This runs before the -1 check below, so the gradation tab's enabled state is updated
            // even when no tab gets selected.
            TabItem gradationTabItem = tabCtrl.Find("IDC_OutlineGradationTabItem", true) as TabItem;
            if (gradationTabItem != null)
            {
                if (hclFrame.DocProxy.IsObjectSelected(5, false))
                    gradationTabItem.IsEnabled = false;
                else
                    gradationTabItem.IsEnabled = true;
            }

            int index = GetPenBrushType();
            if (index == -1)
            {
                tabCtrl.SelectedIndex = -1;
                return;
            }
            int chartFormIndex = uiHelper.GetSelectedChartForm();
            TabItem lineAutoColorTabItem = tabCtrl.Find("IDC_LineAutoColorTabItem", false) as TabItem;
            if (lineAutoColorTabItem != null)
            {
                lineAutoColorTabItem.Visibility = (chartFormIndex == -1) ? Talretec.Foundation.Interface.AttrType.Visibility.Collapse : Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
            // Unlike the fill tab, no child is collapsed by count here; only the tab for the pen
            // brush type is forced visible.
            tabCtrl.Children[index].Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;

            tabCtrl.SelectedIndex = index;
        }
    }

    internal class BrushUpdater : HclUpdater
    {
        protected bool isTextTab = false;

        /// <summary>
        /// Default source is the fill brush, GetBrushSet(false); the outline subclass swaps in the
        /// outline brush.
        /// </summary>
        protected virtual TalretecParameterSet GetParameterSet()
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return null;
            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return null;

            return uiHelper.GetBrushSet(false);
        }

        /// <summary>
        /// Records the set as the most recent fill brush; the outline subclass passes true instead.
        /// </summary>
        protected virtual void SetRecentBrush(TalretecParameterSet set)
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return;
            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            uiHelper.SetRecentBrush(set, false);
        }
    }

    internal class SolidBrushUpdater : BrushUpdater
    {
        /// <summary>
        /// One update serves several widget kinds: a number editor receives transparency, while a
        /// color picker or color button receives the color.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return;

            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            TalretecParameterSet solidSet = GetParameterSet();
            if (solidSet == null)
                return;
            // Everything below reads from item 40963 of the brush set; without it the widget is
            // left untouched.
            if (!solidSet.ItemExist(40963))
            {
                solidSet = null;
                return;
            }

            TalretecParameterSet colorItemSet = solidSet.GetItemSet(40963);
            if (colorItemSet == null)
            {
                solidSet = null;
                return;
            }

            if (widget is Talretec.Foundation.Interface.ITalretecNumberEditable)
            {
                Talretec.Foundation.Interface.ITalretecNumberEditable transparency = widget as Talretec.Foundation.Interface.ITalretecNumberEditable;
                if (transparency != null)
                {
                    float percentTransparency = 0.0f;
                    if (colorItemSet.ItemExist(40961))
                    {
                        // The stored fraction is scaled by 100 for display, so 0.25 shows as 25.
                        percentTransparency = colorItemSet.GetFloat(40961) * 100;
                        transparency.Value = Convert.ToDouble(percentTransparency);
                    }
                    else
                    {
                        // With no transparency item the editor is marked as don't-care instead of
                        // receiving a value.
                        transparency.IsDontCare = true;
                    }
                }
            }
            else if (widget is ColorPicker)
            {
                ColorPicker colorPicker = widget as ColorPicker;
                ColorInfo colorInfo = null;

                // Without item 40962, colorInfo stays null and the picker is given null.
                if (colorItemSet.ItemExist(40962))
                {
                    TalretecParameterSet colorSet = colorItemSet.GetItemSet(40962);
                    colorInfo = ParameterSetUtil.ToColorInfo(colorSet);
                    colorSet.Dispose();

                    TalretecParameterSet curColorSchemeSet = uiHelper.GetParameterSet(HclAppModule.ParameterType.COLOR_SCHEME, -1, -1);
                    ColorScheme currentColorScheme = null;
                    if (curColorSchemeSet != null)
                    {
                        currentColorScheme = ParameterSetUtil.ToColorScheme(curColorSchemeSet);
                        // Attaching the current scheme lets a scheme-based color be resolved
                        // against the scheme now in use.
                        colorInfo.ColorSchemeRef = currentColorScheme;
                        curColorSchemeSet.Dispose();
                        curColorSchemeSet = null;
                    }
                    // The recent brush is recorded only when the widget is visible, and the whole
                    // brush set is passed, not just its color.
                    if (widget.IsVisible == true)
                        SetRecentBrush(solidSet);
                }

                // IsEventLock is raised only while CurrentColor is written and lowered right
                // after.
                colorPicker.IsEventLock = true;
                colorPicker.CurrentColor = colorInfo;
                colorPicker.IsEventLock = false;
            }
            else if (widget is ColorButton)
            {
                // Same path as the picker branch, but the result goes to the button's ColorInfo
                // under the same event lock.
                ColorButton colorButton = widget as ColorButton;
                ColorInfo colorInfo = null;
                if (colorItemSet.ItemExist(40962))
                {
                    TalretecParameterSet colorSet = colorItemSet.GetItemSet(40962);
                    colorInfo = ParameterSetUtil.ToColorInfo(colorSet);
                    colorSet.Dispose();

                    TalretecParameterSet curColorSchemeSet = uiHelper.GetParameterSet(HclAppModule.ParameterType.COLOR_SCHEME, -1, -1);
                    ColorScheme currentColorScheme = null;
                    if (curColorSchemeSet != null)
                    {
                        currentColorScheme = ParameterSetUtil.ToColorScheme(curColorSchemeSet);
                        colorInfo.ColorSchemeRef = currentColorScheme;
                        curColorSchemeSet.Dispose();
                        curColorSchemeSet = null;
                    }
                    if (widget.IsVisible == true)
                        SetRecentBrush(solidSet);
                }

                colorButton.IsEventLock = true;
                colorButton.ColorInfo = colorInfo;
                colorButton.IsEventLock = false;
            }

            // Only the color item set is disposed here; solidSet is just released as a reference.
            colorItemSet.Dispose();
            colorItemSet = null;
            solidSet = null;
        }
    }

    /// <summary>
    /// Reuses the solid brush logic for outlines by overriding only where the brush is read from
    /// and where the recent brush is recorded.
    /// </summary>
    class OutlineSolidBrushUpdater : SolidBrushUpdater
    {
        protected override TalretecParameterSet GetParameterSet()
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return null;

            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return null;

            TalretecParameterSet set = null;
            // 외곽선
            set = uiHelper.GetBrushSet(true);

            if (set == null)
                return null;
            // Returns null when item 40963 is missing, so OnUpdate stops at its null check before
            // its own check for the same item.
            if (!set.ItemExist(40963))
            {
                set = null;
                return null;
            }

            return set;
        }

        /// <summary>
        /// Passes true so the brush is recorded as the most recent outline brush, not the fill one.
        /// </summary>
        protected override void SetRecentBrush(TalretecParameterSet set)
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
                return;
            HclAppModule.UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
                return;

            uiHelper.SetRecentBrush(set, true);
        }
    }
}
