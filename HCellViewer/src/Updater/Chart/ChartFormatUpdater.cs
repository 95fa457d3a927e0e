/*
 * Updaters that keep chart format controls in step with the chart settings of the current
 * HclFrame. Each one gets the frame's UIHelper and requests a TalretecParameterSet of one
 * ParameterType: style embellishment, 3D view or CTParam_Misc_RegreType. It tests numbered items
 * with ItemExist and writes visibility, checked, enabled, text or numeric values onto the widget,
 * while the selection updaters return a radio index from OnGetSelectedIndex instead. When the
 * frame or helper is missing, methods return early, and index methods give -1 or 0. Every method
 * that fetches a set disposes it before a normal return. The trendline updaters share type item
 * 40961, where 5 disables several fields.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HclAppModule;
using HclEngineWrapper;
using BriraTor;
namespace Hcl.Updater.Chart
{
    class ChartAreaRoundedCornersUpdater : HclUpdater
    {
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
			{
				return;
			}
			HclFrame current = HclApp.Instance.Current;
			if (current == null)
			{
				return;
			}
			UIHelper uiHelper = current.GetUIHelper();
			if (uiHelper == null)
			{
				return;
			}
			// A widget that cannot show a check state is left as it is, visibility included.
			ITalretecCheckable talretecCheckable = widget as ITalretecCheckable;
			if (talretecCheckable == null)
			{
				return;
			}
			TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Style_Embellishment_Value, -1, -1);
			if (parameterSet == null)
			{
				return;
			}
			// The widget shows only while the style set holds item 40966; Convert.ToBoolean makes
			// any nonzero value, such as 1 or 7, checked and 0 unchecked.
			if (parameterSet.ItemExist(40966))
			{
				uint roundedCorners = (uint)parameterSet.GetUInt(40966);
				widget.Visibility = AttrType.Visibility.Show;
				talretecCheckable.IsChecked = Convert.ToBoolean(roundedCorners);
			}
			else
			{
				widget.Visibility = AttrType.Visibility.Collapse;
			}
			// The set is disposed after the widget is updated, on both the shown and the collapsed
			// paths.
			parameterSet.Dispose();
			parameterSet = null;
		}
	}
    class ColumnShapeGroupUpdater : HclUpdater
    {
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
			{
				return;
			}
			HclFrame current = HclApp.Instance.Current;
			if (current == null)
			{
				return;
			}
			UIHelper uiHelper = current.GetUIHelper();
			if (uiHelper == null)
			{
				return;
			}
			TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Style_Embellishment_Value, -1, -1);
			// Unlike the frame and helper checks above, a missing parameter set collapses the
			// widget instead of leaving it alone.
			if (parameterSet == null)
			{
				widget.Visibility = AttrType.Visibility.Collapse;
				return;
			}
			// The group shows only when item 40979 exists and equals 12; a missing item or any
			// other value, such as 11, collapses it.
			if (parameterSet.ItemExist(40979))
			{
				if (parameterSet.GetInt(40979) == 12)
				{
					widget.Visibility = AttrType.Visibility.Show;
				}
				else
				{
					widget.Visibility = AttrType.Visibility.Collapse;
				}
			}
			else
			{
				widget.Visibility = AttrType.Visibility.Collapse;
			}
			parameterSet.Dispose();
			parameterSet = null;
		}
	}
    class ColumnShapeRadioUpdater : HclSelectEditableUpdater
    {
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame current = HclApp.Instance.Current;
			if (current == null)
			{
				return -1;
			}
			UIHelper uiHelper = current.GetUIHelper();
			if (uiHelper == null)
			{
				return -1;
			}
			TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Style_Embellishment_Value, -1, -1);
			if (parameterSet == null)
			{
				return -1;
			}
			// A missing item 40971 counts as code 0, so it selects index 0 rather than -1.
			int shapeCode = 0;
			if (parameterSet.ItemExist(40971))
			{
				shapeCode = parameterSet.GetInt(40971);
			}
			// The set is released before mapping because only the copied integer code is needed
			// afterwards.
			parameterSet.Dispose();
			parameterSet = null;
			// Maps shape code to radio index: 0 gives 0, 4 or 5 give 1, 3 gives 2, 1 or 2 give 3,
			// and any other code, such as 6, gives -1, the same value returned for a missing
			// frame, helper or set.
			int result = -1;
			if (shapeCode == 0)
			{
				result = 0;
			}
			else if (shapeCode == 4 || shapeCode == 5)
			{
				result = 1;
			}
			else if (shapeCode == 3)
			{
				result = 2;
			}
			else if (shapeCode == 1 || shapeCode == 2)
			{
				result = 3;
			}
			return result;
		}

		protected override void OnVisible(Widget widget)
		{
			// Without a current frame or document nothing changes. This only collapses the
			// widget; it never makes it visible again.
			HclDocProxy docProxy = HclApp.Instance.Current?.DocProxy;
			if (docProxy == null)
			{
				return;
			}
			// Object type 3 is the only selection that keeps the widget's current visibility.
			if (docProxy.GetSelectedObjectType() != 3)
			{
				widget.Visibility = AttrType.Visibility.Collapse;
			}
		}
	}
    class ChartEffect3DRotationUpdater : HclUpdater
    {
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
			{
				return;
			}
			// Only a Linear panel is handled, since the rotation controls are looked up among its
			// children by id.
			Talretec.Controls.Panels.Linear linear = widget as Talretec.Controls.Panels.Linear;
			if (linear == null)
			{
				return;
			}
			HclFrame current = HclApp.Instance.Current;
			if (current == null)
			{
				return;
			}
			UIHelper uiHelper = current.GetUIHelper();
			if (uiHelper == null)
			{
				return;
			}
			TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_View3D_Value, -1, -1);
			if (parameterSet == null)
			{
				return;
			}
			// Rotation values sit in a nested set under item 40972 of the 3D view set; without it
			// the outer set is disposed and no control changes.
			TalretecParameterSet rotationSet = null;
			if (parameterSet.ItemExist(40972))
			{
				rotationSet = parameterSet.GetItemSet(40972);
			}
			if (rotationSet == null)
			{
				parameterSet.Dispose();
				parameterSet = null;
				return;
			}
			// Each control is optional: a control not found under its exact IDC_ id is skipped,
			// and a found one takes its value from the nested set.
			Spin xSpin = linear.Find("IDC_Effect3DRotationXSpin", true) as Spin;
			if (xSpin != null)
			{
				if (rotationSet.ItemExist(40965))
				{
					xSpin.Value = rotationSet.GetFloat(40965);
				}
				else
				{
					// With no X value the spin goes into its don't-care state instead of being
					// given a number.
					xSpin.IsDontCare = true;
				}
			}
			Spin ySpin = linear.Find("IDC_Effect3DRotationYSpin", true) as Spin;
			if (ySpin != null)
			{
				if (rotationSet.ItemExist(40966))
				{
					ySpin.Value = rotationSet.GetFloat(40966);
				}
				else
				{
					ySpin.IsDontCare = true;
				}
			}
			Check check = linear.Find("IDC_Effect3DRightAngleAxes", true) as Check;
			if (check != null)
			{
				if (rotationSet.ItemExist(40964))
				{
					// Only a stored 1 checks the box; 0, any other value or a missing item leaves
					// it unchecked.
					bool value = rotationSet.GetUInt(40964) == 1u;
					check.IsChecked = value;
				}
				else
				{
					check.IsChecked = false;
				}
			}
			// The nested set is disposed before the set it came from.
			rotationSet.Dispose();
			rotationSet = null;
			parameterSet.Dispose();
			parameterSet = null;
		}
	}
    class TrendlineTypeUpdater : HclSelectEditableUpdater
    {
        public override void Update(Widget widget, int flag)
        {
            // The base update runs first, and the sibling enabling below is applied on top of it.
            base.Update(widget, flag);
            HclFrame current = HclApp.Instance.Current;
            if (current == null)
            {
                return;
            }
            UIHelper uiHelper = current.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            Radio radio = widget as Radio;
            if (radio != null)
            {
                // Walks the radios in the same group: IDC_TrendlineType_MovingAvg needs more than
                // two chart categories, so 3 enables it and 2 disables it, while the Exp and Power
                // radios are disabled whenever GetTrendlineErrData returns true. Other radios are
                // not touched here.
                foreach (Radio radio2 in radio.GetSiblings())
                {
                    if (radio2.Id == "IDC_TrendlineType_MovingAvg")
                    {
                        radio2.IsEnabled = (uiHelper.GetChartCategoryCount() > 2);
                    }
                    else if (radio2.Id == "IDC_TrendlineType_Exp" || radio2.Id == "IDC_TrendlineType_Power")
                    {
                        radio2.IsEnabled = !uiHelper.GetTrendlineErrData();
                    }
                }
            }
        }
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame current = HclApp.Instance.Current;
			if (current == null)
			{
				return -1;
			}
			UIHelper uiHelper = current.GetUIHelper();
			if (uiHelper == null)
			{
				return -1;
			}
			TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
			if (parameterSet == null)
			{
				return -1;
			}
			// Without item 40961 the index is -1, as for a missing frame, helper or set.
			if (!parameterSet.ItemExist(40961))
			{
				parameterSet.Dispose();
				parameterSet = null;
				return -1;
			}
			// The stored type value is used directly as the radio index, so radio order has to
			// follow the type numbering.
			int trendlineType = parameterSet.GetUInt(40961);
			parameterSet.Dispose();
			parameterSet = null;
			return trendlineType;
		}
	}
    class TrendlinePolynomialOrderUpdater : HclUpdater
    {
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecNumberEditable talretecNumberEditable = widget as ITalretecNumberEditable;
			if (talretecNumberEditable == null)
			{
				return;
			}
			HclFrame current = HclApp.Instance.Current;
			if (current == null)
			{
				return;
			}
			UIHelper uiHelper = current.GetUIHelper();
			if (uiHelper == null)
			{
				return;
			}
			TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
			if (parameterSet == null)
			{
				return;
			}
			// Only type 3 enables the order field; any other type, or no type item, shows 2 and
			// disables it.
			if (!parameterSet.ItemExist(40961) || parameterSet.GetUInt(40961) != 3)
			{
				// The value is written before disabling, so on this path the disabled field reads
				// 2.
				talretecNumberEditable.Value = 2.0;
				talretecNumberEditable.IsEnabled = false;
				parameterSet.Dispose();
				parameterSet = null;
				return;
			}
			talretecNumberEditable.IsEnabled = true;
			// With type 3 but no item 40963, the order defaults to 2.
			int order = 2;
			if (parameterSet.ItemExist(40963))
			{
				order = parameterSet.GetUInt(40963);
			}
			parameterSet.Dispose();
			parameterSet = null;
			// The order is written after the set is disposed, since only the copied integer is
			// needed.
			talretecNumberEditable.Value = order;
		}
	}
    class TrendlineMovingAvgPeriodUpdater : HclUpdater
    {
		protected override void OnUpdate(Widget widget, int flag)
		{
			Spin spin = widget as Spin;
			if (spin == null)
			{
				return;
			}
			HclFrame current = HclApp.Instance.Current;
			if (current == null)
			{
				return;
			}
			UIHelper uiHelper = current.GetUIHelper();
			if (uiHelper == null)
			{
				return;
			}
			TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
			if (parameterSet == null)
			{
				return;
			}
			// Only type 5 enables the period spin; otherwise it shows 2 and is disabled, matching
			// the polynomial order updater.
			if (!parameterSet.ItemExist(40961) || parameterSet.GetUInt(40961) != 5)
			{
				spin.Value = 2.0;
				spin.IsEnabled = false;
				parameterSet.Dispose();
				parameterSet = null;
				return;
			}
			spin.IsEnabled = true;
			int chartCategoryCount = uiHelper.GetChartCategoryCount();
			// The spin's maximum is one less than the category count, e.g. 6 categories give a
			// maximum of 5.
			spin.Max = chartCategoryCount - 1;
			int period = 2;
			if (parameterSet.ItemExist(40962))
			{
				period = parameterSet.GetUInt(40962);
			}
			// A stored period above the category count is replaced by the count; with no item
			// 40962 the period is 2.
			spin.Value = (period > chartCategoryCount) ? chartCategoryCount : period;
			parameterSet.Dispose();
			parameterSet = null;
		}
	}
    class TrendlineNameUpdater : HclSelectEditableUpdater
    {
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame current = HclApp.Instance.Current;
			if (current == null)
			{
				return 0;
			}
			UIHelper uiHelper = current.GetUIHelper();
			if (uiHelper == null)
			{
				return 0;
			}
			TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
			if (parameterSet == null)
			{
				return 0;
			}
			// Index 0 comes back when item 40971 equals 1 or is missing, or when the frame, helper
			// or set is missing; any other stored value gives index 1.
			int result = 0;
			if (parameterSet.ItemExist(40971))
			{
				result = ((parameterSet.GetUInt(40971) == 1u) ? 0 : 1);
			}
			parameterSet.Dispose();
			parameterSet = null;
			return result;
		}
	}
    class TrendlineDefaultNameUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Label label = widget as Label;
            HclFrame current = HclApp.Instance.Current;
            if (current == null)
            {
                return;
            }
            UIHelper uiHelper = current.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
            if (parameterSet == null)
            {
                return;
            }
            // Only when item 40971 equals 1 does the label get a generated name; otherwise its
            // caption is cleared.
            if (parameterSet.GetUInt(40971) != 1u)
            {
                parameterSet.Dispose();
                parameterSet = null;
                label.Caption = "";
            }
            else
            {
                uint trendlineType = (uint)parameterSet.GetUInt(40961);
                string text = "";
                // Types 0 to 4 map to a fixed localized string; type 5 fills the moving average
                // format, and any other type leaves the text empty.
                switch (trendlineType)
                {
                    case 0u:
                        text = HclApp.StringManager.GetString("IDS_TrendlineType_Exp", false);
                        break;
                    case 1u:
                        text = HclApp.StringManager.GetString("IDS_TrendlineType_Linear", false);
                        break;
                    case 2u:
                        text = HclApp.StringManager.GetString("IDS_TrendlineType_Log", false);
                        break;
                    case 3u:
                        text = HclApp.StringManager.GetString("IDS_TrendlineType_Polynomial", false);
                        break;
                    case 4u:
                        text = HclApp.StringManager.GetString("IDS_TrendlineType_Power", false);
                        break;
                    case 5u:
                        {
                            uint uint2 = (uint)parameterSet.GetUInt(40962);
                            // The moving average format string receives the period from item 40962
                            // as its only argument.
                            text = string.Format(HclApp.StringManager.GetFormatString("IDS_TrendlineType_MovingAvg_Legend", Talretec.Controls.ContainerType.Label), uint2);
                            break;
                        }
                }
                // The selected chart form has to be a key in the forms dictionary, since the
                // indexer throws KeyNotFoundException otherwise; the form name is appended in
                // parentheses, so text T and form name F give "T (F)".
                System.Collections.Generic.Dictionary<int, string> chartFormsIndex = uiHelper.GetChartFormsIndex();
                int selectedChartForm = uiHelper.GetSelectedChartForm();
                string str = chartFormsIndex[selectedChartForm];
                selectedChartForm /= 100;
                text = text + " (" + str + ")";
                label.Caption = text;
                parameterSet.Dispose();
                parameterSet = null;
            }
        }
    }
    class TrendlineCustomNameUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;
            if (talretecTextEditable == null)
            {
                return;
            }
            HclFrame current = HclApp.Instance.Current;
            if (current == null)
            {
                return;
            }
            UIHelper uiHelper = current.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
            if (parameterSet == null)
            {
                return;
            }
            // Item 40971 equal to 1 clears and disables the custom name box, the reverse of the
            // default name label.
            if (parameterSet.GetUInt(40971) == 1u)
            {
                talretecTextEditable.Text = "";
                talretecTextEditable.IsEnabled = false;
            }
            else
            {
                // Without item 40964, the text and enabled state stay as they were.
                if (parameterSet.ItemExist(40964))
                {
                    talretecTextEditable.Text = parameterSet.GetString(40964);
                    talretecTextEditable.IsEnabled = true;
                }
            }
            parameterSet.Dispose();
            parameterSet = null;
        }
    }
    class TrendlineForecastForwardUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;

            HclFrame current = HclApp.Instance.Current;
            if (current == null)
            {
                return;
            }
            UIHelper uiHelper = current.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
            if (parameterSet == null)
            {
                return;
            }
            // Type 5 disables the forward forecast field without changing its text; other types
            // enable it and show item 40965 when present.
            if (parameterSet.GetUInt(40961) == 5u)
            {
                talretecTextEditable.IsEnabled = false;
                parameterSet.Dispose();
                parameterSet = null;
            }
            else
            {
                talretecTextEditable.IsEnabled = true;
                if (parameterSet.ItemExist(40965))
                {
                    double forecast = parameterSet.GetDouble(40965);
                    string appendedStr = "";
                    // A multiple of ten gets the current culture's decimal separator and a zero
                    // appended, so 20 reads "20.0" with a period separator, while 2.5 keeps its
                    // ToString form "2.5".
                    if (forecast % 10.0 == 0.0)
                    {
                        appendedStr = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
                    }
                    talretecTextEditable.Text = forecast.ToString() + appendedStr;
                }

                parameterSet.Dispose();
                parameterSet = null;
            }
        }
    }
    class TrendlineForecastBackwardUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;

            HclFrame current = HclApp.Instance.Current;
            if (current == null)
            {
                return;
            }
            UIHelper uiHelper = current.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }
            TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
            if (parameterSet == null)
            {
                return;
            }
            // Same rules as the forward field, reading item 40966 instead of 40965.
            if (parameterSet.GetUInt(40961) == 5u)
            {
                talretecTextEditable.IsEnabled = false;
                parameterSet.Dispose();
                parameterSet = null;
            }
            else
            {
                talretecTextEditable.IsEnabled = true;
                if (parameterSet.ItemExist(40966))
                {
                    double forecast = parameterSet.GetDouble(40966);
                    string appendedStr = "";
                    // Zero also counts as a multiple of ten and shows "0.0".
                    if (forecast % 10.0 == 0.0)
                    {
                        appendedStr = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "0";
                    }
                    talretecTextEditable.Text = forecast.ToString() + appendedStr;
                }
                parameterSet.Dispose();
                parameterSet = null;
            }
        }

        /// <summary>
        /// Like the three classes after it, this is a private class nested in
        /// TrendlineForecastBackwardUpdater.
        /// </summary>
        private class TrendlineInterceptUpdater : HclUpdater
        {
            protected override void OnUpdate(Widget widget, int flag)
            {
                Check check = widget as Check;
                if (check == null)
                {
                    return;
                }
                HclFrame current = HclApp.Instance.Current;
                if (current == null)
                {
                    return;
                }
                UIHelper uiHelper = current.GetUIHelper();
                if (uiHelper == null)
                {
                    return;
                }
                TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
                if (parameterSet == null)
                {
                    return;
                }
                uint trendlineType = (uint)parameterSet.GetUInt(40961);
                // The box shows whether item 40967 equals 1, and this is set before the enable
                // decision, so a disabled box still reflects the stored value.
                bool setIntercept = parameterSet.GetUInt(40967) == 1u;
                check.IsChecked = setIntercept;
                // Types 2 through 5 disable the box; types 0, 1 and any other value enable it.
                if (trendlineType == 2u || trendlineType == 3u || trendlineType == 4u || trendlineType == 5u)
                {
                    check.IsEnabled = false;
                    parameterSet.Dispose();
                    parameterSet = null;
                }
                else
                {
                    check.IsEnabled = true;
                    parameterSet.Dispose();
                    parameterSet = null;
                }
            }
        }
        private class TrendlineInterceptValueUpdater : HclUpdater
        {
            protected override void OnUpdate(Widget widget, int flag)
            {
                ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;
                if (talretecTextEditable == null)
                {
                    return;
                }
                HclFrame current = HclApp.Instance.Current;
                if (current == null)
                {
                    return;
                }
                UIHelper uiHelper = current.GetUIHelper();
                if (uiHelper == null)
                {
                    return;
                }
                TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
                if (parameterSet == null)
                {
                    return;
                }
                uint trendlineType = (uint)parameterSet.GetUInt(40961);
                // With item 40967 equal to 1, the intercept from item 40968 is shown with one to
                // four decimals, e.g. 2 gives "2.0" and 1.23456 gives "1.2346" with a period
                // separator; otherwise the field shows "0.0" and is disabled.
                if (parameterSet.GetUInt(40967) == 1u)
                {
                    double intercept = parameterSet.GetDouble(40968);
                    talretecTextEditable.Text = string.Format("{0:0.0###}", intercept);
                    talretecTextEditable.IsEnabled = true;
                }
                else
                {
                    talretecTextEditable.Text = "0.0";
                    talretecTextEditable.IsEnabled = false;
                }
                // Types 2 through 5 disable the field even when an intercept is set, overriding
                // the enable above.
                if (trendlineType == 2u || trendlineType == 3u || trendlineType == 4u || trendlineType == 5u)
                {
                    talretecTextEditable.IsEnabled = false;
                }
                parameterSet.Dispose();
                parameterSet = null;
            }
        }
        private class TrendlineDisplayEquationUpdater : HclUpdater
        {
            protected override void OnUpdate(Widget widget, int flag)
            {
                Check check = widget as Check;
                if (check == null)
                {
                    return;
                }
                HclFrame current = HclApp.Instance.Current;
                if (current == null)
                {
                    return;
                }
                UIHelper uiHelper = current.GetUIHelper();
                if (uiHelper == null)
                {
                    return;
                }
                TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
                if (parameterSet == null)
                {
                    return;
                }
                // Type 5 disables the box and leaves its checked state alone; other types enable
                // it and check it when item 40969 equals 1.
                if (parameterSet.GetUInt(40961) == 5u)
                {
                    check.IsEnabled = false;
                    parameterSet.Dispose();
                    parameterSet = null;
                }
                else
                {
                    check.IsEnabled = true;
                    check.IsChecked = parameterSet.GetUInt(40969) == 1u;
                    parameterSet.Dispose();
                    parameterSet = null;
                }
            }
        }
        private class TrendlineDisplayRSquaredUpdater : HclUpdater
        {
            protected override void OnUpdate(Widget widget, int flag)
            {
                Check check = widget as Check;
                if (check == null)
                {
                    return;
                }
                HclFrame current = HclApp.Instance.Current;
                if (current == null)
                {
                    return;
                }
                UIHelper uiHelper = current.GetUIHelper();
                if (uiHelper == null)
                {
                    return;
                }
                TalretecParameterSet parameterSet = uiHelper.GetParameterSet(ParameterType.CTParam_Misc_RegreType, -1, -1);
                if (parameterSet == null)
                {
                    return;
                }
                // Same as the equation box, but checked from item 40970.
                if (parameterSet.GetUInt(40961) == 5u)
                {
                    check.IsEnabled = false;
                    parameterSet.Dispose();
                    parameterSet = null;
                }
                else
                {
                    check.IsEnabled = true;
                    check.IsChecked = parameterSet.GetUInt(40970) == 1u;
                    parameterSet.Dispose();
                    parameterSet = null;
                }
            }
        }
    }
}
