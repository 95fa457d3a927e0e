/*
 * Keeps chart-related widgets in step with the chart of the current frame. Each updater follows
 * the same path: HclApp.Instance.Current, then its GetUIHelper, then either the selected chart
 * form or a chart parameter set. From that it sets the widget's enabled state, visibility, check
 * state, text or combo selection. When any link in that chain is null, the updater returns without
 * touching the widget, or returns false, -1 or 0. Most updaters that obtain a parameter set
 * dispose it after their last read, and none keeps state between calls apart from the list
 * updater's image size.
 */
using System.Windows;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BriraTor;
using HclAppModule;

namespace Hcl.Updater.Chart
{
    using Data = Talretec.Controls.Data;
    using View = Talretec.Controls.Views.View;
	//---------------------------------------------------------
	// chart
	//---------------------------------------------------------

	internal class ErrorBarDefaultValueUpdater : HclUpdater
	{
		/// <summary>
		/// Fills three error-bar edit fields inside widget from the error-bar default parameter
		/// set. Each key present in the set has its double written into the field with the matching
		/// ID, using ToString under the current culture. An absent key leaves its field's text
		/// unchanged, and a field that is not found or not text-editable is skipped.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;
			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;
			TalretecParameterSet hnParameterSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_ERRORBAR_DEFAULT_VALUE, -1, -1);
			if (hnParameterSet == null)
				return;
			double value = 0.0;

			if (hnParameterSet.ItemExist(40964))
			{
				value = hnParameterSet.GetDouble(40964);
				// widget must be a View here: the direct cast throws InvalidCastException for any
				// other Widget, while the as-cast on the result only yields null.
				ITalretecTextEditable fixedValueEdit = ((View)widget).Find("IDC_ErrorBarTypeFixedValue", true) as ITalretecTextEditable;
				if (fixedValueEdit != null)
				{
					fixedValueEdit.Text = value.ToString();
				}
			}
			// value is reused across the three blocks, and each block overwrites it before use, so
			// one key's number never reaches another field.
			if (hnParameterSet.ItemExist(40965))
			{
				value = hnParameterSet.GetDouble(40965);
				ITalretecTextEditable percentEdit = ((View)widget).Find("IDC_ErrorBarTypePercent", true) as ITalretecTextEditable;
				if (percentEdit != null)
				{
					percentEdit.Text = value.ToString();
				}
			}
			if (hnParameterSet.ItemExist(40966))
			{
				value = hnParameterSet.GetDouble(40966);
				ITalretecTextEditable deviationEdit = ((View)widget).Find("IDC_ErrorBarTypeStandardDeviation", true) as ITalretecTextEditable;
				if (deviationEdit != null)
				{
					deviationEdit.Text = value.ToString();
				}
			}
		}
	}

	internal class ErrorBarTypeFixedValueUpdater : HclUpdater
	{
		/// <summary>
		/// Enables widget only when the set's type item equals 1; any other value disables it.
		/// Together with ErrorBarTypePercentUpdater (value 2) and
		/// ErrorBarTypeStandardDeviationUpdater (value 3), at most one of the three fields is
		/// enabled for a given value, and a value outside 1 to 3 disables all three.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
			{
				return;
			}
			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
			{
				return;
			}
			TalretecParameterSet hnParameterSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_ERRORBAR_DEFAULT_VALUE, -1, -1);
			if (hnParameterSet == null)
			{
				return;
			}
			// The int result is reinterpreted as uint, so a stored -1 becomes 4294967295 and falls
			// into the disabled branch like any other value but 1.
			uint errorBarType = (uint)hnParameterSet.GetUInt(40963);

			if (errorBarType != 1U)
			{
				((ITalretecCommanding)talretecTextEditable).IsEnabled = false;
				// Both branches dispose the set before leaving; nulling the local has no effect
				// outside this method.
				hnParameterSet.Dispose();
				hnParameterSet = null;
				return;
			}
			((ITalretecCommanding)talretecTextEditable).IsEnabled = true;
			hnParameterSet.Dispose();
			hnParameterSet = null;
		}
	}

	internal class ErrorBarTypePercentUpdater : HclUpdater
	{
		/// <summary>
		/// Same pattern as the fixed-value updater, but the field is enabled only for type value 2.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
			{
				return;
			}
			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
			{
				return;
			}
			TalretecParameterSet hnParameterSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_ERRORBAR_DEFAULT_VALUE, -1, -1);
			if (hnParameterSet == null)
			{
				return;
			}
			uint errorBarType = (uint)hnParameterSet.GetUInt(40963);

			// For example, a stored 2 enables this field while the value-1 and value-3 updaters
			// disable theirs.
			if (errorBarType != 2U)
			{
				((ITalretecCommanding)talretecTextEditable).IsEnabled = false;
				hnParameterSet.Dispose();
				hnParameterSet = null;
				return;
			}
			((ITalretecCommanding)talretecTextEditable).IsEnabled = true;
			hnParameterSet.Dispose();
			hnParameterSet = null;
		}
	}

	internal class ErrorBarTypeStandardDeviationUpdater : HclUpdater
	{
		/// <summary>
		/// Same pattern again, enabling the field only for type value 3.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
			{
				return;
			}
			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
			{
				return;
			}
			TalretecParameterSet hnParameterSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_ERRORBAR_DEFAULT_VALUE, -1, -1);
			if (hnParameterSet == null)
			{
				return;
			}
			uint errorBarType = (uint)hnParameterSet.GetUInt(40963);

			if (errorBarType != 3U)
			{
				((ITalretecCommanding)talretecTextEditable).IsEnabled = false;
				hnParameterSet.Dispose();
				hnParameterSet = null;
				return;
			}
			((ITalretecCommanding)talretecTextEditable).IsEnabled = true;
			hnParameterSet.Dispose();
			hnParameterSet = null;
		}
	}

	//---------------------------------------------------------
	// 	차트 3차원 회전
	//---------------------------------------------------------
	internal class Chart3DRotationDlgUpdater : HclUpdater
	{
		/// <summary>
		/// Enables widget only when the selected chart form is the chart area, plot area, floor,
		/// side wall, back wall or walls form. Every other form index disables it, including series
		/// and axis forms. A null widget, frame or helper leaves the enabled state as it was.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
				return;
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;
			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			int formIndex = uiHelper.GetSelectedChartForm();
			switch (formIndex)
			{
				case AxAdvancedTypes.edFormChartArea:
				case AxAdvancedTypes.edFormPlotArea:
				case AxAdvancedTypes.edFormFloor:
				case AxAdvancedTypes.edFormSideWall:
				case AxAdvancedTypes.edFormBackWall:
				case AxAdvancedTypes.edFormWalls:
					widget.IsEnabled = true;
					break;
				default:
					widget.IsEnabled = false;
					break;
			}
		}
	}
	/// <summary>
	/// Declares no members, so every call resolves to HclUpdater's behaviour; the same holds for
	/// the other empty updater classes in this file.
	/// </summary>
	internal class ChartDeleteUpdater : HclUpdater
	{
	}
	internal class AddDataLabelUpdater : HclUpdater
	{
	}
	internal class AddMajorGridlinesUpdater : HclUpdater
	{
	}
	internal class AddMinorGridlinesUpdater : HclUpdater
	{
	}

	internal class ChartSelectedComboUpdater : HclUpdater
	{
		/// <summary>
		/// Rebuilds the combo from the helper's map of chart form indexes to names, then selects
		/// the row for the currently selected form. Each row stores its form index as item data,
		/// and the selection loop matches on that data.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
				return;
			Combo combo = widget as Combo;
			if (combo == null)
				return;

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;
			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			Dictionary<int, string> formsIndex = uiHelper.GetChartFormsIndex();
			// An empty map leaves the existing rows in place instead of clearing the combo, so the
			// selection step below still runs against the old rows.
			if (formsIndex.Count > 0)
			{
				string s;

				combo.Clear();
				// Rows are added in the dictionary's enumeration order. Their labels come from
				// GetChartFormString, which returns null for an index it does not recognise.
				foreach (KeyValuePair<int, string> item in formsIndex)
				{
					s = GetChartFormString(item.Key, item.Value);
					combo.Add(new Data(s, null, item.Key));
				}
			}

			int selectedForm = uiHelper.GetSelectedChartForm();
			// Searches by stored form index, not by position. If no row matches, the current
			// selection is left as it was.
			for (int i = 0; i < combo.Count; i++)
			{
				// The cast requires each row's data to be a boxed int, which holds for every row
				// added above.
				int formIndex = (int)combo.GetItemData(i);

				if (selectedForm == formIndex)
				{
					// IsEventLock wraps only this assignment and is reset before the break, so the
					// lock never outlasts the call.
					combo.IsEventLock = true;
					combo.SelectedIndex = i;
					combo.IsEventLock = false;
					break;
				}
			}
		}

		/// <summary>
		/// Turns a chart form index into a display label. Fixed forms map one-to-one to string
		/// resources. Ranged forms fill a format string with the caller's formString, a 1-based
		/// number, or both; these are series, up and down bars, drop lines, high-low lines, data
		/// labels, trendlines, error bars and trendline labels. An index that matches nothing
		/// returns null.
		/// </summary>
		private string GetChartFormString(int formIndex, string formString)
		{
			string name = null;

			switch (formIndex)
			{
				case AxAdvancedTypes.edFormTitle:
					name = HclApp.StringManager.GetString("IDS_ChartTitle", false);
					break;
				case AxAdvancedTypes.edFormLegend:
					name = HclApp.StringManager.GetString("IDS_ChartLegend", false);
					break;
				case AxAdvancedTypes.edFormChartArea:
					name = HclApp.StringManager.GetString("IDS_ChartArea", false);
					break;
				case AxAdvancedTypes.edFormPlotArea:
					name = HclApp.StringManager.GetString("IDS_PlotArea", false);
					break;
				case AxAdvancedTypes.edFormDataTable:
					name = HclApp.StringManager.GetString("IDS_ChartDataTable", false);
					break;
				case AxAdvancedTypes.edFormFloor:
					name = HclApp.StringManager.GetString("IDS_Floor", false);
					break;
				case AxAdvancedTypes.edFormSideWall:
					name = HclApp.StringManager.GetString("IDS_SideWall", false);
					break;
				case AxAdvancedTypes.edFormBackWall:
					name = HclApp.StringManager.GetString("IDS_BackWall", false);
					break;
				case AxAdvancedTypes.edFormWalls:
					name = HclApp.StringManager.GetString("IDS_Walls", false);
					break;
				case AxAdvancedTypes.edFormCategoryAxis:
					name = HclApp.StringManager.GetString("IDS_CategoryAxis", false);
					break;
				case AxAdvancedTypes.edFormCategoryAxisTitle:
					name = HclApp.StringManager.GetString("IDS_CategoryAxisTitle", false);
					break;
				case AxAdvancedTypes.edFormCategoryAxisMajorGridline:
					name = HclApp.StringManager.GetString("IDS_CategoryAxisMajorGridline", false);
					break;
				case AxAdvancedTypes.edFormCategoryAxisMinorGridline:
					name = HclApp.StringManager.GetString("IDS_CategoryAxisMinorGridline", false);
					break;
				case AxAdvancedTypes.edFormValueAxis:
					name = HclApp.StringManager.GetString("IDS_ValueAxis", false);
					break;
				case AxAdvancedTypes.edFormValueAxisTitle:
					name = HclApp.StringManager.GetString("IDS_ValueAxisTitle", false);
					break;
				case AxAdvancedTypes.edFormValueAxisMajorGridline:
					name = HclApp.StringManager.GetString("IDS_ValueAxisMajorGridline", false);
					break;
				case AxAdvancedTypes.edFormValueAxisMinorGridline:
					name = HclApp.StringManager.GetString("IDS_ValueAxisMinorGirdline", false);
					break;
				case AxAdvancedTypes.edFormValueAxisDisplayUnit:
					name = HclApp.StringManager.GetString("IDS_DisplayUnitLabel", false);
					break;
				case AxAdvancedTypes.edFormSecondaryCategoryAxis:
					name = HclApp.StringManager.GetString("IDS_SecondaryCategoryAxis", false);
					break;
				case AxAdvancedTypes.edFormSecondaryCategoryAxisTitle:
					name = HclApp.StringManager.GetString("IDS_SecondaryCategoryAxisTitle", false);
					break;
				case AxAdvancedTypes.edFormSecondaryCategoryAxisMajorGrid:
					name = HclApp.StringManager.GetString("IDS_SecondaryCategoryAxisMajorGridline", false);
					break;
				case AxAdvancedTypes.edFormSecondaryCategoryAxisMinorGrid:
					name = HclApp.StringManager.GetString("IDS_SecondaryCategoryAxisMinorGridline", false);
					break;
				case AxAdvancedTypes.edFormSecondaryValueAxis:
					name = HclApp.StringManager.GetString("IDS_SecondaryValueAxis", false);
					break;
				case AxAdvancedTypes.edFormSecondaryValueAxisTitle:
					name = HclApp.StringManager.GetString("IDS_SecondaryValueAxisTitle", false);
					break;
				case AxAdvancedTypes.edFormSecondaryValueAxisMajorGridline:
					name = HclApp.StringManager.GetString("IDS_SecondaryValueAxisMajorGridline", false);
					break;
				case AxAdvancedTypes.edFormSecondaryValueAxisMinorGridline:
					name = HclApp.StringManager.GetString("IDS_SecondaryValueAxisMinorGridline", false);
					break;
				case AxAdvancedTypes.edFormSecondaryValueAxisDisplayUnit:
					name = HclApp.StringManager.GetString("IDS_SecondaryDisplayUnit", false);
					break;
				case AxAdvancedTypes.edFormSeriesAxis:
					name = HclApp.StringManager.GetString("IDS_SeriesAxis", false);
					break;
				case AxAdvancedTypes.edFormSeriesAxisMajorGridline:
					name = HclApp.StringManager.GetString("IDS_SeriesAxisMajorGridline", false);
					break;
				case AxAdvancedTypes.edFormSeriesAxisMinorGridline:
					name = HclApp.StringManager.GetString("IDS_SeriesAxisMajorGridline", false);
					break;
				case AxAdvancedTypes.edFormSeriesLine:
					// Unlike the fixed cases above, this one uses GetFormatString rather than
					// GetString.
					name = HclApp.StringManager.GetFormatString("IDS_LineType_SeriesLine", Talretec.Controls.ContainerType.None);
					break;
				default:
					// Each range is half-open, with Base included and Limit excluded. The ranges
					// are tested in this order, and the first hit wins.
					if (formIndex >= AxAdvancedTypes.edSeriesBase && formIndex < AxAdvancedTypes.edSeriesLimit)
						name = string.Format(HclApp.StringManager.GetFormatString("IDS_ChartSeries", Talretec.Controls.ContainerType.None), formString);
					else if (formIndex >= AxAdvancedTypes.edUpBarFormBase && formIndex < AxAdvancedTypes.edUpBarFormLimit)
					{
						// The number shown is the 1-based offset from the range start:
						// edUpBarFormBase gives 1, and edUpBarFormBase + 2 gives 3. Down bars,
						// drop lines and high-low lines below use the same rule.
						int index = formIndex - AxAdvancedTypes.edUpBarFormBase;
						name = string.Format(HclApp.StringManager.GetFormatString("IDS_UpBarIndex", Talretec.Controls.ContainerType.None), index + 1);
					}
					else if (formIndex >= AxAdvancedTypes.edDownBarFormBase && formIndex < AxAdvancedTypes.edDownBarFormLimit)
					{
						int index = formIndex - AxAdvancedTypes.edDownBarFormBase;
						name = string.Format(HclApp.StringManager.GetFormatString("IDS_DownBarIndex", Talretec.Controls.ContainerType.None), index + 1);
					}
					else if (formIndex >= AxAdvancedTypes.edDropLineFormBase && formIndex < AxAdvancedTypes.edDropLineFormLimit)
					{
						int index = formIndex - AxAdvancedTypes.edDropLineFormBase;
						name = string.Format(HclApp.StringManager.GetFormatString("IDS_LineType_DropLineIndex", Talretec.Controls.ContainerType.None), index + 1);
					}
					else if (formIndex >= AxAdvancedTypes.edHiLoFormBase && formIndex < AxAdvancedTypes.edHiLoFormLimit)
					{
						int index = formIndex - AxAdvancedTypes.edHiLoFormBase;
						name = string.Format(HclApp.StringManager.GetFormatString("IDS_LineType_HightLowLineIndex", Talretec.Controls.ContainerType.None), index + 1);
					}
					else if (formIndex >= AxAdvancedTypes.edSeriesLabelFormBase && formIndex < AxAdvancedTypes.edSeriesLabelFormLimit)
						name = string.Format(HclApp.StringManager.GetFormatString("IDS_ChartDataLabelSeries", Talretec.Controls.ContainerType.None), formString);
					else if (formIndex >= AxAdvancedTypes.edTrendlineBase && formIndex < AxAdvancedTypes.edTrendlineLimit)
					{
						// Unlike the bar and line ranges, the number comes from the last two
						// decimal digits of formIndex, not from an offset to the base. An index
						// ending in 07 is labelled 8 whatever the range start is. formString is
						// passed as the first format argument and the number as the second.
						int index = formIndex % 100;
						name = string.Format(HclApp.StringManager.GetFormatString("IDS_ChartTrendlineSeries", Talretec.Controls.ContainerType.None), formString, index + 1);
					}
					else if (formIndex >= AxAdvancedTypes.edErrorBarDirBaseY && formIndex < AxAdvancedTypes.edErrorBarDirLimitY)
					{
						// Error-bar labels in both directions use formString alone, with no
						// number.
						name = string.Format(HclApp.StringManager.GetFormatString("IDS_ErrorBarDirY", Talretec.Controls.ContainerType.None), formString);
					}
					else if (formIndex >= AxAdvancedTypes.edErrorBarDirBaseX && formIndex < AxAdvancedTypes.edErrorBarDirLimitX)
					{
						name = string.Format(HclApp.StringManager.GetFormatString("IDS_ErrorBarDirX", Talretec.Controls.ContainerType.None), formString);
					}
					else if (formIndex >= AxAdvancedTypes.edTrendlineLabelBase && formIndex < AxAdvancedTypes.edTrendlineLabelLimit)
					{
						// Uses the same last-two-digits numbering as the trendline range.
						int index = formIndex % 100;
						name = string.Format(HclApp.StringManager.GetFormatString("IDS_ChartTrendlineLabelSeries", Talretec.Controls.ContainerType.None), formString, index + 1);
					}
					break;
			}

			return name;
		}
	}

	internal class ChartSelectedComboGroupUpdater : HclUpdater
	{
		/// <summary>
		/// Collapses widget when no chart form is selected and shows it otherwise. A null widget,
		/// frame or helper leaves visibility unchanged.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
				return;
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;
			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			if (uiHelper.GetSelectedChartForm() == AxAdvancedTypes.edFormNone)
				widget.Visibility = AttrType.Visibility.Collapse;
			else
				widget.Visibility = AttrType.Visibility.Show;

		}
	}

	internal class ChartItemButtonUpdater : HclUpdater
	{
		/// <summary>
		/// Enabled only when a frame and helper exist, the chart is not a Vt chart, and it has at
		/// least one series; each failed check returns false.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;
			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return false;
			if (uiHelper.IsVtChart() == true)
				return false;
			if (uiHelper.GetChartSeriesCount() == 0)
				return false;
			return true;
		}
	}
	internal class ChangeChartRowColUpdater : HclUpdater
	{
	}
	internal class ChartDataDlgUpdater : HclUpdater
	{
	}
	internal class MoveChartUpdater : HclUpdater
	{
	}
	internal class ConvertChartUpdater : HclUpdater
	{
		/// <summary>
		/// Overrides Update itself rather than OnUpdate and does not call base, so the base class's
		/// Update body does not run for this updater. It shows the widget only for Vt charts and
		/// collapses it otherwise. widget must be non-null here, because it is used without a
		/// check.
		/// </summary>
		public override void Update(Widget widget, int flag)
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;
			if (uiHelper.IsVtChart() == true)
				widget.Visibility = AttrType.Visibility.Show;
			else
				widget.Visibility = AttrType.Visibility.Collapse;
		}
	}
	internal class ChartObjectPropertyDlgUpdater : HclUpdater
	{
	}

	internal class ChartRecommendationButtonUpdater : HclUpdater
	{
		/// <summary>
		/// Enablement is taken from the frame's check on the chart-recommend object property
		/// action; with no frame the button is disabled.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			return frame.IsEnabledAction(RecentEvent.ACTION_OBJECT_PROPERTY_CHART_RECOMMEND);
		}
	}

	internal class ChartRecommendationListUpdater : HclListOwnerDrawUpdater
	{
		public ChartRecommendationListUpdater()
		{
			// The image dimensions are set once per instance here, and nothing in this class
			// changes them later.
			ImageWidth = 80;
			ImageHeight = 55;
		}

		/// <summary>
		/// Empties the list every time this hook runs, regardless of what it holds.
		/// </summary>
		protected override void OnCheckItemCount(List list)
		{
			list.Clear();
		}

		/// <summary>
		/// The item count is the helper's recommendation count, with 0 when there is no frame or
		/// helper. id is ignored.
		/// </summary>
		protected override int OnGetItemCount(string id)
		{
			HclFrame frame = HclApp.Instance.Current;

			if (frame == null)
				return 0;
			UIHelper uiHelper = frame.GetUIHelper() as UIHelper;
			if (uiHelper == null)
				return 0;
			return uiHelper.GetChartRecommendationCount();
		}

		/// <summary>
		/// Every item falls in group 0, whatever id is.
		/// </summary>
		protected override int OnGetGroupIndex(string id)
		{
			return 0;
		}

		/// <summary>
		/// Returns -1 for every id, the same value LegendPositionUpdater returns when it cannot
		/// determine an index.
		/// </summary>
		protected override int OnGetSelectedIndex(string id)
		{
			return -1;
		}
	}

	internal class LegendPositionUpdater : HclSelectEditableUpdater
	{
		/// <summary>
		/// Converts the stored legend position into a combo index: 0 gives 1, 1 gives 2, 2 gives 3,
		/// 3 gives 0 and 4 gives 4. Any other stored value misses every case and leaves xValue at
		/// 0, the same as 3. It returns -1 when the frame, helper, set or item is missing.
		/// </summary>
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
			{
				return -1;
			}
			UIHelper uiHelper = frame.GetUIHelper() as UIHelper;
			if (uiHelper == null)
			{
				return -1;
			}
			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_LEGEND, -1, -1);
			if (hpSet == null)
			{
				return -1;
			}
			// Every exit taken after the set is obtained disposes it first, including this early
			// one.
			if (hpSet.ItemExist(40961) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return -1;
			}
			int value = hpSet.GetUInt(40961);
			int xValue = 0;
			switch (value)
			{
				case 0:
					xValue = 1;
					break;
				case 1:
					xValue = 2;
					break;
				case 2:
					xValue = 3;
					break;
				case 3:
					xValue = 0;
					break;
				case 4:
					xValue = 4;
					break;
			}

			hpSet.Dispose();
			hpSet = null;

			return xValue;
		}
	}
	internal class LegendOverlayUpdater : HclCheckableUpdater
	{
		/// <summary>
		/// Checked only when item 40962 exists and equals exactly 1. A value of 0 or 2, a missing
		/// item or a missing set all give unchecked.
		/// </summary>
		protected override bool OnIsChecked()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
			{
				return false;
			}
			UIHelper uiHelper = frame.GetUIHelper() as UIHelper;
			if (uiHelper == null)
			{
				return false;
			}
			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_LEGEND, -1, -1);
			if (hpSet == null)
			{
				return false;
			}
			if (hpSet.ItemExist(40962) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return false;
			}
			bool bIsChecked = false;
			if (hpSet.GetInt(40962) == 1)
				bIsChecked = true;

			hpSet.Dispose();
			hpSet = null;

			return bIsChecked;
		}
	}
	internal class AxisMinValueAutoUpdater : HclCheckableUpdater
	{
		/// <summary>
		/// Returns true when the scale flag 40961 is absent or not 1, and false when it is 1. It
		/// also returns false when the frame, helper, set or outer scale item is missing. A missing
		/// outer item therefore gives false, but a missing inner flag gives true.
		/// </summary>
		protected override bool OnIsChecked()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return false;

			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_VALUE_AXIS, -1, -1);
			if (hpSet == null)
			{
				return false;
			}
			if (hpSet.ItemExist(40961) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return false;
			}
			// scale is a nested set held under key 40961 of hpSet. Keys belong to their set, so
			// the lookups of 40961 below search scale, not hpSet.
			TalretecParameterSet scale = hpSet.GetItemSet(40961);
			bool bChecked = false;
			if ((scale.ItemExist(40961) == true) && (scale.GetUInt(40961) == 1))
				bChecked = true;

			// All reads from scale happen before hpSet is disposed.
			hpSet.Dispose();
			hpSet = null;

			return (bChecked == false);
		}

	}

	internal class AxisMinValueUpdater : HclUpdater
	{
		/// <summary>
		/// Writes scale's value 40962 into the edit and disables the edit when scale flag 40961 is
		/// 1. AxisMinValueAutoUpdater reads the same flag. Whenever the set and its scale item
		/// exist, the edit is therefore enabled exactly when that checkbox reports checked.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
				return;
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;
			if (talretecTextEditable == null)
			{
				return;
			}
			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_VALUE_AXIS, -1, -1);
			if (hpSet == null)
			{
				return;
			}
			if (hpSet.ItemExist(40961) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return;
			}
			TalretecParameterSet scale = hpSet.GetItemSet(40961);

			bool bChecked = false;
			if ((scale.ItemExist(40961) == true) && (scale.GetUInt(40961) == 1))
				bChecked = true;

			if (bChecked == true)
				((ITalretecCommanding)talretecTextEditable).IsEnabled = false;
			else
				((ITalretecCommanding)talretecTextEditable).IsEnabled = true;

			// A missing value writes "0" rather than keeping the old text. ToString follows the
			// current culture, so 0.5 shows as "0,5" under a comma-decimal culture.
			double value = 0.0;
			if (scale.ItemExist(40962))
			{
				value = scale.GetDouble(40962);
			}
			talretecTextEditable.Text = value.ToString();

			hpSet.Dispose();
			hpSet = null;
		}
	}

	internal class AxisMaxValueAutoUpdater : HclCheckableUpdater
	{
		/// <summary>
		/// Same as AxisMinValueAutoUpdater but reads scale flag 40963: checked when that flag is
		/// absent or not 1, false when it is 1 or the set or scale item is missing.
		/// </summary>
		protected override bool OnIsChecked()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return false;

			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_VALUE_AXIS, -1, -1);
			if (hpSet == null)
			{
				return false;
			}
			if (hpSet.ItemExist(40961) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return false;
			}
			TalretecParameterSet scale = hpSet.GetItemSet(40961);
			bool bChecked = false;
			if ((scale.ItemExist(40963) == true) && (scale.GetUInt(40963) == 1))
				bChecked = true;

			hpSet.Dispose();
			hpSet = null;
			return (bChecked == false);
		}
	}

	internal class AxisMaxValueUpdater : HclUpdater
	{
		/// <summary>
		/// Mirror of AxisMinValueUpdater using scale flag 40963 and scale value 40964. The edit's
		/// enabled state therefore tracks AxisMaxValueAutoUpdater's result whenever the scale item
		/// exists.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
				return;
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;
			if (talretecTextEditable == null)
			{
				return;
			}
			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_VALUE_AXIS, -1, -1);
			if (hpSet == null)
			{
				return;
			}
			if (hpSet.ItemExist(40961) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return;
			}
			TalretecParameterSet scale = hpSet.GetItemSet(40961);
			bool bChecked = false;
			if ((scale.ItemExist(40963) == true) && (scale.GetUInt(40963) == 1))
				bChecked = true;

			if (bChecked == true)
				((ITalretecCommanding)talretecTextEditable).IsEnabled = false;
			else
				((ITalretecCommanding)talretecTextEditable).IsEnabled = true;

			double value = 0.0;
			if (scale.ItemExist(40964))
			{
				value = scale.GetDouble(40964);
			}
			talretecTextEditable.Text = value.ToString();

			hpSet.Dispose();
			hpSet = null;
		}
	}

	internal class AxisMinDateAutoUpdater : HclCheckableUpdater
	{
		/// <summary>
		/// Date-axis counterpart of AxisMinValueAutoUpdater: it reads the same scale flag 40961
		/// from the date-axis parameter set.
		/// </summary>
		protected override bool OnIsChecked()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return false;

			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_DATE_AXIS, -1, -1);
			if (hpSet == null)
			{
				return false;
			}
			if (hpSet.ItemExist(40961) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return false;
			}
			TalretecParameterSet scale = hpSet.GetItemSet(40961);
			bool bChecked = false;
			if ((scale.ItemExist(40961) == true) && (scale.GetUInt(40961) == 1))
				bChecked = true;

			hpSet.Dispose();
			hpSet = null;
			return (bChecked == false);
		}
	}

	internal class AxisMinDateUpdater : HclUpdater
	{
		/// <summary>
		/// Enablement follows scale flag 40961, as on the value axis. The text, however, comes from
		/// string item 40970 of hpSet itself, not from scale.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
				return;
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;
			if (talretecTextEditable == null)
			{
				return;
			}
			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_DATE_AXIS, -1, -1);
			if (hpSet == null)
			{
				return;
			}
			if (hpSet.ItemExist(40961) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return;
			}
			TalretecParameterSet scale = hpSet.GetItemSet(40961);

			bool bChecked = false;
			if ((scale.ItemExist(40961) == true) && (scale.GetUInt(40961) == 1))
				bChecked = true;

			if (bChecked == true)
				((ITalretecCommanding)talretecTextEditable).IsEnabled = false;
			else
				((ITalretecCommanding)talretecTextEditable).IsEnabled = true;

			// An absent string item writes empty text rather than "0" or the previous text.
			string value = "";
			if (hpSet.ItemExist(40970))
			{
				value = hpSet.GetString(40970);
			}
			talretecTextEditable.Text = value;

			hpSet.Dispose();
			hpSet = null;
		}
	}

	internal class AxisMaxDateAutoUpdater : HclCheckableUpdater
	{
		/// <summary>
		/// Date-axis counterpart of AxisMaxValueAutoUpdater, reading scale flag 40963.
		/// </summary>
		protected override bool OnIsChecked()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return false;

			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_DATE_AXIS, -1, -1);
			if (hpSet == null)
			{
				return false;
			}
			if (hpSet.ItemExist(40961) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return false;
			}
			TalretecParameterSet scale = hpSet.GetItemSet(40961);
			bool bChecked = false;
			if ((scale.ItemExist(40963) == true) && (scale.GetUInt(40963) == 1))
				bChecked = true;

			hpSet.Dispose();
			hpSet = null;
			return (bChecked == false);
		}
	}

	internal class AxisMaxDateUpdater : HclUpdater
	{
		/// <summary>
		/// Enablement follows scale flag 40963, and the text comes from string item 40971 of hpSet
		/// itself, with empty text when that item is absent.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
				return;
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;
			if (talretecTextEditable == null)
			{
				return;
			}
			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_DATE_AXIS, -1, -1);
			if (hpSet == null)
			{
				return;
			}
			if (hpSet.ItemExist(40961) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return;
			}
			TalretecParameterSet scale = hpSet.GetItemSet(40961);
			bool bChecked = false;
			if ((scale.ItemExist(40963) == true) && (scale.GetUInt(40963) == 1))
				bChecked = true;

			if (bChecked == true)
				((ITalretecCommanding)talretecTextEditable).IsEnabled = false;
			else
				((ITalretecCommanding)talretecTextEditable).IsEnabled = true;

			string value = "";
			if (hpSet.ItemExist(40971))
			{
				value = hpSet.GetString(40971);
			}
			talretecTextEditable.Text = value;

			hpSet.Dispose();
			hpSet = null;
		}
	}

	internal class MajorUnitAutoUpdater : HclCheckableUpdater
	{
		/// <summary>
		/// Unlike the axis-bound updaters, this reads flag 40964 directly from the value-axis set,
		/// with no nested scale. It returns checked when the flag is not 1, and false when it is 1
		/// or the set or flag is missing.
		/// </summary>
		protected override bool OnIsChecked()
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return false;

			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_VALUE_AXIS, -1, -1);
			if (hpSet == null)
			{
				return false;
			}
			if (hpSet.ItemExist(40964) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return false;
			}
			bool bChecked = false;
			if (hpSet.GetUInt(40964) == 1)
				bChecked = true;

			hpSet.Dispose();
			hpSet = null;
			return (bChecked == false);
		}
	}

	internal class MajorUnitUpdater : HclUpdater
	{
		/// <summary>
		/// Needs both value 40965 and flag 40964 in the set. If either is missing, the widget is
		/// left completely unchanged, enabled state included. Otherwise the edit is disabled when
		/// the flag is 1, so it is enabled exactly when MajorUnitAutoUpdater reports checked.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (widget == null)
				return;
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return;

			ITalretecTextEditable talretecTextEditable = widget as ITalretecTextEditable;
			if (talretecTextEditable == null)
			{
				return;
			}
			TalretecParameterSet hpSet = uiHelper.GetParameterSet(ParameterType.PARA_TYPE_CHART_VALUE_AXIS, -1, -1);
			if (hpSet == null)
			{
				return;
			}
			if (hpSet.ItemExist(40965) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return;
			}
			if (hpSet.ItemExist(40964) == false)
			{
				hpSet.Dispose();
				hpSet = null;
				return;
			}
			bool bChecked = false;
			if (hpSet.GetUInt(40964) == 1)
				bChecked = true;

			if (bChecked == true)
				((ITalretecCommanding)talretecTextEditable).IsEnabled = false;
			else
				((ITalretecCommanding)talretecTextEditable).IsEnabled = true;

			// No default is needed here, because both early exits above guarantee item 40965
			// exists. The double is formatted with the current culture.
			double dValue = hpSet.GetDouble(40965);
			talretecTextEditable.Text = dValue.ToString();

			hpSet.Dispose();
			hpSet = null;
		}
	}
}
