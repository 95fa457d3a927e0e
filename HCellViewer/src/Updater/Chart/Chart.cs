/*
 * Drives the enabled state, visibility, selection and thumbnail lists of the chart ribbon controls
 * from the current frame's UIHelper. Most queries start from HclApp.Instance.Current and its
 * UIHelper, and fall back to -1, 0 or false when either is null, so with no open frame the
 * controls end up empty, unselected or disabled. The owner-drawn lists for style, series color and
 * layout fill a list with placeholder images whose RequestSource handler draws them later. On each
 * update they ask the frame which thumbnails must be redrawn. The visibility updaters collapse
 * disabled widgets, and the error-bar updaters read values from a chart parameter set and turn
 * them into list indexes or a caption.
 */
using System;
using System.Collections.Generic;
using Talretec.Foundation.Interface;
using Talretec.Office;
using Talretec.Office.UI;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System.Windows;
using Talretec.Foundation.UI.Views;

namespace Hcl.Updater.Chart
{
	#region ChartTypeComboBox
	/// <summary>
	/// Selection for one chart-family combo box: the widget id picks a family group, and only the
	/// combo whose group equals the current chart's group shows a selection.
	/// </summary>
	class ChangeChartListUpdater : HclSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return -1;

			HclAppModule.UIHelper oUIHelper = currFrame.GetUIHelper();
			if (null == oUIHelper)
				return -1;

			int indexGroup = -1; //차트그룹고정.
			// Maps the widget id to a fixed group number from 0 to 5; an unknown id returns -1 at
			// once without asking the helper.
			switch (id)
			{
				case "IDC_HorizBarChart":
					indexGroup = 0;
					break;
				case "IDC_VertBarChart":
					indexGroup = 1;
					break;
				case "IDC_LineChart":
					indexGroup = 2;
					break;
				case "IDC_PieChart":
					indexGroup = 3;
					break;
				case "IDC_ScatterChart":
					indexGroup = 4;
					break;
				case "IDC_EtcChart":
					indexGroup = 5;
					break;
				default:
					return -1;
			}

			// GetChangeChartIndex yields a pair of group and index within that group. Example: for
			// "IDC_LineChart" the group is 2, so a pair (2, 3) selects item 3, while (1, 3) leaves
			// this combo at -1; since each id has its own group, at most one family combo is
			// selected.
			var type = oUIHelper.GetChangeChartIndex();
			if (type.Key == indexGroup)
			{ 
				return type.Value;
			}

			return -1;
		}

		/// <summary>
		/// Disabled without a frame or helper, for a chart the helper reports through IsVtChart, or
		/// when the chart has no series; the other chart lists below repeat these three checks.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return false;

			HclAppModule.UIHelper oUIHelper = currFrame.GetUIHelper();
			if (null == oUIHelper)
				return false;

			if (oUIHelper.IsVtChart())
				return false;

			if (0 == oUIHelper.GetChartSeriesCount())
				return false;

			return true;
		}
	}
	#endregion ChartTypeComboBox

	#region ChartStyleComboBox
	/// <summary>
	/// Owner-drawn list of chart style thumbnails, 70 by 55 with ApplyDPI set, whose items are
	/// built once and afterwards only have their images reset or redrawn.
	/// </summary>
	class ChartStyleListUpdater : HclListOwnerDrawUpdater
	{
		public ChartStyleListUpdater()
		{
			ImageWidth = 70;
			ImageHeight = 55;
			ApplyDPI = true;
		}

		/// <summary>
		/// Goes straight to OnUpdate with no check of its own; OnUpdate then sets list.IsEnabled
		/// itself from the same Vt-chart and series-count tests.
		/// </summary>
		protected override void CheckEnableAndUpdate(HclCommand command, Widget widget, int flag)
		{
			OnUpdate(widget, flag);
		}

		#region Owner Draw
		/// <summary>
		/// Update 에서 사용하는 함수. OnDrawOwnerItem에서는 이 함수에서 생성한 객체를 참조한다.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (null == widget)
				return;

			Talretec.Controls.Widgets.List list = null;
			list = widget as Talretec.Controls.Widgets.List;
			if (null == list)
				return;

			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return;

			HclAppModule.UIHelper oUIHelper = currFrame.GetUIHelper();
			if (null == oUIHelper)
				return;

			// For an IsVtChart chart the items are removed as well as disabled, whereas with zero
			// series the existing thumbnails are kept and only disabled.
			if (oUIHelper.IsVtChart())
			{
				list.Clear();
				list.IsEnabled = false;
				return;
			}
			if (0 == oUIHelper.GetChartSeriesCount())
			{
				list.IsEnabled = false;
				return;
			}
			list.IsEnabled = true;

			// May empty the list when the frame reports a redraw for this action, which sends
			// control into the rebuild branch below.
			OnCheckItemCount(list);
						
			// An empty list gets OnGetItemCount placeholders, each a null image of the current
			// size tagged with its group and item, drawn when the image raises RequestSource; with
			// no frame or helper the count is 0 and the list stays empty.
			if (0 == list.Count)
			{
				OnInitList(list);

				//소유권을 가져온다.
				for (int i = 0; i < OnGetItemCount(list.Id); ++i)
				{
					Talretec.Controls.Data item = new Talretec.Controls.Data();
					item.Image = Image.CreateNullImage(HclApp.ControlEngine, ImageWidth, ImageHeight);
					item.Image.Tag = new HclOwnerDrawUpdater.HclOwnerDrawingInfo(OnGetGroupIndex(list.Id), item, 0, null);
					item.Image.RequestSource += Image_RequestSource;

					list.Add(item);
				}
			}
			else
			{
				//비동기적으로 셋팅하기 위해 널값을 생성한다.
				int index = 0;
				// Collects the indexes of items whose images were reset, so the replacement work
				// happens in a second pass after enumeration of ItemsSource has finished.
				System.Collections.ArrayList updateImage = new System.Collections.ArrayList();

				//컨트롤은 갱신하지 않고 이미지 객체만 변경한다.
				foreach (Talretec.Controls.Data item in list.ItemsSource)
				{
					// index is advanced on both the skip path and the reset path, so it always
					// matches the position of item in ItemsSource.
					int actionid = OnGetActionId();
					int groupindex = OnGetGroupIndex(list.Id);
					// Asks the frame, per item and with this list's image size, whether that
					// thumbnail must be redrawn; unchanged items are skipped.
					if (!currFrame.IsResetOwnerDraw(actionid, groupindex, index, ImageWidth, ImageHeight))								
					{
						++index;
						continue;	//(속도를 위해)재구현할 이미지영역이 없으면 계속 진행
					}

					updateImage.Add(index);
										
					//이미지 객체를 널로 생성하고, OnUpdate함수를 다시 호출할 때 차례가 돌아온다.
					HclApp.ControlEngine.ImageManager.ResetOwnerDraw(actionid, groupindex, index, list.ItemsSource.GetAt(index)
																	, new HclOwnerDrawUpdater.HclOwnerDrawingInfo(groupindex, null, 0, null)
																	, ImageWidth
																	, ImageHeight
																	, Image_RequestSource);

					++index;
					// Only an operation still Pending is reset; one already running or completed
					// is left alone.
					if (null != item.Image.DispatcherOperation)
					{
						if (System.Windows.Threading.DispatcherOperationStatus.Pending == item.Image.DispatcherOperation.Status)
						{
							//이미지 생성이 아직 대기중일 경우는 작업을 초기화한다.
							Image.ResetDispatcherOperation(item.Image);
						}
					}
				}

				//원본이미지 개수가 복제이미지 개수보다 많을 경우 같은 이미지를 참조하고 있는 아이템을 구분시킨다.
				foreach (int updateindex in updateImage)
				{
					// GetAt may return null, in which case that index is skipped.
					Talretec.Controls.Data dataItem = list.ItemsSource.GetAt(updateindex);
					if (null == dataItem)
						continue;

					//이미지를 이동시키지 않는 경우에는 이미지를 새로 생성 시키도록 연결을 끊는다.
					//이미지를 이동시킬 경우에는 이미지의 데이터만 재설정하여 그대로 이동시킨다.
					if (IsOwnerDrawItemClear())
					{
						// Fresh placeholder with its own RequestSource handler; the previous image
						// object is no longer referenced by this item.
						dataItem.Image = Image.CreateNullImage(HclApp.ControlEngine, ImageWidth, ImageHeight);
						dataItem.Image.Tag = new HclOwnerDrawUpdater.HclOwnerDrawingInfo(OnGetGroupIndex(list.Id), dataItem, 0, null);
						dataItem.Image.RequestSource += Image_RequestSource;
					}
					else
					{
						// Keeps the image object but marks it invalid, retags it with this item
						// and redraws it at once through ReOwnerDrawItem.
						dataItem.Image.IsValid = false;
						dataItem.Image.Tag = new HclOwnerDrawUpdater.HclOwnerDrawingInfo(OnGetGroupIndex(list.Id), dataItem, 0, null);
						ReOwnerDrawItem(dataItem.Image.Tag as HclOwnerDrawUpdater.HclOwnerDrawingInfo);
					}
				}
			}

			//선택한 차트 값과 리스트의 값을 일치시킨다.
			list.SelectedIndex = OnGetSelectedIndex(list.Id);
		}

		/// <summary>
		/// ContextIdle ranks below Background, Input and Render in WPF, so work queued with this
		/// priority waits until those are drained.
		/// </summary>
		protected override System.Windows.Threading.DispatcherPriority GetDispatcherPriority()
		{
			return System.Windows.Threading.DispatcherPriority.ContextIdle;
		}

		/// <summary>
		/// Passes 0 for group, index, width and height, so the frame is asked about the action as a
		/// whole; a yes clears the list and OnUpdate rebuilds every item.
		/// </summary>
		protected override void OnCheckItemCount(Talretec.Controls.Widgets.List list)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return;

			//이미지를 다시 그려야 할때는 내부 리스트를 Clear 해준다.
			if (currFrame.IsResetOwnerDraw(OnGetActionId(), 0, 0, 0, 0))
				list.Clear();
		}

		/// <summary>
		/// The count comes from the helper's style count; with no frame or helper it is 0 and no
		/// items are created.
		/// </summary>
		protected override int OnGetItemCount(string id)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return 0;

			HclAppModule.UIHelper uiHelper = currFrame.GetUIHelper();
			if (null == uiHelper)
				return 0;

			return uiHelper.GetChartStyleCount();
		}

		/// <summary>
		/// Style thumbnails form a single group, so 0 is returned for any id.
		/// </summary>
		protected override int OnGetGroupIndex(string id)
		{
			return 0;	//해당없음
		}

		// UIHelper 로부터 현재 선택되어진 차트 스타일 가져오기.
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return -1;

			HclAppModule.UIHelper oUIHelper = currFrame.GetUIHelper();
			if (null == oUIHelper)
				return -1;

			return oUIHelper.GetChartStyleIndex();
		}
		#endregion
	}
	#endregion ChartStyleComboBox

	#region ChartSeriesColorComboBox
	/// <summary>
	/// Series color swatches of 173 by 25, split by widget id into a mixed-color list and a
	/// single-color list; ApplyDPI is not set here, unlike the style list.
	/// </summary>
	class ChartSeriesColorListUpdater : HclListOwnerDrawUpdater
	{
		public ChartSeriesColorListUpdater()
		{
			ImageWidth = 173;
			ImageHeight = 25;
		}

		/// <summary>
		/// Same whole-action redraw check as the style list.
		/// </summary>
		protected override void OnCheckItemCount(Talretec.Controls.Widgets.List list)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return;

			//이미지를 다시 그려야 할때는 내부 리스트를 Clear 해준다.
			if (currFrame.IsResetOwnerDraw(OnGetActionId(), 0, 0, 0, 0))
				list.Clear();
		}

		protected override void OnInitList(Talretec.Controls.Widgets.List list)
		{
			base.OnInitList(list);
			// One row per item: 4 rows for "IDC_MixColor" and 12 for "IDC_SingleColor".
			list.RowCount = OnGetItemCount(list.Id);
		}

		protected override int OnGetItemCount(string id)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return 0;

			int itemCount = 0;
			// Fixed counts per id; any other id, or no current frame, gives 0 items.
			switch (id)
			{
				case "IDC_MixColor":
					itemCount = 4;
					break;
				case "IDC_SingleColor":
					itemCount = 12;
					break;
				default:
					return 0;
			}
			return itemCount;
		}

		protected override int OnGetGroupIndex(string id)
		{
			// Group 0 is the mixed list and 1 the single list; an unrecognised id also gets 0 and
			// so shares the mixed list's group.
			int indexGroup = -1;
			switch (id)
			{
				case "IDC_MixColor":
					indexGroup = 0;
					break;
				case "IDC_SingleColor":
					indexGroup = 1;
					break;
				default:
					return 0;	//해당없음
			}

			return indexGroup;
		}

		// UIHelper 로부터 현재 선택되어진 차트 계열 색 가져오기.
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return -1;

			HclAppModule.UIHelper oUIHelper = currFrame.GetUIHelper();
			if (null == oUIHelper)
				return -1;

			int typeIndex = -1;
			int listIndex = -1;
			// When the helper returns false the result is -1 whatever it wrote. Example: a result
			// of type 1 and index 5 selects item 5 in the single-color list and leaves the mixed
			// list at -1.
			if (oUIHelper.GetChartSeriesColorIndex(ref typeIndex, ref listIndex))
			{
				int indexGroup = OnGetGroupIndex(id);
				if (typeIndex == indexGroup)
				{
					return listIndex;
				}
			}

			return -1;
		}

		protected override bool OnIsEnabled()
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return false;

			HclAppModule.UIHelper oUIHelper = currFrame.GetUIHelper();
			if (null == oUIHelper)
				return false;

			if (oUIHelper.IsVtChart())
				return false;

			if (0 == oUIHelper.GetChartSeriesCount())
				return false;

			return true;
		}
	}
	#endregion ChartSeriesColorComboBox

	#region ChartLayoutComboBox
	/// <summary>
	/// Layout thumbnails of 68 by 50 whose count and group both come from the helper, so the set
	/// shown follows the current chart's layout group.
	/// </summary>
	class ChartLayoutListUpdater : HclListOwnerDrawUpdater
	{
		public ChartLayoutListUpdater()
		{
			ImageWidth = 68;
			ImageHeight = 50;
		}

		protected override void OnCheckItemCount(Talretec.Controls.Widgets.List list)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return;

			//이미지를 다시 그려야 할때는 내부 리스트를 Clear 해준다.
			if (currFrame.IsResetOwnerDraw(OnGetActionId(), OnGetGroupIndex(list.Id), 0, 0, 0))
				list.Clear();
		}

		protected override void OnInitList(Talretec.Controls.Widgets.List list)
		{
			base.OnInitList(list);
		}

		protected override int OnGetItemCount(string id)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return 0;

			HclAppModule.UIHelper uiHelper = currFrame.GetUIHelper();
			if (null == uiHelper)
				return 0;

			return uiHelper.GetChartLayoutCount();
		}

		/// <summary>
		/// Returns 0 when there is no frame or helper, the same group used when the helper reports
		/// group 0.
		/// </summary>
		protected override int OnGetGroupIndex(string id)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return 0;

			HclAppModule.UIHelper uiHelper = currFrame.GetUIHelper();
			if (null == uiHelper)
				return 0;

			return uiHelper.GetChartLayoutGroupIndex();
		}

		protected override int OnGetSelectedIndex(string id)
		{
			return -1;// 그래프 도구 모양 선택 시 동일한 모양이라도 다른 그래프도구를 선택 기능이 필요함. / 엑셀의 경우 마지막 클릭한 항목을 선택표시를 유지함.
		}

		protected override bool OnIsEnabled()
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return false;

			HclAppModule.UIHelper oUIHelper = currFrame.GetUIHelper();
			if (null == oUIHelper)
				return false;

			if (oUIHelper.IsVtChart())
				return false;

			if (0 == oUIHelper.GetChartSeriesCount())
				return false;

			return true;
		}
	}
	#endregion ChartLayoutComboBox

	#region Visible
	/// <summary>
	/// Base for chart menu items whose visibility mirrors their enabled state: a disabled item is
	/// collapsed rather than shown greyed, so whatever set IsEnabled beforehand decides visibility.
	/// </summary>
	class ChartVisibleUpdater : HclCheckableUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			if (null == widget)
				return;

			//엑셀의 경우 차트가 한실린더형, 엑스축에 레이블 숨기기를 선택하면 축주별눈금 및 레이블 확인란을 사용 할 수 없습니다. 
			//그러므로 해당하는 Visible을 설정해 주어야 함.(다른 옵션이 추가될 경우도 고려하여 차트 종류로 분기하여 Visible을 갱신.)
			if (widget.IsEnabled)
				widget.Visibility = AttrType.Visibility.Show;
			else
				widget.Visibility = AttrType.Visibility.Collapse;
		}
	}

	/// <summary>
	/// Shows the button only while the first entry of its menu is shown; a widget that is not a
	/// Button, or has no children, keeps its current visibility and skips the base rule.
	/// </summary>
	class ChartAxisButtonUpdater : ChartVisibleUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
			if (null == button)
				return;

			if (0 == button.Children.Count)
				return;

			//버튼에 연결된 메뉴리스트 항목의 Visible 중에서 하나라도 VIsible을 갖는 경우에만 버튼을 활성화 시킨다.
			if (AttrType.Visibility.Show == button.Children[0].Visibility)
				widget.Visibility = AttrType.Visibility.Show;
			else
				widget.Visibility = AttrType.Visibility.Collapse;
		}
	}

	/// <summary>
	/// Same first-child rule as ChartAxisButtonUpdater, applied to the axis title button.
	/// </summary>
	class ChartAxisTitleButtonUpdater : ChartVisibleUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
			if (null == button)
				return;

			if (0 == button.Children.Count)
				return;

			//버튼에 연결된 메뉴리스트 항목의 Visible 중에서 하나라도 VIsible을 갖는 경우에만 버튼을 활성화 시킨다.
			if (AttrType.Visibility.Show == button.Children[0].Visibility)
				widget.Visibility = AttrType.Visibility.Show;
			else
				widget.Visibility = AttrType.Visibility.Collapse;
		}
	}

	/// <summary>
	/// Adds nothing to ChartVisibleUpdater, like the other empty subclasses below, so each is shown
	/// when enabled and collapsed when disabled.
	/// </summary>
	class ChartTitleButtonUpdater : ChartVisibleUpdater
	{
	}

	/// <summary>
	/// Same first-child rule as ChartAxisButtonUpdater, applied to the data label button.
	/// </summary>
	class ChartDataLabelButtonUpdater : ChartVisibleUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
			if (null == button)
				return;

			if (0 == button.Children.Count)
				return;

			//버튼에 연결된 메뉴리스트 항목의 Visible 중에서 하나라도 VIsible을 갖는 경우에만 버튼을 활성화 시킨다.
			if (AttrType.Visibility.Show == button.Children[0].Visibility)
				widget.Visibility = AttrType.Visibility.Show;
			else
				widget.Visibility = AttrType.Visibility.Collapse;
		}
	}

	/// <summary>
	/// Same first-child rule as ChartAxisButtonUpdater, applied to the grid button.
	/// </summary>
	class ChartGridButtonUpdater : ChartVisibleUpdater
	{
		protected override void OnVisible(Widget widget)
		{
			Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
			if (null == button)
				return;

			if (0 == button.Children.Count)
				return;

			//버튼에 연결된 메뉴리스트 항목의 Visible 중에서 하나라도 VIsible을 갖는 경우에만 버튼을 활성화 시킨다.
			if (AttrType.Visibility.Show == button.Children[0].Visibility)
				widget.Visibility = AttrType.Visibility.Show;
			else
				widget.Visibility = AttrType.Visibility.Collapse;
		}
	}

	class ChartLegendButtonUpdater : ChartVisibleUpdater
	{
	}

	class PrimaryHorizontalAxisUpdater : ChartVisibleUpdater
	{
	}

	class PrimaryVerticalAxisUpdater : ChartVisibleUpdater
	{
	}

	class SecondaryHorizontalAxisUpdater : ChartVisibleUpdater
	{
	}

	class SecondaryVerticalAxisUpdater : ChartVisibleUpdater
	{
	}

	class PrimaryHorizontalAxisTitleUpdater : ChartVisibleUpdater
	{
	}

	class PrimaryVerticalAxisTitleUpdater : ChartVisibleUpdater
	{
	}

	class SecondaryHorizontalAxisTitleUpdater : ChartVisibleUpdater
	{
	}

	class SecondaryVerticalAxisTitleUpdater : ChartVisibleUpdater
	{
	}

	class ChartTitleNoneUpdater : ChartVisibleUpdater
	{
	}

	class ChartTitleTopUpdater : ChartVisibleUpdater
	{
	}

	class ChartTitleCenteredOverlayUpdater  : ChartVisibleUpdater
	{
	}

	class ChartDataLabelNoneUpdater : ChartVisibleUpdater
	{
	}

	class ChartDataLabelShowUpdater : ChartVisibleUpdater
	{
	}

	class PrimaryHorizontalMajorGridUpdater : ChartVisibleUpdater
	{
	}

	class PrimaryVertivalMajorGridUpdater : ChartVisibleUpdater
	{
	}

	class PrimaryHorizontalMinorGridUpdater : ChartVisibleUpdater
	{
	}

	class PrimaryVertivalMinorGridUpdater : ChartVisibleUpdater
	{
	}

	class SecondaryHorizontalMajorGridUpdater : ChartVisibleUpdater
	{
	}

	class SecondaryVertivalMajorGridUpdater : ChartVisibleUpdater
	{
	}

	class SecondaryHorizontalMinorGridUpdater : ChartVisibleUpdater
	{
	}

	class SecondaryVertivalMinorGridUpdater : ChartVisibleUpdater
	{
	}

	class ChartLegendNoneUpdater : ChartVisibleUpdater
	{
	}

	class ChartLegendRightUpdater : ChartVisibleUpdater
	{
	}

	class ChartLegendTopUpdater : ChartVisibleUpdater
	{
	}

	class ChartLegendLeftUpdater : ChartVisibleUpdater
	{
	}

	class ChartLegendBottomUpdater : ChartVisibleUpdater
	{
	}
	#endregion

	#region Trendline
	/// <summary>
	/// Takes all behaviour from HclCheckableUpdater, as do the other trendline, error-bar and
	/// up/down-bar checkable types below.
	/// </summary>
	class ChartTrendlineNoneUpdater : HclCheckableUpdater
	{
	}

	class ChartTrendlineLinearUpdater : HclCheckableUpdater
	{
	}

	class ChartTrendlineExpUpdater : HclCheckableUpdater
	{
	}

	class ChartTrendlineLinearForecastUpdater : HclCheckableUpdater
	{
	}

	class ChartTrendlineMovingAvgUpdater : HclCheckableUpdater
	{
	}

	class ChartTrendlineOptionUpdater : HclUpdater
	{
		/// <summary>
		/// Replaces the whole update, so the enabled state comes only from the frame's answer for
		/// action 47672; with no current frame the widget is disabled.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			HclFrame currframe = HclApp.Instance.Current;
			if (currframe == null)
			{
				widget.IsEnabled = false;
				return;
			}

			widget.IsEnabled = currframe.IsEnabledAction(47672);
		}
	}
	#endregion Trendline

	#region ErrorBar
	class ChartErrorBarNoneUpdater : HclCheckableUpdater
	{
	}

	class ChartErrorBarStandardUpdater : HclCheckableUpdater
	{
	}

	class ChartErrorBarPercentUpdater : HclCheckableUpdater
	{
	}

	class ChartErrorBarDeviationUpdater : HclCheckableUpdater
	{
	}

	/// <summary>
	/// Has no overrides, like ChartUpDownBarOptionUpdater below, so its behaviour is HclUpdater's.
	/// </summary>
	class ChartErrorBarOptionUpdater : HclUpdater
	{
	}


	/// <summary>
	/// The line options reuse the collapse-when-disabled rule of ChartVisibleUpdater.
	/// </summary>
	class ChartLineNoneUpdater : ChartVisibleUpdater
	{
	}

	class ChartDropLineUpdater : ChartVisibleUpdater
	{
	}

	class ChartHightLowLineUpdater : ChartVisibleUpdater
	{
	}

	class ChartSeriesLineUpdater : ChartVisibleUpdater
	{
	}

	class ChartDropHightLowLineUpdater : ChartVisibleUpdater
	{
	}

	class ChartUpDownBarNoneUpdater : HclCheckableUpdater
	{
	}

	class ChartUpDownBarUpdater : HclCheckableUpdater
	{
	}

	class ChartUpDownBarOptionUpdater : HclUpdater
	{
	}

	/// <summary>
	/// Sets the error-bar zone caption from item 40961 of the chart parameter set: 0 selects the
	/// horizontal string and any other value the vertical one; without the item the caption is left
	/// as it is.
	/// </summary>
	class ErrorBarZoneCaptionUpdater : HclUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return;

			HclAppModule.UIHelper oUIHelper = currFrame.GetUIHelper();
			if (null == oUIHelper)
				return;

			// Once obtained, the set is disposed on every exit path, and the value is read out
			// before disposal.
			BriraTor.TalretecParameterSet param = oUIHelper.GetParameterSet(HclAppModule.ParameterType.ChartCode, -1, -1);
			if (null == param)
				return;

			//에러바 방향을 설정한 파라메타가 없을 경우는 분산 형식이므로 글자를 바꾸지 않는다.
			if (false == param.ItemExist(40961))
			{
				param.Dispose();
				param = null;
				return;
			}

			int direction = param.GetUInt(40961);
			param.Dispose();
			param = null;

			string str = string.Empty;
			if (0 == direction)
			{
				str = HclApp.StringManager.GetString("IDS_HorizontalErrorBar", false);
			}
			else
			{
				str = HclApp.StringManager.GetString("IDS_VerticalErrorBar", false);
			}

			// A missing or empty string leaves the caption untouched.
			if (null != widget && false == string.IsNullOrEmpty(str))
				(widget as Zone).Caption = str;
		}
	}

	/// <summary>
	/// Uses the stored value of item 40968 directly as the list index; the result is -1 when the
	/// frame, helper, set or item is missing.
	/// </summary>
	class ErrorBarDirectionUpdater : HclSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return -1;

			HclAppModule.UIHelper oUIHelper = currFrame.GetUIHelper();
			if (null == oUIHelper)
				return -1;

			BriraTor.TalretecParameterSet param = oUIHelper.GetParameterSet(HclAppModule.ParameterType.ChartCode, -1, -1);
			if (null == param)
				return -1;

			//에러바 방향을 설정한 파라메타가 없을 경우는 분산 형식이므로 선택하는 항목이 없다.
			if (false == param.ItemExist(40968))
			{
				param.Dispose();
				param = null;
				return -1;
			}

			int direction = param.GetUInt(40968);
			param.Dispose();
			param = null;

			return direction;
		}
	}

	/// <summary>
	/// Same pattern as ErrorBarDirectionUpdater, reading item 40962 and returning it unchanged as
	/// the index.
	/// </summary>
	class ErrorBarEndStyleUpdater : HclSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return -1;

			HclAppModule.UIHelper oUIHelper = currFrame.GetUIHelper();
			if (null == oUIHelper)
				return -1;

			BriraTor.TalretecParameterSet param = oUIHelper.GetParameterSet(HclAppModule.ParameterType.ChartCode, -1, -1);
			if (null == param)
				return -1;

			//에러바 방향을 설정한 파라메타가 없을 경우는 분산 형식이므로 선택하는 항목이 없다.
			if (false == param.ItemExist(40962))
			{
				param.Dispose();
				param = null;
				return -1;
			}

			int direction = param.GetUInt(40962);
			param.Dispose();
			param = null;

			return direction;

		}
	}

	/// <summary>
	/// Reads item 40963 and reorders it before it is used as a list index.
	/// </summary>
	class ErrorBarTypeUpdater : HclSelectEditableUpdater
	{
		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame currFrame = HclApp.Instance.Current;
			if (currFrame == null)
				return -1;

			HclAppModule.UIHelper oUIHelper = currFrame.GetUIHelper();
			if (null == oUIHelper)
				return -1;

			BriraTor.TalretecParameterSet param = oUIHelper.GetParameterSet(HclAppModule.ParameterType.ChartCode, -1, -1);
			if (null == param)
				return -1;

			//에러바 방향을 설정한 파라메타가 없을 경우는 분산 형식이므로 선택하는 항목이 없다.
			if (false == param.ItemExist(40963))
			{
				param.Dispose();
				param = null;
				return -1;
			}

			int direction = param.GetUInt(40963);
			// Stored values 1 to 4 move down one place and 0 moves to 4; for example, stored 2
			// gives index 1 and stored 0 gives index 4, while values outside 0 to 4 pass through
			// unchanged.
			switch(direction)
			{
				case 0: 
					direction = 4;
					break;
				case 1:
					direction = 0;
					break;
				case 2:
					direction = 1;
					break;
				case 3:
					direction = 2;
					break;
				case 4:
					direction = 3;
					break;
			}

			param.Dispose();
			param = null;

			return direction;
		}
	}
	#endregion ErrorBar
}
