/*
 * Chart property actors: each one reacts to a UI control (number editor, text editor, checkbox or
 * selection list), reads its value, and packs it into a nested parameter set, where a parent set
 * holds one child set keyed by a set id. Frame actors pass the parent to the current frame's
 * ExecuteSetAction and return that result, disposing child and parent afterwards. Select-editable
 * actors only build and return a set from OnGetParameterSet, returning null when the index is -1.
 * The number-format actors share ExcuteSet, which reads static state from NumberFormatManager
 * (object type and the DoAction flag) plus an isFormatLink field that the origin-link checkbox
 * actor fills in before calling it. The dialog actor converts text direction between a
 * view-direction value and a writing mode plus angle, and the context-menu actor picks a property
 * tab from the selected chart form number.
 */
using System;
using System.Windows.Forms;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Controls;
using Hcl;
using Talretec.Controls.Widgets;

namespace Hcl.Actor.Chart
{
    /// <summary>
    /// Sets the pie chart hole size from a number editor that shows a percent, sent to the engine
    /// as a fraction.
    /// </summary>
    class HoleSizeActor : HclFrameActor
    {
        /// <summary>
        /// Returns false without touching the document when args is null, there is no current
        /// frame, the command is rejected by the IsPrevious check, or the sender is not a number
        /// editor; otherwise it returns the result of ExecuteSetAction.
        /// </summary>
        override protected bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            // When CommandTypeUtil.IsPrevious reports true for the command type, the run ends with
            // false before any parameter set is built, so only other command types reach the
            // engine.
            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            var inumberEdit = args.Sender as ITalretecNumberEditable;
            if (inumberEdit == null)
            {
                return false;
            }

            // The parent set uses this actor's SetId, and the plot-info child is attached under
            // PIE_CHART_PLOT_INFO, so the engine finds the hole size one level down.
            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hPlotInfo = new BriraTor.TalretecParameterSet((int)ParameterSetId.PIE_CHART_PLOT_INFO);
            // The editor value is divided by 100.0 and narrowed to float. For example, 75 becomes
            // 0.75f and 5 becomes 0.05f.
            hPlotInfo.SetFloat((int)ParameterId.PIE_CHART_HOLE_SIZE_WITH_PERCENT, (int)EnumOpCode.en_float, Convert.ToSingle(inumberEdit.Value / 100.0));
            hProperty.SetItemSet((int)ParameterSetId.PIE_CHART_PLOT_INFO, hPlotInfo);

            // Both sets stay alive until ExecuteSetAction returns; the child is disposed before
            // the parent, and the locals are cleared so neither can be reused after disposal.
            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hPlotInfo.Dispose(); hPlotInfo = null;
            hProperty.Dispose(); hProperty = null;
            return bRet;
        }
    }

    /// <summary>
    /// Same flow as the hole-size actor, but it writes the separation between the two plots of a
    /// pie chart.
    /// </summary>
    class SecondPlotSizeActor : HclFrameActor
    {
        override protected bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            var inumberEdit = args.Sender as ITalretecNumberEditable;
            if (inumberEdit == null)
            {
                return false;
            }

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hPlotInfo = new BriraTor.TalretecParameterSet((int)ParameterSetId.PIE_CHART_PLOT_INFO);
            // Percent to fraction again: an editor value of 120 is stored as 1.2f under the
            // separation parameter.
            hPlotInfo.SetFloat((int)ParameterId.PIE_CHART_SEPARATION_BETWEEN_PLOTS_WITH_PERCENT, (int)EnumOpCode.en_float, Convert.ToSingle(inumberEdit.Value / 100.0));
            hProperty.SetItemSet((int)ParameterSetId.PIE_CHART_PLOT_INFO, hPlotInfo);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hPlotInfo.Dispose(); hPlotInfo = null;
            hProperty.Dispose(); hProperty = null;
            return bRet;
        }
    }

    /// <summary>
    /// Bubble size selection list: it only builds the parameter set for the chosen item and leaves
    /// execution to the select-editable base.
    /// </summary>
    class BubbleSizeActor : HclSelectEditableActor
    {
        override protected BriraTor.TalretecParameterSet OnGetParameterSet(Int32 groupIndex, Int32 itemIndex)
        {
            // An index of -1 means nothing is selected, and null is returned so that no set is
            // produced.
            if (itemIndex == -1)
            {
                return null;
            }

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_PROPERTY);
            BriraTor.TalretecParameterSet hChartSeries = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_SERIES);

            // The selected item index is written as is under the literal parameter id 40968 with
            // the int opcode. For example, choosing the third entry stores 2.
            hChartSeries.SetInt(40968, (int)EnumOpCode.en_int, itemIndex);

            hProperty.SetItemSet((int)ParameterSetId.CHART_SERIES, hChartSeries);
            // The child has already been attached, so it is disposed here; only the parent set is
            // returned, and it is not disposed.
            hChartSeries.Dispose(); hChartSeries = null;
            return hProperty;
        }
    }

    /// <summary>
    /// Bubble scale from a free-text editor: the text is parsed, clamped to 0 through 300, and sent
    /// as an integer.
    /// </summary>
    class BubbleScaleActor : HclFrameActor
    {
        override protected bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            if (CommandTypeUtil.IsPrevious(args.CommandType))
            {
                return false;
            }

            var itextEdit = args.Sender as ITalretecTextEditable;
            if (itextEdit == null)
            {
                return false;
            }

            string strEdit = itextEdit.Text;
            // An empty or null text returns true, so the edit counts as handled while nothing is
            // sent to the engine.
            if (string.IsNullOrEmpty(strEdit))
            {
                return true;
            }
            double iEdit = Double.NaN;
            // Text that Double.TryParse rejects, such as "abc", also returns true with no change.
            // Parsing follows the current culture's number format.
            if (!Double.TryParse(strEdit, out iEdit))
            {
                return true;
            }

            // Clamping keeps the value between 0 and 300. For example, -5 becomes 0, 450 becomes
            // 300, and 120.4 is left as it is.
            if (iEdit < 0.0)
            {
                iEdit = 0.0;
            }
            else if (iEdit > 300.0)
            {
                iEdit = 300.0;
            }

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_PROPERTY);
            BriraTor.TalretecParameterSet hChartSeries = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_SERIES);

            // Convert.ToInt32 rounds to the nearest integer and sends halves to the even
            // neighbour: 120.4 gives 120, 120.5 gives 120 and 121.5 gives 122. The result goes
            // under the literal id 40969.
            hChartSeries.SetInt(40969, (int)EnumOpCode.en_int, Convert.ToInt32(iEdit));

            hProperty.SetItemSet((int)ParameterSetId.CHART_SERIES, hChartSeries);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hChartSeries.Dispose(); hChartSeries = null;
            hProperty.Dispose(); hProperty = null;

            return bRet;
        }
    }

    /// <summary>
    /// 버블 음수값
    /// </summary>
    class BubbleNegativeActor : HclFrameActor
    {

        /// <summary>
        /// Writes the checkbox state as 1 or 0 into the series set. Unlike the edit actors, it has
        /// no IsPrevious check. IsChecked is read with .Value, so the checkbox must report a
        /// definite state; a null state throws InvalidOperationException.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
                return false;

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_PROPERTY);
            BriraTor.TalretecParameterSet hChartSeries = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_SERIES);

            hChartSeries.SetUInt((int)ParameterId.CHART_NEGATIVE_VALUE_BUBBLE, (int)EnumOpCode.en_bool, checkable.IsChecked.Value ? 1 : 0);

            hProperty.SetItemSet((int)ParameterSetId.CHART_SERIES, hChartSeries);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hChartSeries.Dispose(); hChartSeries = null;
            hProperty.Dispose(); hProperty = null;

            return bRet;
        }
    }

    /// <summary>
    /// 분리 선택
    /// </summary>
    class SplitSeriesActor : HclSelectEditableActor
    {
        /// <summary>
        /// Maps the split-series list position to a pie separate type: 0 gives percentage, 1 gives
        /// value and 2 gives category name. Any other non-negative index, such as 3, keeps the
        /// initial SEPARATOR_COUNT value.
        /// </summary>
        override protected BriraTor.TalretecParameterSet OnGetParameterSet(Int32 groupIndex, Int32 itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            BriraTor.TalretecParameterSet hPlotInfo = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hBarOfPieChart = new BriraTor.TalretecParameterSet((int)ParameterSetId.BAR_OF_PIE_CHART);

            int iValue = (int)(TalretecChartModuleInterface.PIE_CHART_SEPARATE_TYPE.ENUM_PIE_CHART_SEPARATOR_COUNT);
            if (itemIndex == 0)
            {
                iValue = (int)TalretecChartModuleInterface.PIE_CHART_SEPARATE_TYPE.ENUM_PIE_CHART_SEPARATOR_PERCENTAGE_IN_SECONDARY_PLOT;
            }
            else if (itemIndex == 1)
            {
                iValue = (int)TalretecChartModuleInterface.PIE_CHART_SEPARATE_TYPE.ENUM_PIE_CHART_SEPARATOR_VALUE_IN_SECONDARY_PLOT;
            }
            else if (itemIndex == 2)
            {
                iValue = (int)TalretecChartModuleInterface.PIE_CHART_SEPARATE_TYPE.ENUM_PIE_CHART_SEPARATOR_CATEGORY_NAME;
            }
            // The separate type is stored through SetInt, but with the en_long opcode, under
            // PIE_CHART_PLOT_SEPARATE_TYPE.
            hBarOfPieChart.SetInt((int)ParameterId.PIE_CHART_PLOT_SEPARATE_TYPE, (int)EnumOpCode.en_long, iValue);
            hPlotInfo.SetItemSet((int)ParameterSetId.BAR_OF_PIE_CHART, hBarOfPieChart);
            // The bar-of-pie child is disposed once it is attached, and the parent, built from
            // SetId, is returned.
            hBarOfPieChart.Dispose(); hBarOfPieChart = null;
            return hPlotInfo;
        }
    }

    class SplitEditActor : HclFrameActor
    {
        /// <summary>
        /// Handles three split controls, picked by the sender's view Id. IDC_SplitEdit1 is a number
        /// sent unscaled as the separator value. IDC_SplitEdit2 is parsed text sent as the
        /// separator size. IDC_SplitSpin is a percent divided by 100 and sent as the gap width.
        /// </summary>
        override protected bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            double dbValue = 0.0;
            // The sender is cast to View only to read its Id. The same Id comparison is repeated
            // further down to choose which parameters to write.
            if ((args.Sender as Talretec.Controls.Views.View).Id == "IDC_SplitEdit1")
            {
                var inumberEdit = args.Sender as ITalretecNumberEditable;
                if (inumberEdit != null)
                {
                    // The number is taken as is: an editor value of 25 is sent as 25.0.
                    dbValue = Convert.ToDouble(inumberEdit.Value);
                }
            }
            else if ((args.Sender as Talretec.Controls.Views.View).Id == "IDC_SplitEdit2")
            {
                var itextEdit = args.Sender as ITalretecTextEditable;
                if (itextEdit != null)
                {
                    string tmpText1 = itextEdit.Text;
                    // When the text is null, parsing is skipped and dbValue stays 0.0, which is
                    // still sent. Empty or unparseable text returns true with nothing sent.
                    if (tmpText1 != null)
                    {
                        if (tmpText1.Length == 0)
                        {
                            return true;
                        }
                        if (!Double.TryParse(tmpText1, out dbValue))
                        {
                            return true;
                        }
                    }
                }
            }
            else if ((args.Sender as Talretec.Controls.Views.View).Id == "IDC_SplitSpin")
            {
                var inumberEdit = args.Sender as ITalretecNumberEditable;
                if (inumberEdit != null)
                {
                    // Spin values are divided by 100 before conversion, so 150 becomes 1.5.
                    dbValue = Convert.ToDouble(inumberEdit.Value / 100.0);
                }
            }

            BriraTor.TalretecParameterSet hPlotInfo = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hBarOfPieChart = new BriraTor.TalretecParameterSet((int)ParameterSetId.BAR_OF_PIE_CHART);

            // Each branch writes the matching separate type together with its value, so editing
            // one field also switches the split mode to that field's kind. An Id that matches none
            // of the three leaves the child set empty and dbValue unused.
            if ((args.Sender as Talretec.Controls.Views.View).Id == "IDC_SplitEdit1")
            {
                hBarOfPieChart.SetInt((int)ParameterId.PIE_CHART_PLOT_SEPARATE_TYPE, (int)EnumOpCode.en_long, (int)TalretecChartModuleInterface.PIE_CHART_SEPARATE_TYPE.ENUM_PIE_CHART_SEPARATOR_PERCENTAGE_IN_SECONDARY_PLOT);
                hBarOfPieChart.SetDouble((int)ParameterId.BAR_OF_PIE_CHART_SEPARATOR_VALUE, (int)EnumOpCode.en_doubleP, dbValue);
            }
            else if ((args.Sender as Talretec.Controls.Views.View).Id == "IDC_SplitEdit2")
            {
                hBarOfPieChart.SetInt((int)ParameterId.PIE_CHART_PLOT_SEPARATE_TYPE, (int)EnumOpCode.en_long, (int)TalretecChartModuleInterface.PIE_CHART_SEPARATE_TYPE.ENUM_PIE_CHART_SEPARATOR_VALUE_IN_SECONDARY_PLOT);
                hBarOfPieChart.SetDouble((int)ParameterId.BAR_OF_PIE_CHART_SEPARATOR_SIZE, (int)EnumOpCode.en_doubleP, dbValue);
            }
            else if ((args.Sender as Talretec.Controls.Views.View).Id == "IDC_SplitSpin")
            {
                hBarOfPieChart.SetInt((int)ParameterId.PIE_CHART_PLOT_SEPARATE_TYPE, (int)EnumOpCode.en_long, (int)TalretecChartModuleInterface.PIE_CHART_SEPARATE_TYPE.ENUM_PIE_CHART_SEPARATOR_CATEGORY_NAME);
                // The gap width uses the en_double opcode, while the other two values use
                // en_doubleP.
                hBarOfPieChart.SetDouble((int)ParameterId.BAR_OF_PIE_CHART_GAP_WIDTH, (int)EnumOpCode.en_double, dbValue);
            }

            hPlotInfo.SetItemSet((int)ParameterSetId.BAR_OF_PIE_CHART, hBarOfPieChart);

            // Here the parent set built from SetId is the one passed to ExecuteSetAction; the
            // child is disposed before it.
            bool bRet = frame.ExecuteSetAction(ActionId, hPlotInfo);
            hBarOfPieChart.Dispose(); hBarOfPieChart = null;
            hPlotInfo.Dispose(); hPlotInfo = null;
            return bRet;
        }
    }

    /// <summary>
    /// 계열 이름 보이기
    /// </summary>
    class LabelSeriesNameActor : HclFrameActor
    {
        /// <summary>
        /// Series-name toggle: the checkbox writes 1 or 0 to DATA_LABEL_SHOW_SERIES_NAME in the
        /// data-label child of the SetId parent set.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
                return false;

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hDataLabel = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_DATA_LABEL);

            hDataLabel.SetUInt((int)ParameterId.DATA_LABEL_SHOW_SERIES_NAME, (int)EnumOpCode.en_bool, (checkable.IsChecked.Value ? 1 : 0));

            hProperty.SetItemSet((int)ParameterSetId.CHART_DATA_LABEL, hDataLabel);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hDataLabel.Dispose(); hDataLabel = null;
            hProperty.Dispose(); hProperty = null;

            return bRet;
        }
    }

    /// <summary>
    /// 항목 이름 보이기
    /// </summary>
    class LabelCategoryNameActor : HclFrameActor
    {
        /// <summary>
        /// Same data-label toggle pattern, writing DATA_LABEL_SHOW_CATEGORY_NAME.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
                return false;

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hDataLabel = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_DATA_LABEL);
            hDataLabel.SetUInt((int)ParameterId.DATA_LABEL_SHOW_CATEGORY_NAME, (int)EnumOpCode.en_bool, (checkable.IsChecked.Value ? 1 : 0));

            hProperty.SetItemSet((int)ParameterSetId.CHART_DATA_LABEL, hDataLabel);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hDataLabel.Dispose(); hDataLabel = null;
            hProperty.Dispose(); hProperty = null;
            return bRet;
        }
    }

    /// <summary>
    /// 값 보이기
    /// </summary>
    class LabelValueActor : HclFrameActor
    {
        /// <summary>
        /// Same data-label toggle pattern, writing DATA_LABEL_SHOW_VALUE.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
                return false;

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hDataLabel = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_DATA_LABEL);

            hDataLabel.SetUInt((int)ParameterId.DATA_LABEL_SHOW_VALUE, (int)EnumOpCode.en_bool, (checkable.IsChecked.Value ? 1 : 0));

            hProperty.SetItemSet((int)ParameterSetId.CHART_DATA_LABEL, hDataLabel);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hDataLabel.Dispose(); hDataLabel = null;
            hProperty.Dispose(); hProperty = null;
            return bRet;
        }
    }

    /// <summary>
    /// 백분율 보기
    /// </summary>
    class LabelValuePercentActor : HclFrameActor
    {
        /// <summary>
        /// Same data-label toggle pattern, writing DATA_LABEL_SHOW_PERCENT_VALUE.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
                return false;

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hDataLabel = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_DATA_LABEL);

            hDataLabel.SetUInt((int)ParameterId.DATA_LABEL_SHOW_PERCENT_VALUE, (int)EnumOpCode.en_bool, (checkable.IsChecked.Value ? 1 : 0));

            hProperty.SetItemSet((int)ParameterSetId.CHART_DATA_LABEL, hDataLabel);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hDataLabel.Dispose(); hDataLabel = null;
            hProperty.Dispose(); hProperty = null;

            return bRet;
        }
    }
    /// <summary>
    /// X 값
    /// </summary>
    class LabelValueXActor : HclFrameActor
    {
        /// <summary>
        /// Writes DATA_LABEL_SHOW_CATEGORY_NAME, the same parameter that LabelCategoryNameActor
        /// writes, so both checkboxes drive one engine flag.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
                return false;

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hDataLabel = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_DATA_LABEL);

            hDataLabel.SetUInt((int)ParameterId.DATA_LABEL_SHOW_CATEGORY_NAME, (int)EnumOpCode.en_bool, (checkable.IsChecked.Value ? 1 : 0));

            hProperty.SetItemSet((int)ParameterSetId.CHART_DATA_LABEL, hDataLabel);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hDataLabel.Dispose(); hDataLabel = null;
            hProperty.Dispose(); hProperty = null;
            return bRet;
        }
    }

    /// <summary>
    /// Y 값
    /// </summary>
    class LabelValueYActor : HclFrameActor
    {
        /// <summary>
        /// Writes DATA_LABEL_SHOW_VALUE, the same parameter as LabelValueActor.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
                return false;

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hDataLabel = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_DATA_LABEL);

            hDataLabel.SetUInt((int)ParameterId.DATA_LABEL_SHOW_VALUE, (int)EnumOpCode.en_bool, (checkable.IsChecked.Value ? 1 : 0));

            hProperty.SetItemSet((int)ParameterSetId.CHART_DATA_LABEL, hDataLabel);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hDataLabel.Dispose(); hDataLabel = null;
            hProperty.Dispose(); hProperty = null;
            return bRet;
        }
    }

    /// <summary>
    /// 버블 크기
    /// </summary>
    class LabelValueBubbleActor : HclFrameActor
    {
        /// <summary>
        /// Same data-label toggle pattern, writing DATA_LABEL_SHOW_BUBBLE_SIZE.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
                return false;

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hDataLabel = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_DATA_LABEL);

            hDataLabel.SetUInt((int)ParameterId.DATA_LABEL_SHOW_BUBBLE_SIZE, (int)EnumOpCode.en_bool, (checkable.IsChecked.Value ? 1 : 0));

            hProperty.SetItemSet((int)ParameterSetId.CHART_DATA_LABEL, hDataLabel);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hDataLabel.Dispose(); hDataLabel = null;
            hProperty.Dispose(); hProperty = null;
            return bRet;
        }
    }


    /// <summary>
    /// 구분 기호
    /// </summary>
    class SeperateSymbolActor : HclFrameActor
    {
        /// <summary>
        /// Maps the separator list index to the separator text placed between label parts: comma,
        /// semicolon, period (each followed by a space), a line break, or a single space.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var iselectEdit = args.Sender as ITalretecSelectEditable;
            if (iselectEdit == null)
                return false;

            string strSeperator = ", ";
            // An index outside 0 through 4, such as -1, matches no case and keeps the ", "
            // default, the same as index 0.
            switch (iselectEdit.SelectedIndex)
            {
                case 0: strSeperator = ", "; break;
                case 1: strSeperator = "; "; break;
                case 2: strSeperator = ". "; break;
                case 3: strSeperator = "\n"; break;
                case 4: strSeperator = " "; break;
            }

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hDataLabel = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_DATA_LABEL);

            // Strings are written with SetString, which takes no opcode argument, unlike the
            // numeric setters used elsewhere.
            hDataLabel.SetString((int)ParameterId.DATA_LABEL_SEPERATOR, strSeperator);
            hProperty.SetItemSet((int)ParameterSetId.CHART_DATA_LABEL, hDataLabel);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hDataLabel.Dispose(); hDataLabel = null;
            hProperty.Dispose(); hProperty = null;
            return bRet;
        }
    }


    /// <summary>
    /// 레이블 위치
    /// </summary>
    class LabelPositionActor : HclFrameActor
    {
        /// <summary>
        /// Maps the label position list index to a data-label position type, written with the
        /// en_long opcode.
        /// </summary>
        override protected bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var iselectEdit = args.Sender as ITalretecSelectEditable;
            if (iselectEdit == null)
                return false;

            Int32 iDataLabelPositionType = (Int32)(TalretecChartModuleInterface.DATA_LABEL_POSITION_TYPE.ENUM_DATA_LABEL_POSITION_TYPE_CENTER);
            // Indices 0 through 8 follow the list order from inside end to center. Any other
            // index, for example 9 or -1, keeps the CENTER default, the same as index 8.
            switch (iselectEdit.SelectedIndex)
            {
                case 0: iDataLabelPositionType = (Int32)TalretecChartModuleInterface.DATA_LABEL_POSITION_TYPE.ENUM_DATA_LABEL_POSITION_TYPE_INSIDE_END; break;
                case 1: iDataLabelPositionType = (Int32)TalretecChartModuleInterface.DATA_LABEL_POSITION_TYPE.ENUM_DATA_LABEL_POSITION_TYPE_OUTSIDE_END; break;
                case 2: iDataLabelPositionType = (Int32)TalretecChartModuleInterface.DATA_LABEL_POSITION_TYPE.ENUM_DATA_LABEL_POSITION_TYPE_INSIDE_BASE; break;
                case 3: iDataLabelPositionType = (Int32)TalretecChartModuleInterface.DATA_LABEL_POSITION_TYPE.ENUM_DATA_LABEL_POSITION_TYPE_LEFT; break;
                case 4: iDataLabelPositionType = (Int32)TalretecChartModuleInterface.DATA_LABEL_POSITION_TYPE.ENUM_DATA_LABEL_POSITION_TYPE_RIGHT; break;
                case 5: iDataLabelPositionType = (Int32)TalretecChartModuleInterface.DATA_LABEL_POSITION_TYPE.ENUM_DATA_LABEL_POSITION_TYPE_TOP; break;
                case 6: iDataLabelPositionType = (Int32)TalretecChartModuleInterface.DATA_LABEL_POSITION_TYPE.ENUM_DATA_LABEL_POSITION_TYPE_BOTTOM; break;
                case 7: iDataLabelPositionType = (Int32)TalretecChartModuleInterface.DATA_LABEL_POSITION_TYPE.ENUM_DATA_LABEL_POSITION_TYPE_BEST_FIT; break;
                case 8: iDataLabelPositionType = (Int32)TalretecChartModuleInterface.DATA_LABEL_POSITION_TYPE.ENUM_DATA_LABEL_POSITION_TYPE_CENTER; break;
            }

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hDataLabel = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_DATA_LABEL);

            hDataLabel.SetUInt((int)ParameterId.DATA_LABEL_POSITION, (int)EnumOpCode.en_long, iDataLabelPositionType);
            hProperty.SetItemSet((int)ParameterSetId.CHART_DATA_LABEL, hDataLabel);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hDataLabel.Dispose(); hDataLabel = null;
            hProperty.Dispose(); hProperty = null;
            return bRet;
        }
    }


    /// <summary>
    /// 텍스트 서식 모두 초기화
    /// </summary>
    class LabelTextResetActor : HclFrameActor
    {
        /// <summary>
        /// Text reset: a checkable sender is required, but its state is never read. The reset flag
        /// is always sent as 1, so each click requests a reset.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var checkable = args.Sender as ITalretecCheckable;
            if (checkable == null)
                return false;

            // 부모셋
            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_PROPERTY);

            // 자식셋
            BriraTor.TalretecParameterSet hDataLabel = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_DATA_LABEL);
            // The parent here is a fixed CHART_PROPERTY set rather than SetId, with the reset flag
            // placed in the data-label child.
            hDataLabel.SetUInt((int)ParameterId.DATA_LABEL_TEXT_RESET, (int)EnumOpCode.en_bool, 1);

            // 자식셋을 부모셋에 set
            hProperty.SetItemSet((int)ParameterSetId.CHART_DATA_LABEL, hDataLabel);

            // 변경된 부모셋으로 action 실행            
            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hDataLabel.Dispose(); hDataLabel = null;
            hProperty.Dispose(); hProperty = null;

            return bRet;
        }
    }
    /// <summary>
    /// 차트 3-D 회전 대화 상자
    /// </summary>
    class Chart3DRotationDlgActor : Hcl.Actor.Shape.ObjectPropertyWorkspaceBaseActor
    {
        /// <summary>
        /// 멤버변수 초기화
        /// </summary>
        public Chart3DRotationDlgActor()
        {
            // Presets the tab index and zone id that the workspace base actor works with for the
            // 3-D rotation panel.
            TabIndex = 1;
            ZoneId = "IDC_ChartRotation3D";
        }
    }

    /// <summary>
    /// Declares no behaviour of its own; everything comes from the param-actor base.
    /// </summary>
    class ChartDeleteActor : HclParamActor
    {
        public ChartDeleteActor()
        {
        }
    }

    /// <summary>
    /// Declares no behaviour of its own, like ChartDeleteActor.
    /// </summary>
    class AddDataLabelActor : HclParamActor
    {
        public AddDataLabelActor()
        {
        }
    }

    /// <summary>
    /// Declares no behaviour of its own, like ChartDeleteActor.
    /// </summary>
    class AddMajorGridlinesActor : HclParamActor
    {
        public AddMajorGridlinesActor()
        {
        }
    }

    /// <summary>
    /// Declares no behaviour of its own, like ChartDeleteActor.
    /// </summary>
    class AddMinorGridlinesActor : HclParamActor
    {
        public AddMinorGridlinesActor()
        {
        }
    }

    /// <summary>
    /// 차트 글자 입력 & 수정 대화 상자
    /// </summary>
    class ChartTextEditDlgActor : HclDlgActor
    {
        /// <summary>
        /// Before the dialog is shown, rewrites the writing mode held under the dialog direction
        /// item into a view-direction value, using the stored angle. It does this only when that
        /// item exists.
        /// </summary>
        protected override void OnUpdateDlgSet(BriraTor.TalretecParameterSet dlgSet)
        {
            if (dlgSet.ItemExist((int)ParameterId.CHART_DLG_TEXT_VIEW_DIRECTION) == true)
            {
                int iValue = dlgSet.GetUInt((int)ParameterId.CHART_DLG_TEXT_VIEW_DIRECTION);
                float fAngle = dlgSet.GetFloat((int)ParameterId.CHART_DLG_TEXT_VIEW_ANGLE);
                // The pairs compare with exact float equality. LR_TB at 0 gives horizontal,
                // SIDE_STACKED at 0 gives vertical stacked, LR_TB at 90 gives vertical up and
                // LR_TB at 270 gives vertical down. Any other pair, such as LR_TB at 45, keeps the
                // raw writing mode.
                if (iValue == (int)TalretecChartModuleInterface.CHART_TEXT_WRITING_MODE.ENUM_DOC_CHART_TEXT_WRITING_MODE_LR_TB && fAngle == 0.0f)
                {
                    iValue = (int)TalretecChartModuleInterface.CHART_TEXT_VIEW_DIRECTION_TYPE.ENUM_CHART_TEXT_VIEW_DIRECTION_HORIZONTAL;       // 가로
                }
                else if (iValue == (int)TalretecChartModuleInterface.CHART_TEXT_WRITING_MODE.ENUM_DOC_CHART_TEXT_WRITING_MODE_SIDE_STACKED && fAngle == 0.0f)
                {
                    iValue = (int)TalretecChartModuleInterface.CHART_TEXT_VIEW_DIRECTION_TYPE.ENUM_CHART_TEXT_VIEW_DIRECTION_VERTICAL_STACKED;  // 세로(쌓기))
                }
                else if (iValue == (int)TalretecChartModuleInterface.CHART_TEXT_WRITING_MODE.ENUM_DOC_CHART_TEXT_WRITING_MODE_LR_TB && fAngle == 90.0f)
                {
                    iValue = (int)TalretecChartModuleInterface.CHART_TEXT_VIEW_DIRECTION_TYPE.ENUM_CHART_TEXT_VIEW_DIRECTION_VERTICAL_UP;       // 세로(오름차순)
                }
                else if (iValue == (int)TalretecChartModuleInterface.CHART_TEXT_WRITING_MODE.ENUM_DOC_CHART_TEXT_WRITING_MODE_LR_TB && fAngle == 270.0f)
                {
                    iValue = (int)TalretecChartModuleInterface.CHART_TEXT_VIEW_DIRECTION_TYPE.ENUM_CHART_TEXT_VIEW_DIRECTION_VERTICAL_DOWN;     // 세로(내림차순)
                }
                // The item is always written back when it existed, with the dialog's own opcode,
                // whether or not a mapping matched.
                dlgSet.SetUInt((int)ParameterId.CHART_DLG_TEXT_VIEW_DIRECTION, (int)EnumOpCode.en_chart_dlg_text_view_direction, iValue);
            }
        }

        /// <summary>
        /// The reverse step, run on the set going to the engine: line spacing is scaled by 100, and
        /// the view direction is split back into a writing mode plus a separate angle.
        /// </summary>
        protected override void OnUpdateEngineSet(BriraTor.TalretecParameterSet engineSet)
        {
            if (engineSet.ItemExist((int)ParameterId.DATA_LABEL_LINE_SPACING) == true)
            {
                // For example, a dialog line spacing of 1.5 is sent as 150.
                float fValue = engineSet.GetFloat((int)ParameterId.DATA_LABEL_LINE_SPACING) * 100.0f;
                engineSet.SetFloat((int)ParameterId.DATA_LABEL_LINE_SPACING, (int)EnumOpCode.en_float, fValue);
            }

            if (engineSet.ItemExist((int)ParameterId.DATA_LABEL_VIEWDIRECTION) == true)
            {
                // HORIZONTAL maps to LR_TB at 0, VERTICAL_STACKED to SIDE_STACKED at 0,
                // VERTICAL_UP to LR_TB at 90 and VERTICAL_DOWN to LR_TB at 270. An unknown
                // direction passes through unchanged with angle 0.
                int iValue = engineSet.GetUInt((int)ParameterId.DATA_LABEL_VIEWDIRECTION);
                float fAngle = 0.0f;
                if (iValue == (int)TalretecChartModuleInterface.CHART_TEXT_VIEW_DIRECTION_TYPE.ENUM_CHART_TEXT_VIEW_DIRECTION_HORIZONTAL)   //가로
                {
                    iValue = (int)TalretecChartModuleInterface.CHART_TEXT_WRITING_MODE.ENUM_DOC_CHART_TEXT_WRITING_MODE_LR_TB;          // 가로
                    fAngle = 0.0f;
                }
                else if (iValue == (int)TalretecChartModuleInterface.CHART_TEXT_VIEW_DIRECTION_TYPE.ENUM_CHART_TEXT_VIEW_DIRECTION_VERTICAL_STACKED)     // 세로(쌓기)
                {
                    iValue = (int)TalretecChartModuleInterface.CHART_TEXT_WRITING_MODE.ENUM_DOC_CHART_TEXT_WRITING_MODE_SIDE_STACKED;    // 세로
                    fAngle = 0.0f;
                }
                else if (iValue == (int)TalretecChartModuleInterface.CHART_TEXT_VIEW_DIRECTION_TYPE.ENUM_CHART_TEXT_VIEW_DIRECTION_VERTICAL_UP)    // 세로(오름차순)
                {
                    iValue = (int)TalretecChartModuleInterface.CHART_TEXT_WRITING_MODE.ENUM_DOC_CHART_TEXT_WRITING_MODE_LR_TB;         // 세로
                    fAngle = 90.0f;
                }
                else if (iValue == (int)TalretecChartModuleInterface.CHART_TEXT_VIEW_DIRECTION_TYPE.ENUM_CHART_TEXT_VIEW_DIRECTION_VERTICAL_DOWN)   // 세로(내림차순)
                {
                    iValue = (int)TalretecChartModuleInterface.CHART_TEXT_WRITING_MODE.ENUM_DOC_CHART_TEXT_WRITING_MODE_LR_TB;         // 세로
                    fAngle = 270.0f;
                }

                // The angle is always written whenever the direction item exists, even as 0, so it
                // overwrites any angle already in the engine set.
                engineSet.SetUInt((int)ParameterId.DATA_LABEL_VIEWDIRECTION, (int)EnumOpCode.en_writing_mode, iValue);
                engineSet.SetFloat((int)ParameterId.DATA_LABEL_ANGLE, (int)EnumOpCode.en_float, fAngle);
            }
        }
    }

    class ChartAnalyzeLineContextMenuActor : HclWorkspaceViewActor
    {
        /// <summary>
        /// Fixes which workspace the base actor works with to the object property workspace.
        /// </summary>
        public ChartAnalyzeLineContextMenuActor()
        {
            WorkspaceId = "IDC_ObjectProperty";
        }
        /// <summary>
        /// Selects the trendline or error bar tab inside the shape property tab, based on the chart
        /// form the UI helper reports as selected. It returns silently when the frame, the helper
        /// or the tab is missing.
        /// </summary>
        override protected void OnSelectTab(WorkspaceItem workspaceitem)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            HclAppModule.UIHelper HclHelper = frame.GetUIHelper();
            if (HclHelper == null)
            {
                return;
            }
            // Form ranges: 10000 to 35999 selects IDC_Trendline and 36000 to 39999 selects
            // IDC_ErrorBar. For example, 12000 gives trendline, 36500 gives error bar, and 40000
            // leaves the string empty.
            int iSelectedForm = HclHelper.GetSelectedChartForm();

            String strIDC = String.Empty;
            if( iSelectedForm >= 10000 && iSelectedForm < 36000 )
            {
                strIDC = "IDC_Trendline";
            }
            else if( iSelectedForm >= 36000 && iSelectedForm < 40000 )
            {
                strIDC = "IDC_ErrorBar";
            }

            Talretec.Controls.Views.FrameWindow frameWindow = frame.FrameWindow;
            if (frameWindow != null)
            {
                _ = frameWindow.WorkspaceManager;
            }

            // IDC_ShapeProperty is looked up in the workspace item. Anything that is not a Tab
            // ends the method without changing the selection.
            ITalretecView view = workspaceitem.Find("IDC_ShapeProperty", true);
            Tab tab = null;
            if (view is Tab)
            {
                tab = view as Tab;
            }
            if( tab == null )
            {
                return;
            }

          
            // The search starts at child index 6, so children 0 through 5 are never selected. The
            // first child whose Id matches wins, and if none matches the current selection is left
            // alone.
            for (int i = 6; i < tab.Children.Count; i++)
            {
                if (tab.Children[i].Id == strIDC)
                {
                    tab.SelectedIndex = i;
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Base for the chart number-format actors. ExcuteSet sends a format code, or a link-to-source
    /// flag, for the object type that NumberFormatManager currently reports.
    /// </summary>
    class HclChartNumberFormatActor : HclFrameActor
    {
        /// <summary>
        /// Null means ExcuteSet sends the format string. True or false means it sends only the link
        /// flag instead. In this file it is set only by FormatOriginLinkCheckActor and is never
        /// reset, so a value once set stays on that instance.
        /// </summary>
        protected bool? isFormatLink = null;
        /// <summary>
        /// Returns false for a null format or when there is no current frame; otherwise it returns
        /// the ExecuteSetAction result. changeCategory is true only from the category combo.
        /// </summary>
        protected bool ExcuteSet(string format, bool changeCategory = false)
        {
            if (format == null)
            {
                return false;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            // 서식 설정
            Talretec.Office.Util.NumberFormatManager.ObjectType objType = Talretec.Office.Util.NumberFormatManager.objType;
            // The localized name for the general format is replaced by the engine keyword
            // "General". Any other text is sent unchanged.
            if (format == HclApp.StringManager.GetString("IDS_NUMBER_FORMAT_GENERAL", false))
            {
                format = "General";
            }

            // 부모셋
            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_PROPERTY);

            bool bRet;
            // Data series use a single legend format-code child under a fixed action id. Every
            // other object type goes through the axis branch below.
            if (objType == Talretec.Office.Util.NumberFormatManager.ObjectType.DataSeries)
            {
                // 자식셋
                BriraTor.TalretecParameterSet hFormatCode = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_LEGEND_FORMAT_CODE);

                // The link flag and the format string are exclusive: when the link is known, the
                // format text is not written at all.
                if (isFormatLink.HasValue)
                {
                    hFormatCode.SetUInt((int)ParameterId.FORMATCODE_LINKSOURCE, (int)EnumOpCode.en_bool, isFormatLink.Value ? 1 : 0);
                }
                else
                {
                    hFormatCode.SetString((int)ParameterId.FORMATCODE_FORMATCODE, format);
                }

                // 자식셋을 부모셋에 set
                hProperty.SetItemSet((int)ParameterSetId.CHART_LEGEND_FORMAT_CODE, hFormatCode);

                // 변경된 부모셋으로 action 실행
                if (!changeCategory && !isFormatLink.HasValue)
                    Talretec.Office.Util.NumberFormatManager.DoAction = true;
                // A fixed action id is used here rather than this actor's ActionId.
                bRet = frame.ExecuteSetAction((int)OfficeActionId.SET_CHART_LEGEND_FORMAT_CODE, hProperty);
                if (hFormatCode != null)
                    hFormatCode.Dispose();
            }
            else
            {
                // 범례 서식 인덱스항목
                BriraTor.TalretecParameterSet hLegendFormat = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_LEGEND_FORMAT_INDEX);
                // The axis branch writes the link flag under the literal id 40972 and the format
                // string under FORMAT_CODE.
                if (isFormatLink.HasValue)
                {
                    hLegendFormat.SetUInt(40972, (int)EnumOpCode.en_bool, isFormatLink.Value ? 1 : 0);
                }
                else
                {
                    hLegendFormat.SetString((int)ParameterId.FORMAT_CODE, format);
                }
                BriraTor.TalretecParameterSet subHFormatCode = null;
                // The axis set is chosen by object type: XLabel gives category axis, YLabel gives
                // value axis and ZLabel gives series axis.
                if (objType == Talretec.Office.Util.NumberFormatManager.ObjectType.XLabel)
                {
                    subHFormatCode = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_CATEGORY_AXIS_FORMAT);
                }
                else if (objType == Talretec.Office.Util.NumberFormatManager.ObjectType.YLabel)
                {
                    subHFormatCode = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_VALUE_AXIS_FORMAT);
                }
                else if (objType == Talretec.Office.Util.NumberFormatManager.ObjectType.ZLabel)
                {
                    subHFormatCode = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_SERIES_AXIS_FORMAT);
                }

                // This gives three levels: the legend format child sits inside the axis set, which
                // sits inside the chart property parent.
                subHFormatCode.SetItemSet((int)ParameterSetId.CHART_LEGEND_FORMAT_INDEX, hLegendFormat);

                // 자식셋을 부모셋에 set
                hProperty.SetItemSet((int)ParameterSetId.CHART_CATEGORY_AXIS_FORMAT, subHFormatCode);

                // 변경된 부모셋으로 action 실행
                if (!changeCategory && !isFormatLink.HasValue)
                    Talretec.Office.Util.NumberFormatManager.DoAction = true;
                bRet = frame.ExecuteSetAction((int)OfficeActionId.SET_CHART_CATEGORY_AXIS_FORMAT, hProperty);
                if (hLegendFormat != null)
                    hLegendFormat.Dispose();
                if (subHFormatCode != null)
                    subHFormatCode.Dispose();
            }

            // The parent is disposed last, after every child and after execution, in both
            // branches.
            if (hProperty != null)
                hProperty.Dispose();
            return bRet;
        }
    }
    class FormatCategoryComboActor : HclChartNumberFormatActor
    {
        /// <summary>
        /// Sends the format code for the newly selected category, passing changeCategory true so
        /// that DoAction is not set.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            var iselectEdit = args.Sender as ITalretecSelectEditable;
            if (iselectEdit == null)
                return false;

            return ExcuteSet(Talretec.Office.Util.NumberFormatManager.GetSelectedCategoryFormatCode(iselectEdit.SelectedIndex), true);
        }
    }
    class FormatDecimalPlaceEditActor : HclChartNumberFormatActor
    {
        /// <summary>
        /// Sends NumberFormatManager's current format string. ExcuteSet checks for the frame, so
        /// only args is checked here.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            return ExcuteSet(Talretec.Office.Util.NumberFormatManager.GetFormatString());
        }
    }
    class FormatCommaCheckActor : HclChartNumberFormatActor
    {
        /// <summary>
        /// Same as the decimal-place actor: sends the current format string after the comma
        /// checkbox changes.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            return ExcuteSet(Talretec.Office.Util.NumberFormatManager.GetFormatString());
        }
    }
    class FormatNegativeListActor : HclChartNumberFormatActor
    {
        /// <summary>
        /// Same pattern: sends the current format string after the negative-number list changes.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            return ExcuteSet(Talretec.Office.Util.NumberFormatManager.GetFormatString());
        }
    }
    class FormatSymbolComboActor : HclChartNumberFormatActor
    {
        /// <summary>
        /// Same pattern: sends the current format string after the symbol combo changes.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            return ExcuteSet(Talretec.Office.Util.NumberFormatManager.GetFormatString());
        }
    }
    class FormatPresetComboActor : HclChartNumberFormatActor
    {
        /// <summary>
        /// Same pattern: sends the current format string after the preset combo changes.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            return ExcuteSet(Talretec.Office.Util.NumberFormatManager.GetFormatString());
        }
    }
    class FormatSelectCountryActor : HclChartNumberFormatActor
    {
        /// <summary>
        /// Sends the format string that NumberFormatManager.ChangeCountry returns for the new
        /// country.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            return ExcuteSet(Talretec.Office.Util.NumberFormatManager.ChangeCountry());
        }
    }
    class ChartRecommendationListActor : HclSelectEditableActor
    {
        /// <summary>
        /// Builds a single-level SetId set that holds the chosen template index with the en_long
        /// opcode; -1 returns null.
        /// </summary>
        override protected BriraTor.TalretecParameterSet OnGetParameterSet(Int32 groupIndex, Int32 itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            hProperty.SetUInt((int)ParameterId.CHART_TEMPLATE_INDEX, (int)EnumOpCode.en_long, itemIndex);
            return hProperty;
        }
    }

    class FormatOriginLinkCheckActor : HclChartNumberFormatActor
    {

        /// <summary>
        /// Copies the checkbox's nullable state into isFormatLink before calling ExcuteSet. A null
        /// state leaves HasValue false, so the format string is sent instead of a link flag.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;
            var iCheck = args.Sender as ITalretecCheckable;
            if (iCheck == null)
                return false;
            isFormatLink = iCheck.IsChecked;
            return ExcuteSet(Talretec.Office.Util.NumberFormatManager.GetFormatString());
        }
    }

    // 반전 처리
    class ChartSeriesInvertIfNegativeActor : HclFrameActor
    {
        /// <summary>
        /// Invert-if-negative toggle: writes 1 or 0 into the series child of the SetId parent set.
        /// </summary>
        override protected bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            ITalretecCheckable checkButton = args.Sender as ITalretecCheckable;
            if (checkButton == null)
                return false;

            BriraTor.TalretecParameterSet hProperty = new BriraTor.TalretecParameterSet(SetId);
            BriraTor.TalretecParameterSet hChartSeries = new BriraTor.TalretecParameterSet((int)ParameterSetId.CHART_SERIES);

            // The opcode is given as the literal 6 rather than through EnumOpCode. Comparing with
            // == true maps a null checkbox state to 0 instead of throwing.
            hChartSeries.SetUInt((int)ParameterId.CHART_INVERT_IFNEGATIVE, 6, checkButton.IsChecked == true ? 1 : 0);

            hProperty.SetItemSet((int)ParameterSetId.CHART_SERIES, hChartSeries);

            bool bRet = frame.ExecuteSetAction(ActionId, hProperty);
            hChartSeries.Dispose(); hChartSeries = null;
            hProperty.Dispose(); hProperty = null;

            return bRet;
        }
    }
}
