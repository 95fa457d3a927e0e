/*
 * Sets up a checkable widget for the smoothed-line chart option. OnUpdate reads the chart-format
 * parameter set from the current frame's UI helper, sets the check state from the smoothed-line
 * item, and shows the widget only when that item exists. OnVisible can only keep a shown widget
 * visible or hide it: it hides it for spider charts or when the pen/brush type is 0. Both methods
 * stop without changes when the widget, frame or helper is null, and hide the widget when no
 * parameter set is returned.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;


using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;

using HclAppModule;
using BriraTor;

namespace Hcl.Updater.Chart {
    class ChartLineSmoothedLineUpdater : HclUpdater {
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
            
            TalretecParameterSet chartFormatSet = helper.GetParameterSet(
                                                    ParameterType.HCL_PARAMETERSET_CHART_FORMAT, -1, -1);
            if (chartFormatSet == null) {
                widget.Visibility = AttrType.Visibility.Hide;
                return;
            }
            // A missing smoothed-line item hides the widget instead of showing it with a stale
            // check state.
            if (chartFormatSet.ItemExist((int)ITEM_INDEX.item_type_0_smoothedline)) {
                int isSmoothed =
                    chartFormatSet.GetUInt((int)ITEM_INDEX.item_type_0_smoothedline);
                // Any nonzero stored value counts as checked, so 1 or 2 both set IsChecked to true
                // and only 0 clears it.
                addCheck.IsChecked = isSmoothed != 0;
                widget.Visibility = AttrType.Visibility.Show;
            } else {
                widget.Visibility = AttrType.Visibility.Hide;
            }

            chartFormatSet.Dispose();
            chartFormatSet = null;
        }

        protected override void OnVisible(Widget widget) {
            if (null == widget) {
                return;
            }
            // A widget that is already hidden stays hidden, because this method never turns it
            // back on.
            if (widget.Visibility == AttrType.Visibility.Hide) {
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
            if (!(widget is ITalretecCheckable)) {
                return;
            }
            TalretecParameterSet chartFormatSet = helper.GetParameterSet(
                                                    ParameterType.HCL_PARAMETERSET_CHART_FORMAT, -1, -1);
            if (chartFormatSet == null) {
                widget.Visibility = AttrType.Visibility.Hide;
                return;
            }
            // If the chart-type item is missing, visibility is left as it is and only the
            // pen/brush check below applies.
            if (chartFormatSet.ItemExist((int)ITEM_INDEX.item_type_0_chart_type)) {
                if (chartFormatSet.GetInt((int)ITEM_INDEX.item_type_0_chart_type) == (int)CHART_GALLERY.CHART_GALLERY_SPIDER) {
                    widget.Visibility = AttrType.Visibility.Hide;
                    return;
                } else {
                    widget.Visibility = AttrType.Visibility.Show;
                }
            }

            // This runs after the chart-type check, so a pen/brush type of 0 hides the widget even
            // when a non-spider chart has just shown it.
            if (helper.GetPenBrushType() == 0) {
                widget.Visibility = AttrType.Visibility.Hide;
                return;
            }
        }
    }
} // "Hcl.Updater.Chart" 的命名空间结束
