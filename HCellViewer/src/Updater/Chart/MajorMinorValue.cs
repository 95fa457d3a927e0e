/*
 * Keeps the chart axis controls in step with the current document. Each small class handles one
 * control. On refresh it gets the document's UIHelper, fetches a parameter set of one
 * ParameterType, reads numbered items and writes their values into the widget's text, check state,
 * selection or enabled state. Most methods repeat the same guard chain (current document,
 * UIHelper, parameter set) and stop quietly, or return false or -1, when a link is missing; once
 * fetched, the set is disposed on each return path, and no class keeps state between calls. Auto
 * items read by the checkable updaters also disable the matching text or combo controls, and some
 * controls disable themselves for 3D charts or for chart index pairs with key 5 and value 4 to 6.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using HclAppModule;

namespace Hcl.Updater.Chart
{
    using Data = Talretec.Controls.Data;
    // 小刻度线单位_自动:
    internal class MinorUnitAutoUpdater : HclCheckableUpdater
    {
        /// <summary>
        /// Returns the inverse of the stored flag: true when item 40966 of the AxisUnit set holds
        /// anything other than 1, and false when it holds 1. It also returns false when the item is
        /// absent or when no document, helper or set is available. Example: a stored 0 gives true,
        /// and a stored 1 gives false.
        /// </summary>
        protected override bool OnIsChecked()
        {
            // With no current object there is nothing to read, so the box reports unchecked.
            var current = HclApp.Instance.Current;
            if (current == null)
                return false;

            // The helper is cast to UIHelper; a helper of any other type becomes null here and is
            // handled like a missing helper.
            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return false;

            // The as cast turns a set of any other type into null, which is handled like a missing
            // set.
            var parameterSet = helper.GetParameterSet(ParameterType.AxisUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return false;

            // An absent item gives false, the same answer as a stored 1.
            if (!parameterSet.ItemExist(40966))
            {
                // Disposed here because this early exit skips the disposal at the end of the
                // method.
                parameterSet.Dispose();
                parameterSet = null;
                return false;
            }

            var isAutoMinorUnit = false;
            if (parameterSet.GetUInt(40966) == 1)
            {
                isAutoMinorUnit = true;
            }

            parameterSet.Dispose();
            parameterSet = null;

            return !isAutoMinorUnit;
        }
    }

    // 小刻度线单位:
    internal class MinorUnitUpdater : HclUpdater
    {
        /// <summary>
        /// Fills a text control with the double in item 40967 and enables it only when item 40966
        /// is not 1. Both items must exist. If either is missing, or the widget is not
        /// ITalretecTextEditable, the control is left exactly as it was rather than reset.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var current = HclApp.Instance.Current;
            if (current == null)
                return;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            var edit = widget as ITalretecTextEditable;
            if (edit == null)
                return;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return;

            // The check for 40967 comes first, so a set missing both items exits here, and the set
            // is disposed on either exit.
            if (!parameterSet.ItemExist(40967))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return;
            }

            if (!parameterSet.ItemExist(40966))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return;
            }

            var isAutoMinorUnit = false;
            if (parameterSet.GetUInt(40966) == 1)
            {
                isAutoMinorUnit = true;
            }

            // The text is written whether or not the control is enabled, so a disabled control
            // still shows the stored value.
            if (isAutoMinorUnit)
            {
                edit.IsEnabled = false;
            }
            else
            {
                edit.IsEnabled = true;
            }

            var minorUnit = parameterSet.GetDouble(40967);
            // ToString formats with the current culture, so the decimal separator follows the
            // user's locale; for example, 0.5 may appear as 0,5.
            edit.Text = minorUnit.ToString();

            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    // 显示单位:
    internal class DisplayUnitsUpdater : HclSelectEditableUpdater
    {
        /// <summary>
        /// Uses the integer in item 40962 of the AxisUnit set directly as the selected index. It
        /// returns 0 when the item is absent and -1 when no document, helper or set is available.
        /// The id argument is not read.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            var current = HclApp.Instance.Current;
            if (current == null)
                return -1;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return -1;

            var value = 0;
            if (parameterSet.ItemExist(40962))
            {
                value = parameterSet.GetUInt(40962);
            }

            parameterSet.Dispose();
            parameterSet = null;

            return value;
        }
    }

    // 显示刻度单位标签：
    internal class ShowDisplayUnitsUpdater : HclUpdater
    {
        /// <summary>
        /// Sets a checkbox from item 40963 of the AxisUnit set and forces it off and disabled when
        /// item 40962 is 0 or absent. Before any set is read, it asks the helper for the chart
        /// index pair, and it disables the widget when the key is 5 and the value lies between 4
        /// and 6.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var current = HclApp.Instance.Current;
            if (current == null)
                return;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            var pair   = helper.GetChangeChartIndex();
            // Example: the pair (5, 5) gives false and disables the widget, while (5, 3), (5, 7)
            // and (2, 5) all give true. LogBaseEnableUpdater and InverseOrderUpdater use the same
            // test.
            var enable = pair.Key != 5 || pair.Value < 4 || pair.Value > 6;
            if (!enable)
            {
                // This branch returns before the set is fetched, so nothing needs disposing here.
                widget.IsEnabled = enable;
                return;
            }

            var parameterSet = helper.GetParameterSet(ParameterType.AxisUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return;

            var value = 0;
            if (parameterSet.ItemExist(40962))
            {
                value = parameterSet.GetUInt(40962);
            }

            var isChecked = false;
            // The && short-circuits, so GetUInt is called only on an item known to exist; an
            // absent 40963 leaves the box unchecked.
            if (parameterSet.ItemExist(40963) && parameterSet.GetUInt(40963) == 1)
            {
                isChecked = true;
            }

            var check = widget as ITalretecCheckable;
            if (check != null)
            {
                check.IsChecked = isChecked;
                // A value of 0 in item 40962, including the default used when that item is absent,
                // overrides the stored check state. For any other value, the enabled state is left
                // as it was.
                if (value == 0)
                {
                    check.IsEnabled = false;
                    check.IsChecked = false;
                }
            }

            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    // 主要日期单位_自动：
    internal class MajorDateUnitAutoUpdater : HclCheckableUpdater
    {
        /// <summary>
        /// Applies the same inverted reading as MinorUnitAutoUpdater, but to item 40962 of the
        /// AxisDateUnit set. It is true unless the item holds 1, and false when the item is absent.
        /// </summary>
        protected override bool OnIsChecked()
        {
            var current = HclApp.Instance.Current;
            if (current == null)
                return false;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return false;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisDateUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return false;

            if (!parameterSet.ItemExist(40962))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return false;
            }

            var isAutoTimeUnitMajor = false;
            if (parameterSet.GetUInt(40962) == 1)
            {
                isAutoTimeUnitMajor = true;
            }

            parameterSet.Dispose();
            parameterSet = null;

            return !isAutoTimeUnitMajor;
        }
    }

    // 主要日期单位：
    internal class MajorDateUnitUpdater : HclUpdater
    {
        /// <summary>
        /// Missing items fall back to defaults instead of stopping the update. An absent item 40962
        /// counts as not auto, so the control is enabled, and an absent item 40963 shows 0.
        /// Example: 40962 = 1 and 40963 = 2.5 give a disabled control reading 2.5 in the current
        /// culture's format.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var current = HclApp.Instance.Current;
            if (current == null)
                return;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisDateUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return;

            var isAuto = false;
            // The && short-circuits, so GetUInt is never called on an item that does not exist.
            if (parameterSet.ItemExist(40962) && parameterSet.GetUInt(40962) == 1)
            {
                isAuto = true;
            }

            var unit = 0.0;
            if (parameterSet.ItemExist(40963))
            {
                unit = parameterSet.GetDouble(40963);
            }

            var edit = widget as ITalretecTextEditable;
            if (edit != null)
            {
                if (isAuto)
                {
                    edit.IsEnabled = false;
                }
                else
                {
                    edit.IsEnabled = true;
                }
                edit.Text    = unit.ToString();
            }

            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    // 主要日期基准单位：
    internal class MajorDateBaseUnitUpdater : HclUpdater
    {
        /// <summary>
        /// Selects the combo entry at the index stored in item 40966 of the AxisDateUnit set, or 0
        /// when that item is absent. The combo is disabled while item 40962 holds 1, the same item
        /// read by MajorDateUnitUpdater and MajorDateUnitAutoUpdater, so all three controls follow
        /// that one value.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var current = HclApp.Instance.Current;
            if (current == null)
                return;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisDateUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return;

            var isAuto = false;
            if (parameterSet.ItemExist(40962) && parameterSet.GetUInt(40962) == 1)
            {
                isAuto = true;
            }

            var value = 0;
            if (parameterSet.ItemExist(40966))
            {
                value = parameterSet.GetUInt(40966);
            }

            var combo = widget as ITalretecSelectEditable;
            if (combo != null)
            {
                if (isAuto)
                {
                    combo.IsEnabled = false;
                }
                else
                {
                    combo.IsEnabled = true;
                }

                // The stored integer maps directly onto the combo's item order, so reordering the
                // combo's entries changes which value appears selected.
                combo.SelectedIndex = value;
            }

            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    // 小刻度线单位_自动:
    internal class MinorDateUnitAutoUpdater : HclCheckableUpdater
    {
        /// <summary>
        /// Reads item 40964 of the AxisDateUnit set with the same inversion: true unless it holds
        /// 1, and false when it is absent.
        /// </summary>
        protected override bool OnIsChecked()
        {
            var current = HclApp.Instance.Current;
            if (current == null)
                return false;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return false;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisDateUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return false;

            if (!parameterSet.ItemExist(40964))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return false;
            }

            var isAutoTimeUnitMinor = false;
            if (parameterSet.GetUInt(40964) == 1)
            {
                isAutoTimeUnitMinor = true;
            }

            parameterSet.Dispose();
            parameterSet = null;

            return !isAutoTimeUnitMinor;
        }
    }

    // 小刻度线单位:
    internal class MinorDateUnitUpdater : HclUpdater
    {
        /// <summary>
        /// Minor counterpart of MajorDateUnitUpdater. Item 40964 disables the control when it holds
        /// 1, and item 40965 supplies the double shown, or 0 when that item is absent.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var current = HclApp.Instance.Current;
            if (current == null)
                return;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisDateUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return;

            var isAuto = false;
            if (parameterSet.ItemExist(40964) && parameterSet.GetUInt(40964) == 1)
            {
                isAuto = true;
            }

            var unit = 0.0;
            if (parameterSet.ItemExist(40965))
            {
                unit = parameterSet.GetDouble(40965);
            }

            var edit = widget as ITalretecTextEditable;
            if (edit != null)
            {
                if (isAuto)
                {
                    edit.IsEnabled = false;
                }
                else
                {
                    edit.IsEnabled = true;
                }
                edit.Text    = unit.ToString();
            }

            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    // 小刻度线基准单位:
    internal class MinorDateBaseUnitUpdater : HclUpdater
    {
        /// <summary>
        /// Selects the index stored in item 40967, or 0 when it is absent. The combo is disabled
        /// while item 40964 holds 1, the same item that MinorDateUnitAutoUpdater and
        /// MinorDateUnitUpdater read.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var current = HclApp.Instance.Current;
            if (current == null)
                return;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisDateUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return;

            var isAuto = false;
            if (parameterSet.ItemExist(40964) && parameterSet.GetUInt(40964) == 1)
            {
                isAuto = true;
            }

            var value = 0;
            if (parameterSet.ItemExist(40967))
            {
                value = parameterSet.GetUInt(40967);
            }

            var combo = widget as ITalretecSelectEditable;
            if (combo != null)
            {
                if (isAuto)
                {
                    combo.IsEnabled = false;
                }
                else
                {
                    combo.IsEnabled = true;
                }

                combo.SelectedIndex = value;
            }

            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    // 基准日期单位_自动:
    internal class BaseDateUnitAutoUpdater : HclCheckableUpdater
    {
        /// <summary>
        /// An absent item 40968 makes this return true, because the existence test sits inside the
        /// condition instead of causing an early false return. Only a stored 1 gives false.
        /// Example: a stored 0 gives true, and no item gives true.
        /// </summary>
        protected override bool OnIsChecked()
        {
            var current = HclApp.Instance.Current;
            if (current == null)
                return false;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return false;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisDateUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return false;

            var isAutoTimeUnitBase = false;
            if (parameterSet.ItemExist(40968) && parameterSet.GetUInt(40968) == 1)
            {
                isAutoTimeUnitBase = true;
            }

            parameterSet.Dispose();
            parameterSet = null;

            return !isAutoTimeUnitBase;
        }
    }

    // 基准日期单位：
    internal class BaseDateUnitUpdater : HclUpdater
    {
        /// <summary>
        /// Selects the index stored in item 40969, or 0 when it is absent, and disables the combo
        /// while item 40968 holds 1. An absent 40968 leaves the combo enabled, which matches
        /// BaseDateUnitAutoUpdater reporting checked in that case.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var current = HclApp.Instance.Current;
            if (current == null)
                return;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisDateUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return;

            var isAuto = false;
            if (parameterSet.ItemExist(40968) && parameterSet.GetUInt(40968) == 1)
            {
                isAuto = true;
            }

            var value = 0;
            if (parameterSet.ItemExist(40969))
            {
                value = parameterSet.GetUInt(40969);
            }

            var combo = widget as ITalretecSelectEditable;
            if (combo != null)
            {
                if (isAuto)
                {
                    combo.IsEnabled = false;
                }
                else
                {
                    combo.IsEnabled = true;
                }
                combo.SelectedIndex = value;
            }

            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    // 对数刻度基准选项是否可用:
    internal class LogBaseEnableUpdater : HclUpdater
    {
        /// <summary>
        /// Drives three children of a Linear panel, found by Id, from the double in item 40973.
        /// That item is read from the set nested under item 40961 of the AxisUnit set. For 3D
        /// charts, and for the pair key 5 with value 4 to 6, the whole widget is disabled before
        /// any set is read. A widget that is not a Linear is left untouched, although the set is
        /// still read and disposed.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var current = HclApp.Instance.Current;
            if (current == null)
                return;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            var pair = helper.GetChangeChartIndex();
            var is3D = helper.Is3DChart();
            // Example: a 2D chart with the pair (5, 4) gives false, a 3D chart gives false
            // whatever the pair, and a 2D chart with the pair (1, 4) gives true.
            var enable = !is3D && (pair.Key != 5 || pair.Value < 4 || pair.Value > 6);
            if (!enable)
            {
                widget.IsEnabled = enable;
                return;
            }

            var parameterSet = helper.GetParameterSet(ParameterType.AxisUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return;

            if (!parameterSet.ItemExist(40961))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return;
            }

            var axisScaleSet = parameterSet.GetItemSet(40961) as BriraTor.TalretecParameterSet;

            // The value stays 0 when item 40973 is absent, which falls into the last branch below:
            // the checkbox is enabled but unchecked, and the label and edit are disabled.
            var logBase = 0.0;
            if (axisScaleSet.ItemExist(40973))
            {
                logBase = axisScaleSet.GetDouble(40973);
            }

            var panel = widget as Linear;
            if (panel != null)
            {
                // Children are matched by exact Id string, so if an Id changes in the layout, that
                // child is silently left unchanged. Children with other Ids are skipped.
                foreach (Widget child in panel.Children)
                {
                    if (child.Id == "IDC_LogBaseCheck")
                    {
                        var isLog    = child as ITalretecCheckable;
                        if (isLog != null)
                        {
                            // Values from 2 to 1000 inclusive count as a set base. Example: 10
                            // checks and enables the box, 1.5 or 1001 leave it unchecked but
                            // enabled, and exactly -1 unchecks and disables it.
                            if (logBase >= 2 && logBase <= 1000)
                            {
                                isLog.IsChecked = true;
                                isLog.IsEnabled = true;
                            }
                            else if (logBase == -1)
                            {
                                isLog.IsChecked = false;
                                isLog.IsEnabled = false;
                            }
                            else
                            {
                                isLog.IsChecked = false;
                                isLog.IsEnabled = true;
                            }
                        }
                    }
                    else if (child.Id == "IDC_LogBaseLabel")
                    {
                        // A Label has no check state, so only its enabled state follows the range
                        // test.
                        var logBaseLabel = child as Label;
                        if (logBaseLabel != null)
                        {
                            if (logBase >= 2 && logBase <= 1000)
                            {
                                logBaseLabel.IsEnabled = true;
                            }
                            else
                            {
                                logBaseLabel.IsEnabled = false;
                            }
                        }
                    }
                    else if (child.Id == "IDC_LogBaseEdit")
                    {
                        var logBaseEdit = child as ITalretecTextEditable;
                        if (logBaseEdit != null)
                        {
                            // The edit shows the stored value only when it is in range. For any
                            // other value, the edit is disabled and shows the literal text 10.
                            // Example: a stored 8 shows 8, and a stored 0 shows 10.
                            if (logBase >= 2 && logBase <= 1000)
                            {
                                logBaseEdit.IsEnabled = true;
                                logBaseEdit.Text = logBase.ToString();
                            }
                            else
                            {
                                logBaseEdit.IsEnabled = false;
                                logBaseEdit.Text = "10";
                            }
                        }
                    }
                }
            }

            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    // 分类轴交叉：
    internal class AxisCrossesValueUpdater : HclSelectEditableUpdater
    {
        /// <summary>
        /// Derives an index from the scale set nested under item 40961 of the AxisUnit set. Item
        /// 40969 holding 0 gives 0 and holding 1 gives 2, and the mere presence of item 40970 gives
        /// 1, overriding the first result. Example: 40969 = 1 with 40970 present returns 1, and
        /// 40969 = 1 alone returns 2. A 40969 of 5 with no 40970, or neither item, returns -1.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            var current = HclApp.Instance.Current;
            if (current == null)
                return -1;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return -1;

            if (!parameterSet.ItemExist(40961))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return -1;
            }
            var axisScaleSet = parameterSet.GetItemSet(40961) as BriraTor.TalretecParameterSet;

            var pos = -1;

            if (axisScaleSet.ItemExist(40969))
            {
                var minValueCross = axisScaleSet.GetUInt(40969);
                if (minValueCross == 0)
                {
                    pos = 0;
                }
                else if (minValueCross == 1)
                {
                    pos = 2;
                }

            }

            // Presence alone decides here; the value of item 40970 is read by
            // AxisCrossesValueAtUpdater, not by this method.
            if (axisScaleSet.ItemExist(40970))
            {
                pos = 1;
            }

            parameterSet.Dispose();
            parameterSet = null;

            return pos;
        }
    }

    // 分类轴交叉基于：
    internal class AxisCrossesValueAtUpdater : HclUpdater
    {
        /// <summary>
        /// Shows the double in item 40970 of the nested scale set, or 0 when it is absent. The edit
        /// is disabled when item 40969 holds 0 or 1, the two values that AxisCrossesValueUpdater
        /// maps to indices 0 and 2. Any other value, or an absent 40969, leaves the edit enabled.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var current = HclApp.Instance.Current;
            if (current == null)
                return;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return;

            if (!parameterSet.ItemExist(40961))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return;
            }
            var axisScaleSet = parameterSet.GetItemSet(40961) as BriraTor.TalretecParameterSet;

            var enable   = true;
            if (axisScaleSet.ItemExist(40969))
            {
                var pos = axisScaleSet.GetUInt(40969);
                if (pos == 0 || pos == 1)
                {
                    enable = false;
                }
            }

            var value = 0.0;
            if (axisScaleSet.ItemExist(40970))
            {
                value = axisScaleSet.GetDouble(40970);
            }

            var edit = widget as ITalretecTextEditable;
            if (edit != null)
            {
                edit.IsEnabled = enable;
                edit.Text      = value.ToString();
            }

            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    // 坐标轴按相反次序绘制:
    internal class InverseOrderUpdater : HclCheckableUpdater
    {
        /// <summary>
        /// Picks the first of items 40966, 40967 and 40968 that exists in the HXAxis set, goes into
        /// its item 40961, and reads item 40965 there. It reports checked unless that value is 1. A
        /// missing HXAxis set gives false, but any miss below it leaves the value at 0, so the box
        /// reads checked.
        /// </summary>
        protected override bool OnIsChecked()
        {
            var current = HclApp.Instance.Current;
            if (current == null)
                return false;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return false;

            var parameterSet = helper.GetParameterSet(ParameterType.HXAxis) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return false;

            // Once a child is found, the later ones are not tried, even if the found child lacks
            // the nested items. The same numbers mean different things by level: 40966 to 40968
            // pick a child here, while inside the nested scale set they are values read by the
            // updaters below.
            var crossBetween = 0;
            if (parameterSet.ItemExist(40966))
            {
                var categoryAxis = parameterSet.GetItemSet(40966) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40965))
                    {
                        crossBetween = axisScaleSet.GetUInt(40965);
                    }
                }
            }
            else if (parameterSet.ItemExist(40967))
            {
                var categoryAxis = parameterSet.GetItemSet(40967) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40965))
                    {
                        crossBetween = axisScaleSet.GetUInt(40965);
                    }
                }
            }
            else if (parameterSet.ItemExist(40968))
            {
                var categoryAxis = parameterSet.GetItemSet(40968) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40965))
                    {
                        crossBetween = axisScaleSet.GetUInt(40965);
                    }
                }
            }

            parameterSet.Dispose();
            parameterSet = null;

            var isChecked = true;
            if (crossBetween == 1)
            {
                isChecked = false;
            }
            return isChecked;
        }

        /// <summary>
        /// Returns false for 3D charts and for the pair key 5 with value 4 to 6. It reads no
        /// parameter set, so nothing needs disposing.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            var current = HclApp.Instance.Current;
            if (current == null)
                return false;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return false;

            if (helper.Is3DChart())
                return false;

            var pair   = helper.GetChangeChartIndex();
            return pair.Key != 5 || pair.Value < 4 || pair.Value > 6;
        }
    }

    // 主要刻度线类型:
    internal class AxisMajorTickUpdater : HclSelectEditableUpdater
    {
        /// <summary>
        /// Uses the same first-existing-child search as InverseOrderUpdater and returns the integer
        /// in item 40966 of the nested scale set as the index. Any miss below the HXAxis set yields
        /// 0, not -1; only a missing document, helper or set gives -1.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            var current = HclApp.Instance.Current;
            if (current == null)
                return -1;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            var parameterSet = helper.GetParameterSet(ParameterType.HXAxis) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return -1;

            var selectedIndex = 0;
            if (parameterSet.ItemExist(40966))
            {
                var categoryAxis = parameterSet.GetItemSet(40966) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40966))
                    {
                        selectedIndex = axisScaleSet.GetUInt(40966);
                    }
                }
            }
            else if (parameterSet.ItemExist(40967))
            {
                var categoryAxis = parameterSet.GetItemSet(40967) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40966))
                    {
                        selectedIndex = axisScaleSet.GetUInt(40966);
                    }
                }
            }
            else if (parameterSet.ItemExist(40968))
            {
                var categoryAxis = parameterSet.GetItemSet(40968) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40966))
                    {
                        selectedIndex = axisScaleSet.GetUInt(40966);
                    }
                }
            }

            parameterSet.Dispose();
            parameterSet = null;

            return selectedIndex;
        }
    }

    // 次要刻度线类型:
    internal class AxisMinorTickUpdater : HclSelectEditableUpdater
    {
        /// <summary>
        /// Walks the sets exactly as AxisMajorTickUpdater does, but with item 40967 as the value
        /// read. A change to the child search order must therefore be repeated in each of these
        /// copies.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            var current = HclApp.Instance.Current;
            if (current == null)
                return -1;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            var parameterSet = helper.GetParameterSet(ParameterType.HXAxis) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return -1;

            var selectedIndex = 0;
            if (parameterSet.ItemExist(40966))
            {
                var categoryAxis = parameterSet.GetItemSet(40966) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40967))
                    {
                        selectedIndex = axisScaleSet.GetUInt(40967);
                    }
                }
            }
            else if (parameterSet.ItemExist(40967))
            {
                var categoryAxis = parameterSet.GetItemSet(40967) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40967))
                    {
                        selectedIndex = axisScaleSet.GetUInt(40967);
                    }
                }
            }
            else if (parameterSet.ItemExist(40968))
            {
                var categoryAxis = parameterSet.GetItemSet(40968) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40967))
                    {
                        selectedIndex = axisScaleSet.GetUInt(40967);
                    }
                }
            }

            parameterSet.Dispose();
            parameterSet = null;

            return selectedIndex;
        }
    }

    // 数值轴刻度标签位置:
    internal class AxisLabelPositionUpdater : HclSelectEditableUpdater
    {
        /// <summary>
        /// The member order matches the order in which OnUpdate adds the four strings, so on a 2D
        /// chart each member's value is its combo index.
        /// </summary>
        enum Position
        {
            AxisLabelNext,
            AxisLabelHigh,
            AxisLabelLow,
            None,
        }

        /// <summary>
        /// Rebuilds the list on every update so the entries match the current chart. It first adds
        /// the four localized entries in Position order. For a 3D chart it then removes the High
        /// and Low entries again by their localized text, leaving Next at index 0 and None at index
        /// 1.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var posCombo = widget as Combo;
            if (posCombo == null)
                return;

            // Clearing first keeps repeated updates from adding duplicate entries.
            if (posCombo.Count > 0)
            {
                posCombo.Clear();
            }

            posCombo.Add(new Data(HclApp.StringManager.GetString("IDS_AxisLabelNext", false)));
            posCombo.Add(new Data(HclApp.StringManager.GetString("IDS_AxisLabelHigh", false)));
            posCombo.Add(new Data(HclApp.StringManager.GetString("IDS_AxisLabelLow", false)));
            posCombo.Add(new Data(HclApp.StringManager.GetString("IDS_None", false)));

            // If there is no document or helper, the method returns with the full four-entry list
            // and skips the base update.
            var current = HclApp.Instance.Current;
            if (current == null)
                return;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            if (helper.Is3DChart())
            {
                var removeIndex = -1;

                // The lookup is by display text, so it relies on GetString returning the same text
                // as when the entry was added. A result of -1 means the entry is not present, and
                // nothing is removed.
                removeIndex = posCombo.GetItemIndex(HclApp.StringManager.GetString("IDS_AxisLabelHigh", false));
                if (removeIndex != -1)
                {
                    posCombo.RemoveAt(removeIndex);
                }

                removeIndex = posCombo.GetItemIndex(HclApp.StringManager.GetString("IDS_AxisLabelLow", false));
                if (removeIndex != -1)
                {
                    posCombo.RemoveAt(removeIndex);
                }
            }

            // Called last, once the list holds its final entries, and with 0 passed in place of
            // the received flag.
            base.OnUpdate(widget, 0);
        }

        /// <summary>
        /// Reads item 40968 of the nested scale set through the same child search as the tick
        /// updaters. For a 3D chart it then translates the stored value to positions in the
        /// shortened list.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            var current = HclApp.Instance.Current;
            if (current == null)
                return -1;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            var parameterSet = helper.GetParameterSet(ParameterType.HXAxis) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return -1;

            var selectedIndex = 0;
            if (parameterSet.ItemExist(40966))
            {
                var categoryAxis = parameterSet.GetItemSet(40966) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40968))
                    {
                        selectedIndex = axisScaleSet.GetUInt(40968);
                    }
                }
            }
            else if (parameterSet.ItemExist(40967))
            {
                var categoryAxis = parameterSet.GetItemSet(40967) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40968))
                    {
                        selectedIndex = axisScaleSet.GetUInt(40968);
                    }
                }
            }
            else if (parameterSet.ItemExist(40968))
            {
                var categoryAxis = parameterSet.GetItemSet(40968) as BriraTor.TalretecParameterSet;
                if (categoryAxis.ItemExist(40961))
                {
                    var axisScaleSet = categoryAxis.GetItemSet(40961) as BriraTor.TalretecParameterSet;
                    if (axisScaleSet.ItemExist(40968))
                    {
                        selectedIndex = axisScaleSet.GetUInt(40968);
                    }
                }
            }

            // In 3D only Next and None remain, so a stored 0 stays 0 and a stored 3 (None in the
            // full list) becomes 1. Other values are returned as stored.
            if (helper.Is3DChart())
            {
                if (selectedIndex == 0)
                {
                    selectedIndex = (int)Position.AxisLabelNext;
                }
                else if (selectedIndex == 3)
                {
                    selectedIndex = 1;
                }
            }

            parameterSet.Dispose();
            parameterSet = null;

            return selectedIndex;
        }
    }

    // 刻度线之间的间隔：
    internal class IntervalBetweenTickMarksUpdater : HclUpdater
    {
        /// <summary>
        /// Writes the integer in item 40963 of the AxisScaleUnit set into a text control. If the
        /// item is absent, the control keeps its previous text. A widget that is not
        /// ITalretecTextEditable is left alone, though the set is still read and disposed.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget == null)
                return;

            var current = HclApp.Instance.Current;
            if (current == null)
                return;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisScaleUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return;

            if (!parameterSet.ItemExist(40963))
            {
                parameterSet.Dispose();
                parameterSet = null;
                return;
            }

            var tickMarkSpacing = parameterSet.GetUInt(40963);
            var edit = widget as ITalretecTextEditable;
            if (edit != null)
            {
                edit.Text = tickMarkSpacing.ToString();
            }

            parameterSet.Dispose();
            parameterSet = null;
        }
    }

    // 显示标签的间隔
    internal class IntervalBetweenLablesUpdater : HclSelectEditableUpdater
    {
        /// <summary>
        /// Reduces item 40965 of the AxisScaleUnit set to two indices: 0 when it holds 1 or is
        /// absent, and 1 for any other stored value. Example: a stored 1 gives 0, a stored 3 gives
        /// 1, and no item gives 0.
        /// </summary>
        protected override int OnGetSelectedIndex(string id)
        {
            var current = HclApp.Instance.Current;
            if (current == null)
                return -1;

            var helper = current.GetUIHelper() as UIHelper;
            if (helper == null)
                return -1;

            var parameterSet = helper.GetParameterSet(ParameterType.AxisScaleUnit) as BriraTor.TalretecParameterSet;
            if (parameterSet == null)
                return -1;

            var combo = 0;
            if (parameterSet.ItemExist(40965) && parameterSet.GetUInt(40965) != 1)
            {
                combo = 1;
            }

            parameterSet.Dispose();
            parameterSet = null;

            return combo;
        }
    }
}
