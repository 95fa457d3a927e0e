/*
 * Refreshes chart-formatting dialog widgets from the current frame's parameter sets. Each OnUpdate
 * follows the same path: take the current frame, get its UIHelper, fetch a parameter set with -1,
 * -1, read items from it, then set the widget's visibility, check state or selection, and dispose
 * the set. The four label-part updaters share one rule: a box whose part is the only one shown is
 * disabled. FormatCategoryZoneUpdater keeps the helper and object type in fields so GetFormatCode
 * can read them, and it binds the shared NumberFormatManager control set before writing into it.
 * The two series updaters also hide their checkbox in OnVisible unless a chart series is selected.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Talretec.Foundation;
using Talretec.Foundation.UI;
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Office.Util;

using HclAppModule;
using BriraTor;

namespace Hcl.Updater.Chart {
    using Data = Talretec.Controls.Data;
    using Edit = Talretec.Controls.Widgets.Edit;
    /// <summary>
    /// Shows the percentage data-label checkbox for pie-family and doughnut charts only, and keeps
    /// it ticked to match the chart's show-items set.
    /// </summary>
    class LabelValuePercentUpdater : HclUpdater {
        /// <summary>
        /// The guards run in order: widget, frame, helper, checkable cast, then the parameter set.
        /// Any failure returns silently and leaves the widget as it was. A widget that is not
        /// checkable returns before any parameter set is fetched, so there is nothing to dispose on
        /// that path.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag) {
            if (null == widget) {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame) {
                return;
            }
            UIHelper helper = frame.GetUIHelper();
            if (null == helper) {
                return;
            }

            ITalretecCheckable addCheck = widget as ITalretecCheckable;
            if (null == addCheck) {
                return;
            }

            // This method owns the fetched set. Every return after the null check below disposes
            // it.
            TalretecParameterSet showItemSet = helper.GetParameterSet(ParameterType.HCL_PARAMETERSET_CHART_SHOWITEMS,
                                                                 -1, -1);
            if (null == showItemSet) {
                return;
            }

            // Without a chart type, nothing about the widget can be decided. The set is released
            // and the widget is left exactly as it was.
            if (false == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_CHART_TYPE)) {
                showItemSet.Dispose();
                showItemSet = null;
                return;
            }

            // The chart type is read into an int and compared against CHART_GALLERY values cast to
            // int.
            int chartType = showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_CHART_TYPE);

            // Visibility is set before the check state. A hidden box still has its tick refreshed
            // below, so it is correct if the chart type later changes and it is shown again.
            if (chartType == (int)CHART_GALLERY.CHART_GALLERY_PIE ||
                chartType == (int)CHART_GALLERY.CHART_GALLERY_DOUGHNUT ||
                chartType == (int)CHART_GALLERY.CHART_GALLERY_PIE_OF_PIE ||
                chartType == (int)CHART_GALLERY.CHART_GALLERY_PIE_EXPLOSION) {
                widget.Visibility = AttrType.Visibility.Show;
            } else {
                widget.Visibility = AttrType.Visibility.Hide;
            }

            bool isPercentage = false;
            // An item counts as shown only when it exists and equals exactly 1. A missing item, or
            // any other value, counts as not shown.
            if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_PERCENTAGE_SHOWN) &&
                1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_PERCENTAGE_SHOWN)){
                    isPercentage = true;
            }

            // When percentage is the only label part shown, the box is disabled so it cannot be
            // cleared; the rule is that at least one label part stays on. The other three label
            // updaters apply the same rule to their own item.
            if (true == isPercentage) {
                // Despite its name, this flag means that some other label part is shown. It checks
                // value, category name, bubble size and series name. For example, with percentage
                // 1, value 0, category name 0, bubble size missing and series name 2, none of the
                // four counts, so the box is disabled.
                bool isValueShown = false;
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_VALUE_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_VALUE_SHOWN)) {
                        isValueShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_CATEGORY_NAME_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_CATEGORY_NAME_SHOWN)) {
                        isValueShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_BUBBLE_SIZE_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_BUBBLE_SIZE_SHOWN)) {
                        isValueShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_SERIES_NAME_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_SERIES_NAME_SHOWN)) {
                        isValueShown = true;
                }
                // The box is only ever disabled here and never re-enabled. An earlier disable
                // stays in force unless something else enables the widget.
                if (false == isValueShown) {
                    addCheck.IsEnabled = false;
                }
            }

            // The tick is written on every path that reaches this point, whether the widget is
            // shown or hidden.
            addCheck.IsChecked = isPercentage;
            // The set is released only after all reads, because each item lookup above goes
            // through it.
            showItemSet.Dispose();
            showItemSet = null;
        }
    }

    /// <summary>
    /// Drives the value-label checkbox, which is visible only for scatter and bubble charts. The
    /// box is ticked from VALUE_SHOWN.
    /// </summary>
    class LabelValueXUpdater : HclUpdater {
        /// <summary>
        /// Has the same shape as the percentage updater, but the VALUE_SHOWN item drives the tick,
        /// and the guard order and disposal are identical.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag) {
            if (null == widget) {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame) {
                return;
            }
            UIHelper helper = frame.GetUIHelper();
            if (null == helper) {
                return;
            }

            ITalretecCheckable addCheck = widget as ITalretecCheckable;
            if (null == addCheck) {
                return;
            }

            TalretecParameterSet showItemSet = helper.GetParameterSet(ParameterType.HCL_PARAMETERSET_CHART_SHOWITEMS,
                                                                 -1, -1);
            if (null == showItemSet) {
                return;
            }

            if (false == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_CHART_TYPE)) {
                showItemSet.Dispose();
                showItemSet = null;
                return;
            }

            int chartType = showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_CHART_TYPE);

            // Only scatter and bubble show this box. The percentage box shows only for the pie
            // family and doughnut, so the two are never visible for the same chart type.
            if (chartType == (int)CHART_GALLERY.CHART_GALLERY_XY_SCATTER ||
                chartType == (int)CHART_GALLERY.CHART_GALLERY_BUBBLE) {
                widget.Visibility = AttrType.Visibility.Show;
            } else {
                widget.Visibility = AttrType.Visibility.Hide;
            }

            bool isValueShown = false;            
            // The tick follows VALUE_SHOWN only when it is exactly 1. A stored 2, or no item at
            // all, leaves the box unticked.
            if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_VALUE_SHOWN) &&
                1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_VALUE_SHOWN)) {
                    isValueShown = true;
            }

            if (true == isValueShown) {
                // The other four parts checked here are category name, percentage, series name and
                // bubble size. With value 1 and category name 1, this becomes true and the enabled
                // state is left untouched.
                bool isAnyOtherShown = false;
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_CATEGORY_NAME_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_CATEGORY_NAME_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_PERCENTAGE_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_PERCENTAGE_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_SERIES_NAME_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_SERIES_NAME_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_BUBBLE_SIZE_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_BUBBLE_SIZE_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (false == isAnyOtherShown) {
                    addCheck.IsEnabled = false;
                }
            }

            // The check state is written even when the chart type hides the widget.
            addCheck.IsChecked = isValueShown;
            showItemSet.Dispose();
            showItemSet = null;
        }
    }

    /// <summary>
    /// Drives the category-name label checkbox, which is visible only for scatter and bubble
    /// charts. The box is ticked from CATEGORY_NAME_SHOWN.
    /// </summary>
    class LabelValueYUpdater : HclUpdater {
        /// <summary>
        /// Same pattern as the other label updaters. Only the driving item differs, and visibility
        /// is again limited to scatter and bubble.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag) {
            if (null == widget) {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame) {
                return;
            }
            UIHelper helper = frame.GetUIHelper();
            if (null == helper) {
                return;
            }

            ITalretecCheckable addCheck = widget as ITalretecCheckable;
            if (null == addCheck) {
                return;
            }

            TalretecParameterSet showItemSet = helper.GetParameterSet(ParameterType.HCL_PARAMETERSET_CHART_SHOWITEMS,
                                                                 -1, -1);
            if (null == showItemSet) {
                return;
            }

            if (false == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_CHART_TYPE)) {
                showItemSet.Dispose();
                showItemSet = null;
                return;
            }

            int chartType = showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_CHART_TYPE);

            // The visibility rule is identical to LabelValueXUpdater's, so the two boxes appear
            // and disappear together.
            if (chartType == (int)CHART_GALLERY.CHART_GALLERY_XY_SCATTER ||
                chartType == (int)CHART_GALLERY.CHART_GALLERY_BUBBLE) {
                widget.Visibility = AttrType.Visibility.Show;
            } else {
                widget.Visibility = AttrType.Visibility.Hide;
            }

            bool isCategoryNameShown = false;
            // The tick comes from CATEGORY_NAME_SHOWN being exactly 1, not from VALUE_SHOWN.
            if ( true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_CATEGORY_NAME_SHOWN) &&
                1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_CATEGORY_NAME_SHOWN)) {
                    isCategoryNameShown = true;
            }

            if (true == isCategoryNameShown) {
                // The other parts here are value, percentage, series name and bubble size. If
                // category name is 1 and all four are missing or not 1, the box is disabled, so
                // the last shown part cannot be cleared.
                bool isAnyOtherShown = false;
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_VALUE_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_VALUE_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_PERCENTAGE_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_PERCENTAGE_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_SERIES_NAME_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_SERIES_NAME_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_BUBBLE_SIZE_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_BUBBLE_SIZE_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (false == isAnyOtherShown) {
                    addCheck.IsEnabled = false;
                }
            }

            // The set is disposed after the tick is written. There are no further reads.
            addCheck.IsChecked = isCategoryNameShown;
            showItemSet.Dispose();
            showItemSet = null;
        }
    }

    /// <summary>
    /// Drives the bubble-size label checkbox, which is visible only for bubble charts.
    /// </summary>
    class LabelValueBubbleUpdater : HclUpdater {
        /// <summary>
        /// Same pattern, narrowed to bubble charts. Scatter shows the value and category boxes but
        /// hides this one.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag) {
            if (null == widget) {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame) {
                return;
            }
            UIHelper helper = frame.GetUIHelper();
            if (null == helper) {
                return;
            }

            ITalretecCheckable addCheck = widget as ITalretecCheckable;
            if (null == addCheck) {
                return;
            }

            TalretecParameterSet showItemSet = helper.GetParameterSet(ParameterType.HCL_PARAMETERSET_CHART_SHOWITEMS,
                                                                 -1, -1);
            if (null == showItemSet) {
                return;
            }

            if (false == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_CHART_TYPE)) {
                showItemSet.Dispose();
                showItemSet = null;
                return;
            }

            int chartType = showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_CHART_TYPE);

            // Only a bubble chart shows the box. Every other type, scatter included, hides it.
            if (chartType == (int)CHART_GALLERY.CHART_GALLERY_BUBBLE) {
                widget.Visibility = AttrType.Visibility.Show;
            } else {
                widget.Visibility = AttrType.Visibility.Hide;
            }

            bool isBubbleSizeShown = false;
            // Bubble size counts as shown only for an existing item equal to 1.
            if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_BUBBLE_SIZE_SHOWN) &&
                1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_BUBBLE_SIZE_SHOWN)) {
                    isBubbleSizeShown = true;
            }

            if (true == isBubbleSizeShown) {
                // Checks value, category name, percentage and series name. For example, bubble
                // size 1 and series name 1 leaves the box enabled, while bubble size 1 alone
                // disables it.
                bool isAnyOtherShown = false;
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_VALUE_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_VALUE_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_CATEGORY_NAME_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_CATEGORY_NAME_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_PERCENTAGE_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_PERCENTAGE_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (true == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_SERIES_NAME_SHOWN) &&
                    1 == showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_SERIES_NAME_SHOWN)) {
                        isAnyOtherShown = true;
                }
                if (false == isAnyOtherShown) {
                    addCheck.IsEnabled = false;
                }
            }

            // The tick is refreshed on every path that reaches here, regardless of visibility.
            addCheck.IsChecked = isBubbleSizeShown;
            showItemSet.Dispose();
            showItemSet = null;
        }
    }

    /// <summary>
    /// Selects the separator combo entry that matches the stored separator string. The match is
    /// exact, including the trailing space.
    /// </summary>
    class SeperateSymbolUpdater : HclUpdater {
        /// <summary>
        /// Unlike the label updaters, this one needs a select-editable widget and reads no chart
        /// type. The combo is refreshed for every chart.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag) {
            if (null == widget) {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame) {
                return;
            }
            UIHelper helper = frame.GetUIHelper();
            if (null == helper) {
                return;
            }

            // A widget without a selectable index cannot show the result, so the update stops
            // before any set is fetched.
            ITalretecSelectEditable addCombo = widget as ITalretecSelectEditable;
            if (null == addCombo) {
                return;
            }

            TalretecParameterSet showItemSet = helper.GetParameterSet(
                                            ParameterType.HCL_PARAMETERSET_CHART_SHOWITEMS, -1, -1);
            if (null == showItemSet) {
                return;
            }

            // Comma is the fallback. A missing item, or any string not listed below, selects the
            // comma entry.
            int index = (int)SEPERATE_SYMBOLS.HCL_SEPARSYMBOLS_COMMA;
            if (showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_SEPARATE_SYMBOLS)) {
                // The comparisons use C# string equality, which is ordinal and case-sensitive. A
                // stored ";" without the trailing space matches no branch, so the comma index
                // stays selected. A null string also matches none.
                string separateSymbol = showItemSet.GetString((int)SHOW_ITEMS.HCL_SHOWITEMS_SEPARATE_SYMBOLS);
                // This branch assigns the same value as the fallback. A stored comma and an
                // unrecognised string end up in the same place.
                if (separateSymbol == ", ") {
                    index = (int)SEPERATE_SYMBOLS.HCL_SEPARSYMBOLS_COMMA;
                } else if (separateSymbol == "; ") {
                    index = (int)SEPERATE_SYMBOLS.HCL_SEPARSYMBOLS_SEMI_COLON;
                } else if (separateSymbol == ". ") {
                    index = (int)SEPERATE_SYMBOLS.HCL_SEPARSYMBOLS_PERIOD;
                } else if (separateSymbol == "\n") {
                    index = (int)SEPERATE_SYMBOLS.HCL_SEPARSYMBOLS_NEW_LINE;
                } else if (separateSymbol == " ") {
                    index = (int)SEPERATE_SYMBOLS.HCL_SEPARSYMBOLS_SPACES;
                }
            }
            // The index is a SEPERATE_SYMBOLS value cast to int. That enum's order must therefore
            // match the order of the combo's entries.
            addCombo.SelectedIndex = index;
            showItemSet.Dispose();
            showItemSet = null;
        }
    }

    /// <summary>
    /// Hides the whole label-position group for chart types that take no position. For the
    /// remaining types it shows only the position radio buttons that the chart type supports.
    /// </summary>
    class LabelPositionGroupUpdater : HclUpdater
    {
        /// <summary>
        /// The widget is treated as a group rather than a checkbox. It needs no cast for its own
        /// visibility, only for reaching its children below.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
            {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame)
            {
                return;
            }
            UIHelper helper = frame.GetUIHelper();
            if (null == helper)
            {
                return;
            }

            TalretecParameterSet showItemSet = helper.GetParameterSet(
                                            ParameterType.HCL_PARAMETERSET_CHART_SHOWITEMS, -1, -1);
            if (null == showItemSet)
            {
                return;
            }

            if (false == showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_CHART_TYPE))
            {
                showItemSet.Dispose();
                showItemSet = null;
                return;
            }

            int chartType = showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_CHART_TYPE);

            // The group is hidden for area, doughnut, spider, funnel, column and surface. Every
            // other type with a chart-type item shows it.
            if (chartType == (int)CHART_GALLERY.CHART_GALLERY_AREA ||
                chartType == (int)CHART_GALLERY.CHART_GALLERY_DOUGHNUT ||
                chartType == (int)CHART_GALLERY.CHART_GALLERY_SPIDER ||
                chartType == (int)CHART_GALLERY.CHART_GALLERY_FUNNEL ||
                chartType == (int)CHART_GALLERY.CHART_GALLERY_COLUMN ||
                chartType == (int)CHART_GALLERY.CHART_GALLERY_SURFACE) {
                    widget.Visibility = AttrType.Visibility.Hide;
            } else {
                    widget.Visibility = AttrType.Visibility.Show;
            }

            // If the widget is not a collection, only the group's own visibility changes. The
            // children loop still runs when the group was just hidden, for example for column, but
            // no branch below matches those types.
            IWidgetCollection collection =widget as IWidgetCollection;
            if( null != collection) {
                // Children are touched only for bar, the point-style types and the pie family. For
                // any other visible type, each child keeps whatever visibility it had before.
                foreach(Widget w in collection.Children){
                    // For bar, four children are shown: center, inside end, inside base and
                    // outside end. A child with Id "IDC_LabelLeft" would be hidden.
                    if(chartType == (int)CHART_GALLERY.CHART_GALLERY_BAR) {
                        if(w.Id == "IDC_LabelCenter" ||
                            w.Id == "IDC_LabelInsideEnd" ||
                            w.Id == "IDC_LabelInsideBase" ||
                            w.Id == "IDC_LabelOutsideEnd") {
                                w.Visibility = AttrType.Visibility.Show;
                        } else {
                                w.Visibility = AttrType.Visibility.Hide;
                        }
                    } else if(chartType == (int)CHART_GALLERY.CHART_GALLERY_BUBBLE ||
                              chartType == (int)CHART_GALLERY.CHART_GALLERY_LINE ||
                              chartType == (int)CHART_GALLERY.CHART_GALLERY_STOCK ||
                              chartType == (int)CHART_GALLERY.CHART_GALLERY_XY_SCATTER) {
                        // Children are matched by exact Id string, so these ids must equal the
                        // dialog's. For line, stock, scatter and bubble charts, a child named
                        // "IDC_LabelAuto" is hidden.
                        if(w.Id == "IDC_LabelCenter" ||
                            w.Id == "IDC_LabelLeft" ||
                            w.Id == "IDC_LabelRight" ||
                            w.Id == "IDC_LabelTop" ||
                            w.Id == "IDC_LabelBottom") {
                            w.Visibility = AttrType.Visibility.Show;
                        } else {
                            w.Visibility = AttrType.Visibility.Hide;
                        }
                    } else if(chartType == (int)CHART_GALLERY.CHART_GALLERY_PIE ||
                              chartType == (int)CHART_GALLERY.CHART_GALLERY_PIE_OF_PIE ||
                              chartType == (int)CHART_GALLERY.CHART_GALLERY_PIE_EXPLOSION) {
                        // Doughnut never reaches this branch, because it hides the whole group
                        // above. Auto appears only in this pie-family list.
                        if(w.Id == "IDC_LabelCenter" ||
                            w.Id == "IDC_LabelInsideEnd" ||
                            w.Id == "IDC_LabelOutsideEnd" ||
                            w.Id == "IDC_LabelAuto") {
                                w.Visibility = AttrType.Visibility.Show;
                        } else {
                                w.Visibility = AttrType.Visibility.Hide;
                        }
                    }
                }
            }
            // Released after the children loop, since chartType was read from it before the loop.
            showItemSet.Dispose();
            showItemSet = null;
        }

    }

	/// <summary>
	/// Maps the stored label position to the combo index. The order of the combo entries must match
	/// these numbers: center 0, inside end 1, inside base 2, outside end 3, left 4, right 5, top 6,
	/// bottom 7, auto 8.
	/// </summary>
	class LabelPositionUpdater : HclUpdater {
        /// <summary>
        /// The combo must be select-editable. Any other widget returns before the set is fetched.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag) {
            if (null == widget) {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame) {
                return;
            }
            UIHelper helper = frame.GetUIHelper();
            if (null == helper) {
                return;
            }

            ITalretecSelectEditable addCombo = widget as ITalretecSelectEditable;
            if (null == addCombo) {
                return;
            }

            TalretecParameterSet showItemSet = helper.GetParameterSet(
                                            ParameterType.HCL_PARAMETERSET_CHART_SHOWITEMS, -1, -1);
            if (null == showItemSet) {
                return;
            }

            // With no position item the combo shows center (index 0). An unknown stored value
            // shows auto (index 8).
            int index = 0;
            if (showItemSet.ItemExist((int)SHOW_ITEMS.HCL_SHOWITEMS_LABEL_POSITION)) {
				// Each stored LABEL_POSITION value is mapped to its combo slot. For example, a
				// stored HCL_LABELPOS_TOP gives index 6, and HCL_LABELPOS_INSIDE_END gives index
				// 1.
				switch (showItemSet.GetUInt((int)SHOW_ITEMS.HCL_SHOWITEMS_LABEL_POSITION)) {
					case (int)LABEL_POSITION.HCL_LABELPOS_AUTO:
						index = 8;
						break;
					case (int)LABEL_POSITION.HCL_LABELPOS_BOTTOM:
						index = 7;
						break;
					// This mapping gives the same index as the missing-item fallback, so center
					// and no position look the same in the combo.
					case (int)LABEL_POSITION.HCL_LABELPOS_CENTER:
						index = 0;
						break;
					case (int)LABEL_POSITION.HCL_LABELPOS_INSIDE_BASE:
						index = 2;
						break;
					case (int)LABEL_POSITION.HCL_LABELPOS_INSIDE_END:
						index = 1;
						break;
					case (int)LABEL_POSITION.HCL_LABELPOS_LEFT:
						index = 4;
						break;
					case (int)LABEL_POSITION.HCL_LABELPOS_OUTSIDE_END:
						index = 3;
						break;
					case (int)LABEL_POSITION.HCL_LABELPOS_RIGHT:
						index = 5;
						break;
					case (int)LABEL_POSITION.HCL_LABELPOS_TOP:
						index = 6;
						break;
					// Any value outside the nine known positions shows auto. For example, a value
					// from a newer position list would show index 8.
					default:
						index = 8;
						break;
				}
            }
            // Written on every path past the null check, including when the item is missing.
            addCombo.SelectedIndex = index;
            showItemSet.Dispose();
            showItemSet = null;
        }
    }

    /// <summary>
    /// Fills the number-format panel for the selected chart element. Data points use the data-label
    /// format, trendlines use the trendline-layout format, and titles use the show-items format.
    /// </summary>
    class FormatCategoryZoneUpdater : HclUpdater
    {
        /// <summary>
        /// Fields are set before the control set is bound. The format is then read and written into
        /// the shared controls.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget) {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame) {
                return;
            }
            // The helper and object type are kept in fields because GetFormatCode reads them after
            // OnUpdate has set them.
            uiHelper = frame.GetUIHelper();
            if (null == uiHelper) {
                return;
            }
            // A form of -1 returns before objType changes, so the previous update's object type
            // stays in the field.
            int selectedChartForm = uiHelper.GetSelectedChartForm();
            if (selectedChartForm == -1) {
                return;
            }
            // Data point and data-point group share the data-label format. Trendline and trendline
            // layout share the layout format.
            switch (selectedChartForm)
            {
                case (int)CHART_FORM.CHART_FORM_DATA_POINT:
                case (int)CHART_FORM.CHART_FORM_DATA_POINT_GROUP:
                    objType = NumberFormatManager.ObjectType.DATA_LABEL;
                    break;
                case (int)CHART_FORM.CHART_FORM_TRENDLINE:
                case (int)CHART_FORM.CHART_FORM_TREELINE_LAYOUT:
                    objType = NumberFormatManager.ObjectType.TREELINE_LAYOUT;
                    break;
                // Any other form that is not a title leaves objType unchanged from the previous
                // update.
                default:
                    // The title range is half-open. A form equal to TITLE_CHART_FORMAT_START is a
                    // title, but one equal to TITLE_CHART_FORMAT_END is not.
                    if ((selectedChartForm >= (int)CHART_FORM.TITLE_CHART_FORM_START) &&
                        (selectedChartForm < (int)CHART_FORM.TITLE_CHART_FORM_END)) {
                        objType = NumberFormatManager.ObjectType.TITLE;
                    }
                    break;
            }
            // The control set must be bound to this panel's widgets before the link checkbox and
            // the format are written into it.
            InitNumberFormatControlSet(widget as Linear);

            // isLink starts false and is passed by reference. It stays false when no set or
            // sub-item is found, or when a data label has no link item.
            bool isLink = false;
            string formatCode = GetFormatCode(ref isLink);
            // Written to the checkbox that InitNumberFormatControlSet has just bound from this
            // panel.
            NumberFormatManager.GetControlSet().checkFormatLink.IsChecked = isLink;
            // UpdateControl receives the code after "General" or empty has been replaced by the
            // localized label, along with the object type chosen above.
            NumberFormatManager.UpdateControl(HclApp.StringManager, formatCode, objType);
        }
        /// <summary>
        /// Returns the format code and sets isFormatLink. Both an empty code and "General" come
        /// back as the localized general label. An empty string is returned when no parameter set
        /// or data-label item is found.
        /// </summary>
        private string GetFormatCode(ref bool isFormatLink)
        {
            // If objType is none of the three listed types, paramType stays HCL_PARAMETERSET_NULL
            // and that value is passed to GetParameterSet.
            ParameterType paramType =  ParameterType.HCL_PARAMETERSET_NULL;
            switch (objType) {
                case NumberFormatManager.ObjectType.DATA_LABEL:
                    paramType = ParameterType.HCL_PARAMETERSET_DATALABEL;
                    break;
                case NumberFormatManager.ObjectType.TREELINE_LAYOUT:
                    paramType = ParameterType.HCL_PARAMETERSET_TREELINE_LAYOUT;
                    break;
                case NumberFormatManager.ObjectType.TITLE:
                    paramType = ParameterType.HCL_PARAMETERSET_CHART_SHOWITEMS;
                    break;
            }
            // Like the other fetches in this document, the set is requested with -1, -1. It is
            // disposed at the end of the normal path.
            TalretecParameterSet paramSet = uiHelper.GetParameterSet(paramType, -1, -1);
            if (null == paramSet) {
                // Only the trendline case has a second source. If the layout set is absent, the
                // trendline set is read instead.
                if (objType != NumberFormatManager.ObjectType.TREELINE_LAYOUT) {
                    return "";
                }
                // This fallback applies only when the layout set is absent. For a data label or
                // title, a missing set returns an empty code right away.
                paramSet = uiHelper.GetParameterSet(ParameterType.HCL_PARAMETERSET_TRENDLINE, -1, -1);
                if (null == paramSet) {
                    return "";
                }
            }
            string formatCode = "";
            // This test uses paramType, not the set actually fetched. When the trendline set
            // stands in, it is still read through the data-label sub-item.
            if (paramType == ParameterType.HCL_PARAMETERSET_TREELINE_LAYOUT ||
                paramType == ParameterType.HCL_PARAMETERSET_DATALABEL) {
                    // The data-label sub-item is required on this path. When it is absent, an
                    // empty string comes back and isFormatLink is not changed.
                    if (!paramSet.ItemExist((int)ITEM_INDEX.item_chart_datalabel)) {
                        return "";
                    } else {
                        // This method owns the sub-set, and it is disposed after both items are
                        // read.
                        TalretecParameterSet subSet = paramSet.GetItemSet((int)ITEM_INDEX.item_chart_datalabel);
                        if (subSet.ItemExist((int)ITEM_INDEX.item_type_13_format_code))
                        {
                            formatCode = subSet.GetString((int)ITEM_INDEX.item_type_13_format_code);
                        }
                        if (subSet.ItemExist((int)ITEM_INDEX.item_type_13_format_link))
                        {
                            // Linked means exactly 1. A stored 2 reads as not linked.
                            isFormatLink = subSet.GetUInt((int)ITEM_INDEX.item_type_13_format_link) == 1;
                        } else {
                            // A trendline layout with no link item defaults to linked. A data
                            // label with no link item keeps the caller's value.
                            if (paramType == ParameterType.HCL_PARAMETERSET_TREELINE_LAYOUT) {
                                isFormatLink = true;
                            }
                        }
                        subSet.Dispose();
                        subSet = null;
                    }
            } else {
                // Titles keep their format items directly on the show-items set, not in a
                // data-label sub-set.
                if (paramSet.ItemExist((int)ITEM_INDEX.item_type_14_format))
                {
                    formatCode = paramSet.GetString((int)ITEM_INDEX.item_type_14_format);
                }
                if (paramSet.ItemExist((int)ITEM_INDEX.item_type_14_format_link))
                {
                    isFormatLink = paramSet.GetUInt((int)ITEM_INDEX.item_type_14_format_link) == 1;
                } else {
                    // For titles, a missing link item means linked.
                    isFormatLink = true;
                }
            }
            // The match is case-sensitive. "General" and "" are replaced, but "general" is passed
            // through unchanged.
            if (formatCode == "General" || formatCode == "") {
                formatCode = HclApp.StringManager.GetString("IDS_NUMBER_FORMAT_GENERAL", false);
            }
            // Released only on this normal path, after both format and link have been read.
            paramSet.Dispose();
            paramSet = null;

            return formatCode;
        }

        /// <summary>
        /// Binds the shared format control set to this panel's controls by id. Each control is
        /// found by searching recursively.
        /// </summary>
        private void InitNumberFormatControlSet(Linear linear)
        {
            // The control set is shared through NumberFormatManager. Each bind overwrites its
            // fields, so the controls belong to whichever panel was updated last.
            NumberFormatControlSet controlSet = NumberFormatManager.GetControlSet();

            // 初始化控件
            controlSet.comboCategory = linear.Find("IDC_FormatCategoryCombo", true) as Combo;
            // Each as cast yields null when the control with that id is of another type. Later
            // uses of the control then depend on the dialog declaring the right type.
            controlSet.editDecimalPlace = linear.Find("IDC_DECIMAL_PLACES", true) as Edit;
            controlSet.checkUnitComma = linear.Find("IDC_CHECK_UNIT_COMMA", true) as Check;
            controlSet.listNegativeNumber = linear.Find("IDC_NEGATIVE_NUMBER", true) as List;
            controlSet.comboSymbol = linear.Find("IDC_Symbol", true) as Combo;
            controlSet.comboPreset = linear.Find("IDC_Preset", true) as Combo;
            controlSet.comboCountry = linear.Find("IDC_SelectCountry", true) as Combo;
            controlSet.editFormatCode = linear.Find("IDC_FormatCodeEdit", true) as Edit;

            controlSet.comboSymbol_Label = linear.Find("IDC_Symbol_Label", true) as Label;
            controlSet.comboPreset_Label = linear.Find("IDC_Preset_Label", true) as Label;
            controlSet.comboCountry_Label = linear.Find("IDC_SelectCountry_Label", true) as Label;
            controlSet.editDecimalPlace_Label = linear.Find("IDC_DECIMAL_PLACES_Label", true) as Label;
            controlSet.listNegativeNumber_Label = linear.Find("IDC_NEGATIVE_NUMBER_Label", true) as Label;

            // The link checkbox is bound here, so OnUpdate can set its tick immediately after this
            // call.
            controlSet.checkFormatLink = linear.Find("IDC_CHECK_FORMAT_LINK", true) as Check;

            // The handler is added again on every update, so repeated updates stack duplicate
            // handlers on the same edit box.
            controlSet.editDecimalPlace.KeyDown += new KeyEventHandler(editDecimalPlace_KeyDown);
            // Categories are filled only once, while the combo is empty. Their order gives the
            // category indexes the format manager uses.
            if (controlSet.comboCategory.Count == 0) {
                // There are eleven entries in a fixed order, from General at index 0 through
                // Others at index 10. Reordering these calls shifts every category index.
                controlSet.comboCategory.Add(new Data(HclApp.StringManager.GetString("IDS_General", false)));
                controlSet.comboCategory.Add(new Data(HclApp.StringManager.GetString("IDS_Number", false)));
                controlSet.comboCategory.Add(new Data(HclApp.StringManager.GetString("IDS_CURRENCY", false)));
                controlSet.comboCategory.Add(new Data(HclApp.StringManager.GetString("IDS_FISCAL", false)));
                controlSet.comboCategory.Add(new Data(HclApp.StringManager.GetString("IDS_Date", false)));
                controlSet.comboCategory.Add(new Data(HclApp.StringManager.GetString("IDS_Time", false)));
                controlSet.comboCategory.Add(new Data(HclApp.StringManager.GetString("IDS_ChartValuePercent", false)));
                controlSet.comboCategory.Add(new Data(HclApp.StringManager.GetString("IDS_FRACTION", false)));
                controlSet.comboCategory.Add(new Data(HclApp.StringManager.GetString("IDS_NUMERICAL_INDEX", false)));
                controlSet.comboCategory.Add(new Data(HclApp.StringManager.GetString("IDS_TEXT", false)));
                controlSet.comboCategory.Add(new Data(HclApp.StringManager.GetString("IDS_Others", false)));
            }
        }

        /// <summary>
        /// Allows only digit keys, from the top row or the numpad. Every other key, including
        /// Backspace and the arrow keys, is swallowed.
        /// </summary>
        private void editDecimalPlace_KeyDown(object sender, KeyEventArgs e) {
            // Handled set to true suppresses the key. Key.D5 falls inside the first range, so
            // Handled is false and the digit is typed. Key.A is outside both ranges, so it is
            // suppressed. This relies on the WPF Key values for D0 to D9 and for NumPad0 to
            // NumPad9 being contiguous.
            e.Handled = (e.Key < Key.D0 || e.Key > Key.D9) &&
            	(e.Key < Key.NumPad0 || e.Key > Key.NumPad9);
        }

        /// <summary>
        /// Set on each OnUpdate that gets past the frame check. GetFormatCode reads it.
        /// </summary>
        private UIHelper uiHelper;
        /// <summary>
        /// Keeps its value between updates whenever the selected form matches no case.
        /// </summary>
        private NumberFormatManager.ObjectType objType;
    }

    class FormatOriginLinkCheckUpdater : HclUpdater {
        /// <summary>
        /// Enables the widget on every update. It reads no parameter set and performs no guard
        /// checks.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag) {
            widget.IsEnabled = true;
        }
    }

    /// <summary>
    /// The invert-if-negative checkbox applies only to bar and column charts, and only while a
    /// chart series is selected.
    /// </summary>
    class ChartSeriesInvertIfNegativeUpdater : HclUpdater
    {
        /// <summary>
        /// Reads the chart-format set rather than the show-items set, so chart type and state come
        /// from different item indexes than the label updaters use.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
            {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame)
            {
                return;
            }
            UIHelper helper = frame.GetUIHelper();
            if (null == helper)
            {
                return;
            }
            ITalretecCheckable addCheck = widget as ITalretecCheckable;
            if (null == addCheck)
            {
                return;
            }
            TalretecParameterSet chartFormatSet = helper.GetParameterSet(
                                                ParameterType.HCL_PARAMETERSET_CHART_FORMAT, -1, -1);
            // With no chart format set, the option is hidden outright.
            if (null == chartFormatSet)
            {
                widget.Visibility = AttrType.Visibility.Hide;
                return;
            }
            bool isInvertIfNegative;
            // If there is no chart type item, visibility is left as it was, but the check state is
            // still refreshed.
            if (chartFormatSet.ItemExist((int)ITEM_INDEX.item_type_0_chart_type))
            {
                // Here the chart type is read with GetInt, whereas the show-items updaters read
                // theirs with GetUInt.
                int chartSubType =
                         chartFormatSet.GetInt((int)ITEM_INDEX.item_type_0_chart_type);
                // Only bar and column show the box. Any other type hides it until a later update.
                if (chartSubType == (int)CHART_GALLERY.CHART_GALLERY_BAR ||
                    chartSubType == (int)CHART_GALLERY.CHART_GALLERY_COLUMN)
                {
                    widget.Visibility = AttrType.Visibility.Show;
                } else {
                    widget.Visibility = AttrType.Visibility.Hide;
                }
            }
            isInvertIfNegative = false;
            if (chartFormatSet.ItemExist((int)ITEM_INDEX.item_type_0_invert_if_negative))
            {
                // Any nonzero value ticks the box. This differs from the label updaters' exactly-1
                // rule, so a stored 2 ticks it here.
                isInvertIfNegative =
                    chartFormatSet.GetUInt((int)ITEM_INDEX.item_type_0_invert_if_negative) != 0;
            }
            addCheck.IsChecked = isInvertIfNegative;

            // Disposed only on this path. The early return above had no set to release.
            chartFormatSet.Dispose();
            chartFormatSet = null;
        }

        /// <summary>
        /// Hides the checkbox whenever the current selection is not a chart series, whatever
        /// OnUpdate decided.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            // The null-conditional means that with no current frame, the widget's visibility is
            // left unchanged.
            HclDocProxy docProxy = HclApp.Instance.Current?.DocProxy;
            if (null == docProxy) {
                return;
            }
            // Only hides the checkbox, never shows it. When a series is selected, whatever
            // OnUpdate set stays in force.
            if (docProxy.GetSelectedObjectType() != (int)HclApp.HclSelectionType.OBJ_CHART_SER) {
                widget.Visibility = AttrType.Visibility.Hide;
            }
        }
    }

    /// <summary>
    /// The vary-colours checkbox is shown for the pie family and doughnut charts. For bar and
    /// column charts it is shown only when there is exactly one series.
    /// </summary>
    class ChartSeriesVaryColorsByPointsUpdater : HclUpdater
    {
        /// <summary>
        /// Same guard chain and chart-format set as the invert updater. The difference is the
        /// visibility rule, which depends on type and series count.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (null == widget)
            {
                return;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (null == frame)
            {
                return;
            }
            UIHelper helper = frame.GetUIHelper();
            if (null == helper)
            {
                return;
            }
            ITalretecCheckable addCheck = widget as ITalretecCheckable;
            if (null == addCheck)
            {
                return;
            }
            TalretecParameterSet chartFormatSet = helper.GetParameterSet(
                                                ParameterType.HCL_PARAMETERSET_CHART_FORMAT, -1, -1);
            if (null == chartFormatSet)
            {
                widget.Visibility = AttrType.Visibility.Hide;
                return;
            }
            bool isVaryColorsByPoint;
            if (chartFormatSet.ItemExist((int)ITEM_INDEX.item_type_0_chart_type))
            {
                int chartSubType =
                         chartFormatSet.GetInt((int)ITEM_INDEX.item_type_0_chart_type);
                // Pie family and doughnut always show the box. Bar or column show it only with
                // exactly one series. For example, a column chart with two series hides it, a bar
                // chart with one shows it, and a line chart with one series hides it. The series
                // count is queried for every type outside the pie family, because it is the first
                // operand of the condition.
                if (chartSubType == (int)CHART_GALLERY.CHART_GALLERY_DOUGHNUT ||
                    chartSubType == (int)CHART_GALLERY.CHART_GALLERY_PIE ||
                    chartSubType == (int)CHART_GALLERY.CHART_GALLERY_PIE_OF_PIE ||
                    chartSubType == (int)CHART_GALLERY.CHART_GALLERY_PIE_EXPLOSION)
                {
                    widget.Visibility = AttrType.Visibility.Show;
                } else if (helper.GetChartSeriesCount() == 1 &&
                           (chartSubType == (int)CHART_GALLERY.CHART_GALLERY_BAR ||
                            chartSubType == (int)CHART_GALLERY.CHART_GALLERY_COLUMN)) {
                    widget.Visibility = AttrType.Visibility.Show;
                } else {
                    widget.Visibility = AttrType.Visibility.Hide;
                }
            }

            isVaryColorsByPoint = false;
            if (chartFormatSet.ItemExist((int)ITEM_INDEX.item_type_0_vary_colors_by_points))
            {
                // Nonzero means ticked, so a stored 2 counts the same as 1.
                isVaryColorsByPoint =
                    chartFormatSet.GetUInt((int)ITEM_INDEX.item_type_0_vary_colors_by_points) != 0;
            }
            addCheck.IsChecked = isVaryColorsByPoint;

            // Released after both the type and the vary-colours item have been read.
            chartFormatSet.Dispose();
            chartFormatSet = null;
        }

        /// <summary>
        /// Same rule as the invert updater. It hides the box unless the current selection is a
        /// chart series.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            HclDocProxy docProxy = HclApp.Instance.Current?.DocProxy;
            if (null == docProxy) {
                return;
            }
            // With a series selected, the visibility chosen in OnUpdate is kept. Any other
            // selection type hides the box.
            if (docProxy.GetSelectedObjectType() !=  (int)HclApp.HclSelectionType.OBJ_CHART_SER) {
                widget.Visibility = AttrType.Visibility.Hide;
            }
        }
    }
} // "Hcl.Updater.Chart" 的命名空间结束
