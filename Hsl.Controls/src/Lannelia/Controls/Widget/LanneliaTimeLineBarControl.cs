/*
 * Draws and edits one bar of an animation timeline row, built on a WPF Button. The bar's StartTime
 * and EndTime are measured against TimeLineStartTime and turned into a Canvas.Left and a Width
 * through UnitSize and ViewLevel, and any change to those properties re-places the bar.
 * DrawBackground then either builds a Path (or a media image) inside the template canvas, sized
 * for repeats and for effects that run indefinitely, or only recolors what is already there. Mouse
 * handlers show a time tooltip, pick stretch-start, stretch-end or move from where the pointer
 * sits, and share hover and press state with the row's first bar. Callers drag the bar through
 * MoveMe, MoveStartTime and MoveEndTime, which write the new times back.
 */
namespace Lannelia.Controls.Widget
{
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using System.Windows.Input;
	using System.Diagnostics;
	using Talretec.Controls.Native;

	/// <summary>
	/// Expects its logical Parent to be a LanneliaTimeLineControl, and several handlers cast it
	/// without checking. The visual ancestors are searched separately for the timeline list and the
	/// ruler. Drawing and hit-testing go through the template part named TimeLineBarCanvas.
	/// </summary>
	public class LanneliaTimeLineBarControl : Button, IDisposable
	{
		/// <summary>
		/// Reference instant for the tooltip readouts. Each displayed second value is (time − this)
		/// in milliseconds divided by 1000, so a start 1500 ms after it shows as 1.5.
		/// </summary>
		private static readonly DateTime currentDate;

		/// <summary>
		/// Fixed pixel width of a media bar. GetEndTime turns it into a duration, so a media bar's
		/// length follows UnitSize and ViewLevel rather than its EndTime.
		/// </summary>
		private static readonly int mediaTypeWidth;
		/// <summary>
		/// Subtracted from ActualHeight in DrawTimeLineBar. If the remainder is zero or less, an
		/// empty Path is drawn.
		/// </summary>
		private static readonly int heightMargin;
		/// <summary>
		/// Width of the indefinite icon. DrawTimeLineBar ends the bar half of this (7, in integer
		/// arithmetic) short, and DrawBackground places the icon so its right edge meets
		/// totalWidth.
		/// </summary>
		private static readonly int imageWidth;
		/// <summary>
		/// Lower bound on the drawn width of an indefinite bar. DrawBackground applies it even when
		/// the viewport edge lies to the left of the bar.
		/// </summary>
		private static readonly int indefiniteMinWidth;

		/// <summary>
		/// Template part TimeLineBarCanvas. DrawBackground keeps the bar shape or media image at
		/// child 0 and the indefinite icon at child 1, and the recolor-only path depends on that
		/// order. It is null before OnApplyTemplate and after Dispose, and then nothing is drawn.
		/// </summary>
		private Canvas _gridCanvas;

		/// <summary>
		/// Created once in the constructor and reused for every hover and drag readout. Dispose
		/// sets it to null, and only OnMouseEnter checks it for null.
		/// </summary>
		private ExtendToolTip _tooltip;

		// 글자 딜레이를 지원하기 위해 만듬.
		internal bool IsTextDelayControl;
		/// <summary>
		/// Zero for the row's first bar. A bar with a nonzero number gets a transparent border and
		/// fill (a text-delay control is white instead) and draws no repeat ticks. When such a bar
		/// is not a text-delay control and its left edge is dragged, the readout is labelled as an
		/// end time.
		/// </summary>
		internal uint TimelineBarNumber;
		// 글자 딜레이 인 경우 타입
		internal uint TextDelayType;
		// 글자 딜레이 시간 저장
		internal DateTime? TextDelayStartTime;
		/// <summary>
		/// Together with TextDelayStartTime, overrides what GetRealStartTime and GetRealEndTime
		/// report. Dispose clears both, and MoveMe keeps the delay start the same distance before
		/// StartTime.
		/// </summary>
		internal DateTime? TextDelayEndTime;

		#region DEPENDENCY PROPERTY
		/// <summary>
		/// 이펙트의 무한 지속 여부를 나타내는 DP
		/// </summary>
		public static readonly DependencyProperty IsIndefiniteTimeProperty;
		/// <summary>
		/// Registered without a change callback, so setting it does not re-place the bar.
		/// DrawBackground must run before the indefinite icon appears or the bar reaches the
		/// viewport edge.
		/// </summary>
		public bool IsIndefiniteTime
		{
			get { return (bool)GetValue(IsIndefiniteTimeProperty); }
			set { SetValue(IsIndefiniteTimeProperty, value); }
		}

		/// <summary>
		/// 이펙트의 마우스 클릭 시 재생 여부를 나타내는 DP
		/// </summary>
		public static readonly DependencyProperty IsNextClickProperty;
		/// <summary>
		/// Read directly in OnMouseMove. When true, the hover tooltip shows the next-click label,
		/// which takes precedence over IsNextSlide and over the media and start-end labels.
		/// </summary>
		public bool IsNextClick
		{
			get { return (bool)GetValue(IsNextClickProperty); }
			set { SetValue(IsNextClickProperty, value); }
		}

		/// <summary>
		/// 이펙트의 마우스 슬라이드 시 재생 여부를 나타내는 DP
		/// </summary>
		public static readonly DependencyProperty IsNextSlideProperty;
		/// <summary>
		/// Checked only when IsNextClick is false. It only chooses the hover tooltip label and has
		/// no effect on layout.
		/// </summary>
		public bool IsNextSlide
		{
			get { return (bool)GetValue(IsNextSlideProperty); }
			set { SetValue(IsNextSlideProperty, value); }
		}

		/// <summary>
		/// 이펙트의 반복 지속 여부를 나타내는 DP
		/// </summary>
		public static readonly DependencyProperty IsIndefiniteRepeatCountProperty;
		/// <summary>
		/// When true, GetEndTime (unless asked for the original end) stretches the end to the
		/// viewport's right edge, and MoveEndTime ignores resizing. DrawBackground also treats the
		/// bar as both repeating and indefinite.
		/// </summary>
		public bool IsIndefiniteRepeatCount
		{
			get { return (bool)GetValue(IsIndefiniteRepeatCountProperty); }
			set { SetValue(IsIndefiniteRepeatCountProperty, value); }
		}

		/// <summary>
		/// 타임라인바의 모양을 통해 FX,트리거,미디어 구분
		/// </summary>
		public ButtonIconType BtnIconType { get; set; }

		/// <summary>
		/// 타임라인 유닛 사이즈 DP
		/// </summary>
		public static readonly DependencyProperty UnitSizeProperty;
		/// <summary>
		/// Pixels per time unit of ViewLevel; at the Milliseconds level one unit is 100 ms. With
		/// the default 5, a 1 s span is 1000 / 100 * 5 = 50 px. ConvertDistanceToTime divides by
		/// this value.
		/// </summary>
		public double UnitSize
		{
			get { return (double)GetValue(UnitSizeProperty); }
			set { SetValue(UnitSizeProperty, value); }
		}

		/// <summary>
		/// 타임라인 단위 DP
		/// </summary>
		public static readonly DependencyProperty ViewLevelProperty;
		/// <summary>
		/// Chooses the unit that UnitSize measures, and changing it re-places the bar through
		/// OnTimeValueChanged. For a value outside the listed cases, ConvertTimeToDistance returns
		/// UnitSize itself and ConvertDistanceToTime returns zero.
		/// </summary>
		public TimeLineViewLevel ViewLevel
		{
			get { return (TimeLineViewLevel)GetValue(ViewLevelProperty); }
			set { SetValue(ViewLevelProperty, value); }
		}

		/// <summary>
		/// 타임라인 전체 기준 시작 시간 DP
		/// </summary>
		public static readonly DependencyProperty TimeLineStartTimeProperty;
		/// <summary>
		/// Time at x = 0 of the canvas, from which CalculateLeftPosition measures StartTime.
		/// GetPlacementInfo treats the default, DateTime.MinValue, as not yet placed.
		/// </summary>
		public DateTime TimeLineStartTime
		{
			get { return (DateTime)GetValue(TimeLineStartTimeProperty); }
			set { SetValue(TimeLineStartTimeProperty, value); }
		}

		/// <summary>
		/// 애니메이션 사작 시간 DP
		/// </summary>
		public static readonly DependencyProperty StartTimeProperty;
		/// <summary>
		/// With the defaults (both this and TimeLineStartTime are DateTime.MinValue), the bar sits
		/// at left 0.
		/// </summary>
		public DateTime StartTime
		{
			get { return (DateTime)GetValue(StartTimeProperty); }
			set { SetValue(StartTimeProperty, value); }
		}

		/// <summary>
		/// 애니메이션 종료 시간 DP
		/// </summary>
		public static readonly DependencyProperty EndTimeProperty;
		/// <summary>
		/// The default is five minutes after DateTime.MinValue. At the default Milliseconds level
		/// and UnitSize, that gives a bar width of 300000 ms / 100 * 5 = 15000 px.
		/// </summary>
		public DateTime EndTime
		{
			get { return (DateTime)GetValue(EndTimeProperty); }
			set { SetValue(EndTimeProperty, value); }
		}

		/// <summary>
		/// 텍스트 딜레이 시간 DP
		/// </summary>
		public static readonly DependencyProperty TextDelayProperty;
		/// <summary>
		/// In milliseconds; MoveEndTime writes the bar's new duration here for a text-delay
		/// control. A nonzero value together with a nonzero TextDelayType marks a text-delay line,
		/// which changes the right cap and the first repeat tick in DrawTimeLineBar.
		/// </summary>
		public uint TextDelay
		{
			get { return (uint)GetValue(TextDelayProperty); }
			set { SetValue(TextDelayProperty, value); }
		}

		/// <summary>
		/// 이펙트 반복 횟수
		/// </summary>
		public uint RepeatCount { get; set; }

		/// <summary>
		/// 타임라인 스트레치모드에 진입할 수 있는 마우스 좌표와 left,right의 threshold
		/// </summary>
		public static readonly DependencyProperty EditBorderThresholdProperty;
		/// <summary>
		/// Pixel width of the grab zone at each edge of the bar, used by GetClickAction. CanDelta
		/// also refuses to shrink a bar that is not a text-delay control to this width or below.
		/// </summary>
		public double EditBorderThreshold
		{
			get { return (double)GetValue(EditBorderThresholdProperty); }
			set { SetValue(EditBorderThresholdProperty, value); }
		}
		#endregion

		#region STATIC INIT
		/// <summary>
		/// CLASS CONSTRUCTORS
		/// Metadata about the Button class.
		/// </summary>
		static LanneliaTimeLineBarControl()
		{
			currentDate = new DateTime(2016, 1, 1, 0, 0, 0);
			mediaTypeWidth = 10;
			heightMargin = 10;
			imageWidth = 14;
			indefiniteMinWidth = 16;

			// These flags default to false and have no change callback. Their effects appear only
			// when the handlers or DrawBackground read them.
			IsIndefiniteTimeProperty = DependencyProperty.Register("IsIndefiniteTime", typeof(bool), typeof(LanneliaTimeLineBarControl), new UIPropertyMetadata(false));
			IsNextClickProperty = DependencyProperty.Register("IsNextClick", typeof(bool), typeof(LanneliaTimeLineBarControl), new UIPropertyMetadata(false));
			IsNextSlideProperty = DependencyProperty.Register("IsNextSlide", typeof(bool), typeof(LanneliaTimeLineBarControl), new UIPropertyMetadata(false));

			IsIndefiniteRepeatCountProperty = DependencyProperty.Register("IsIndefiniteRepeatCount", typeof(bool), typeof(LanneliaTimeLineBarControl), new UIPropertyMetadata(false));
			// Only the layout properties from here down get OnTimeValueChanged, which re-places
			// the bar.
			UnitSizeProperty = DependencyProperty.Register("UnitSize", typeof(double), typeof(LanneliaTimeLineBarControl), new UIPropertyMetadata(5.0, OnTimeValueChanged));
			ViewLevelProperty = DependencyProperty.Register("ViewLevel", typeof(TimeLineViewLevel), typeof(LanneliaTimeLineBarControl), new UIPropertyMetadata(TimeLineViewLevel.Milliseconds, OnTimeValueChanged));
			TimeLineStartTimeProperty = DependencyProperty.Register("TimeLineStartTime", typeof(DateTime), typeof(LanneliaTimeLineBarControl), new UIPropertyMetadata(DateTime.MinValue, OnTimeValueChanged));
			StartTimeProperty = DependencyProperty.Register("StartTime", typeof(DateTime), typeof(LanneliaTimeLineBarControl), new UIPropertyMetadata(DateTime.MinValue, OnTimeValueChanged));
			EndTimeProperty = DependencyProperty.Register("EndTime", typeof(DateTime), typeof(LanneliaTimeLineBarControl), new UIPropertyMetadata(DateTime.MinValue.AddMinutes(5.0), OnTimeValueChanged));
			TextDelayProperty = DependencyProperty.Register("TextDelay", typeof(uint), typeof(LanneliaTimeLineBarControl), new UIPropertyMetadata((uint)0, OnTimeValueChanged));
			EditBorderThresholdProperty = DependencyProperty.Register("EditBorderThreshold", typeof(double), typeof(LanneliaTimeLineBarControl), new UIPropertyMetadata(4.0, OnTimeValueChanged));

			// Makes the control look up a style keyed by its own type. That style's template must
			// supply the TimeLineBarCanvas part.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaTimeLineBarControl), new FrameworkPropertyMetadata(typeof(LanneliaTimeLineBarControl)));

			// ShowDuration is in milliseconds, so a tooltip can stay up for about 2.8 hours
			// (10,000,000 ms) instead of timing out during a long hover or drag.
			ToolTipService.ShowDurationProperty.OverrideMetadata(typeof(LanneliaTimeLineBarControl), new FrameworkPropertyMetadata(10000000));
		}
		#endregion

		public LanneliaTimeLineBarControl()
		{
			_tooltip = new ExtendToolTip();
			// Starts below the bar. OnMouseMove switches it above while dragging and back below
			// while hovering.
			_tooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
			this.ToolTip = _tooltip;
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate ();

			// If the part is missing or is not a Canvas, _gridCanvas stays null and DrawBackground
			// draws nothing.
			_gridCanvas = GetTemplateChild("TimeLineBarCanvas") as Canvas;
			if (_gridCanvas != null)
			{
				// A Transparent background, unlike no background, makes the whole canvas area
				// hit-testable. The pointer over empty parts of the bar therefore still reaches
				// the button.
				_gridCanvas.Background = Brushes.Transparent;
			}
		}

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
		}
		#endregion

		// for dispose
		private bool disposed = false;
		protected virtual void Dispose(bool disposing)
		{
			// Repeat calls return at once.
			if (this.disposed)
			{
				return;
			}

			if (disposing)
			{
				_gridCanvas = null;
				_tooltip.Dispose();
				_tooltip = null;

				// After these are cleared, GetRealStartTime and GetRealEndTime fall back to
				// StartTime and GetEndTime.
				if (TextDelayStartTime.HasValue)
				{
					TextDelayStartTime = null;
				}

				if (TextDelayEndTime.HasValue)
				{
					TextDelayEndTime = null;
				}
			}

			this.disposed = true;
		}

		/// <summary>
		/// Unlike GetEndTime, applies no media or indefinite adjustment.
		/// </summary>
		public DateTime GetStartTime()
		{
			return this.StartTime;
		}

		/// <summary>
		/// Three cases. A media bar ends a fixed 10 px after StartTime, which is 200 ms at 5 px per
		/// 100 ms. With IsIndefiniteRepeatCount set and original false, the end is StartTime plus
		/// the time that the viewport's right edge represents. Otherwise the end is EndTime.
		/// Passing original true skips only the indefinite case; MoveMe and the repeat-tick spacing
		/// use that to get the stored duration.
		/// </summary>
		public DateTime GetEndTime(bool original = false)
		{
			if (IsMediaType())
			{
				TimeSpan duration = ConvertDistanceToTime(mediaTypeWidth);
				return this.StartTime.Add(duration);
			}
			else if ((original == false) && (this.IsIndefiniteRepeatCount))
			{
				// This is a direct cast, so it throws if Parent is set but is not a
				// LanneliaTimeLineControl. A null Parent falls back to EndTime.
				LanneliaTimeLineControl control = (LanneliaTimeLineControl)this.Parent;
				if ((control == null) || (control.GetParentScrollViewer() == null))
				{
					return this.EndTime;
				}

				// Example: a viewport 600 px wide scrolled by 200 gives 800 px, which at 5 px per
				// 100 ms is 16 s added to StartTime.
				double totalWidth = control.GetParentScrollViewer().ViewportWidth + control.GetParentScrollViewer().HorizontalOffset;
				TimeSpan duration = ConvertDistanceToTime(totalWidth);

				DateTime startTime = GetStartTime();
				return startTime.Add(duration);
			}
			else
			{
				return this.EndTime;
			}
		}

		/// <summary>
		/// Text-delay bars report TextDelayStartTime when it is set. The hover tooltip uses these
		/// real times, while layout uses StartTime.
		/// </summary>
		public DateTime GetRealStartTime()
		{
			if (this.TextDelayStartTime != null)
			{
				return this.TextDelayStartTime.Value;
			}

			return this.GetStartTime();
		}

		/// <summary>
		/// Falls back to GetEndTime with original false, so an indefinitely repeating bar reports
		/// the end taken from the viewport.
		/// </summary>
		public DateTime GetRealEndTime()
		{
			if (this.TextDelayEndTime != null)
			{
				return this.TextDelayEndTime.Value;
			}

			return this.GetEndTime();
		}

		/// <summary>
		/// Walks visual ancestors outward and stops at the first element named exactly
		/// TimelineControl_Panel. Returns null if there is no such element, or if that element is
		/// not a StackPanel. Ancestors that are not FrameworkElements are passed over because they
		/// have no Name.
		/// </summary>
		public StackPanel GetParentStackPanel()
		{
			DependencyObject parentDependency = VisualTreeHelper.GetParent(this);
			for (; parentDependency != null; parentDependency = VisualTreeHelper.GetParent(parentDependency))
			{
				string parentName = "";
				FrameworkElement parentItem = parentDependency as FrameworkElement;
				if (parentItem != null)
				{
					parentName = parentItem.Name;
				}

				if (string.Compare(parentName, "TimelineControl_Panel") == 0)
				{
					return parentDependency as StackPanel;
				}
			}

			return null;
		}

		/// <summary>
		/// Climbs only through FrameworkElement ancestors. The first ancestor that is not a
		/// FrameworkElement ends the search, just as the root does.
		/// </summary>
		private LanneliaAnimationTimelineRuler GetRuler()
		{
			FrameworkElement parentItem = VisualTreeHelper.GetParent(this) as FrameworkElement;
			while (parentItem != null)
			{
				if (parentItem is LanneliaAnimationTimelineListImpl)
				{
					break;
				}

				parentItem = VisualTreeHelper.GetParent(parentItem) as FrameworkElement;
			}

			LanneliaAnimationTimelineListImpl list = parentItem as LanneliaAnimationTimelineListImpl;
			// Throws NullReferenceException if no LanneliaAnimationTimelineListImpl is among the
			// visual ancestors.
			return list.GetRuler();
		}

		/// <summary>
		/// Same walk as GetRuler, but it returns null instead of dereferencing, so callers check
		/// the result before use.
		/// </summary>
		private LanneliaAnimationTimelineListImpl GetTimelineList()
		{
			FrameworkElement parentItem = VisualTreeHelper.GetParent(this) as FrameworkElement;
			while (parentItem != null)
			{
				if (parentItem is LanneliaAnimationTimelineListImpl)
				{
					break;
				}

				parentItem = VisualTreeHelper.GetParent(parentItem) as FrameworkElement;
			}

			return parentItem as LanneliaAnimationTimelineListImpl;
		}

		/// <summary>
		/// Opens or closes the shared tooltip from outside without changing its content or offset.
		/// </summary>
		public void SetTooltipIsOpen(bool isOpen)
		{
			_tooltip.IsOpen = isOpen;
		}

		/// <summary>
		/// Acts only under a LanneliaTimeLineControl parent. It fills the tooltip with the start
		/// and end seconds and clamps the tooltip's x offset into the visible part of the scroll
		/// viewer. It also puts both this bar and the row's first bar into Hover; the first bar is
		/// only recolored (isRedraw false), so hovering any bar in a row highlights the row's main
		/// bar.
		/// </summary>
		protected override void OnMouseEnter(MouseEventArgs e)
		{
			string displayText;

			if (this.Parent is LanneliaTimeLineControl)
			{
				LanneliaTimeLineControl control = this.Parent as LanneliaTimeLineControl;

				// set tool tip
				if (_tooltip != null)
				{
					displayText = "";
					TimeSpan startSpan = GetRealStartTime() - currentDate;
					TimeSpan duration = GetRealEndTime() - GetRealStartTime();

					// Example: a start 1500 ms after the reference and an end at 4000 ms give 1.5
					// and 4 as the two format arguments.
					double totalSeconds = startSpan.TotalMilliseconds / 1000.0;
					double endSeconds = totalSeconds + (duration.TotalMilliseconds / 1000.0);

					string result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_StartEndTime", Talretec.Controls.ContainerType.Word);
					// A missing or empty format string leaves the tooltip text empty instead of
					// calling string.Format.
					if (string.IsNullOrEmpty(result) == false)
					{
						displayText = string.Format(result, totalSeconds, endSeconds);
					}

					_tooltip.Content = displayText;
					this._tooltip.PlacementTarget = this;
					this._tooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
					this._tooltip.HorizontalOffset = GetCurrentOffset(e.GetPosition(control), MeasureString(displayText));
					// StaysOpen keeps the tooltip up until OnMouseLeave closes it.
					_tooltip.StaysOpen = true;
					_tooltip.IsOpen = true;
				}

				// Set before base.OnMouseEnter runs, so the base Button handles this entry in
				// Hover mode, in which a Button raises Click on mouse entry. The mode also selects
				// the hover colors.
				this.ClickMode = ClickMode.Hover;
				LanneliaTimeLineBarControl barControl = control.GetFirstTimeLineBar();
				barControl.ClickMode = ClickMode.Hover;
				barControl.DrawBackground(false, false);
			}
		
			base.OnMouseEnter(e);
		}

		/// <summary>
		/// Rebuilds the tooltip on every move. With the left button pressed, it describes the drag
		/// in progress, chooses a label by GetClickAction and places the tooltip above the bar.
		/// Otherwise it shows the hover readout below the bar. Finally it asks the timeline list
		/// for one cursor code on either edge and another elsewhere.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			string displayText = "";
			TimeSpan startSpan;
			double totalSeconds;
			double endSeconds;
			System.Windows.Controls.Primitives.PlacementMode placement;

			LanneliaTimeLineControl control = this.Parent as LanneliaTimeLineControl;

			if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
			{
				// While dragging, the times come from StartTime and GetEndTime rather than the
				// text-delay overrides, so the readout tracks the value being edited.
				startSpan = this.GetStartTime() - currentDate;
				TimeSpan duration = this.GetEndTime() - this.GetStartTime();

				totalSeconds = startSpan.TotalMilliseconds / 1000.0;
				endSeconds = totalSeconds + (duration.TotalMilliseconds / 1000.0);

				placement = System.Windows.Controls.Primitives.PlacementMode.Top;
				TimeLineAction action = this.GetClickAction();
				switch (action)
				{
					// Dragging the right edge shows the end seconds. The word and character labels
					// (TextDelayType 1 and 2) apply only to bars that are not text-delay controls
					// themselves.
					case TimeLineAction.StretchEnd:
						string result;
						if (IsTextDelayControl)
						{
							result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_EndTime", Talretec.Controls.ContainerType.Word);
						}
						else
						{
							switch (TextDelayType)
							{
								case 1:
									result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_TextDelayWord", Talretec.Controls.ContainerType.Word);
									break;
								case 2:
									result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_TextDelayChar", Talretec.Controls.ContainerType.Word);
									break;
								default:
									result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_EndTime", Talretec.Controls.ContainerType.Word);
									break;
							}
						}

						if (string.IsNullOrEmpty(result) == false)
						{
							displayText = string.Format(result, endSeconds);
						}

						break;
					// Dragging the left edge shows the start seconds. For a text-delay control the
					// label follows TextDelayType, with the object-level start label as the
					// fallback.
					case TimeLineAction.StretchStart:
						if (IsTextDelayControl)
						{
							// 텍스트 효과 조정 시에는 하나의 효과만 조정 가능 - 기존 텍스트 효과 여러개인 것 방지
							switch (TextDelayType)
							{
								case 1:	// 단어
									result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_TextDelayWord", Talretec.Controls.ContainerType.Word);
									break;
								case 2:	// 글자
									result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_TextDelayChar", Talretec.Controls.ContainerType.Word);
									break;
								default:	// 개체 단위
									result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_StartTime", Talretec.Controls.ContainerType.Word);
									break;
							}
						}
						else
						{
							if (TimelineBarNumber > 0)
							{
								// 트리거 설정 시 시작 시간이 애니메이션 효과 끝나는 시간이 됨
								result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_EndTime", Talretec.Controls.ContainerType.Word);
							}
							else
							{
								result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_StartTime", Talretec.Controls.ContainerType.Word);
							}
						}

						if (string.IsNullOrEmpty(result) == false)
						{
							displayText = string.Format(result, totalSeconds);
						}
						
						break;
					// Move shows the start. A text-delay control shows its real start, which is
					// TextDelayStartTime when set.
					default:
						result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_StartTime", Talretec.Controls.ContainerType.Word);
						if (IsTextDelayControl)
						{
							startSpan = this.GetRealStartTime() - currentDate;
							totalSeconds = startSpan.TotalMilliseconds / 1000.0;
						}

						if (string.IsNullOrEmpty(result) == false)
						{
							displayText = string.Format(result, totalSeconds);
						}

						break;
				}

				// An indefinite bar's drawn width depends on its left position and on the
				// viewport, so it is rebuilt on every drag move.
				var isRedraw = this.IsIndefiniteTime || this.IsIndefiniteRepeatCount;
				if (isRedraw)
				{
					this.DrawBackground(true, false);
				}
				
			}
			else
			{
				// The hover readout uses the real times, so text-delay bars show their own span.
				startSpan = GetRealStartTime() - currentDate;
				TimeSpan duration = GetRealEndTime() - GetRealStartTime();

				totalSeconds = startSpan.TotalMilliseconds / 1000.0;
				endSeconds = totalSeconds + (duration.TotalMilliseconds / 1000.0);

				var isNextClick = (bool)this.GetValue(IsNextClickProperty);
				var isNextSlide = (bool)this.GetValue(IsNextSlideProperty);

				placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
				// Label priority is next click, then next slide, then media (start only), then
				// start and end.
				if (isNextClick)
				{
					string result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_NextClick", Talretec.Controls.ContainerType.Word);
					if (string.IsNullOrEmpty(result) == false)
					{
						displayText = string.Format(result, totalSeconds);
					}
				}
				else if (isNextSlide)
				{
					string result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_NextSlide", Talretec.Controls.ContainerType.Word);
					if (string.IsNullOrEmpty(result) == false)
					{
						displayText = string.Format(result, totalSeconds);
					}
				}
				else if (IsMediaType())
				{
					string result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_StartTime", Talretec.Controls.ContainerType.Word);
					if (string.IsNullOrEmpty(result) == false)
					{
						displayText = string.Format(result, totalSeconds);
					}
				}
				else
				{
					string result = LanneliaControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_StartEndTime", Talretec.Controls.ContainerType.Word);
					if (string.IsNullOrEmpty(result) == false)
					{
						displayText = string.Format(result, totalSeconds, endSeconds);
					}
				}
			}
			
			// Unlike OnMouseEnter, this leaves StaysOpen as it was.
			_tooltip.Content = displayText;
			this._tooltip.Placement = placement;
			this._tooltip.HorizontalOffset = this.GetCurrentOffset(e.GetPosition(control), MeasureString(displayText));
			_tooltip.IsOpen = true;

			var timelist = GetTimelineList();
			if (timelist != null)
			{
				// GetClickAction reads the live pointer position, so the cursor follows the zone
				// the pointer is in now.
				TimeLineAction action = this.GetClickAction();
				switch (action)
				{
					case TimeLineAction.StretchStart:
					case TimeLineAction.StretchEnd:
						timelist.SetCursor(4);
						break;
					default:
						timelist.SetCursor(5);
						break;
				}
			}
		}

		/// <summary>
		/// Closes the tooltip and returns this bar and the row's first bar to Release mode. The
		/// first bar is recolored, not rebuilt.
		/// </summary>
		protected override void OnMouseLeave(MouseEventArgs e)
		{
			_tooltip.IsOpen = false;

			this.ClickMode = ClickMode.Release;
			if (this.Parent is LanneliaTimeLineControl)
			{		
				LanneliaTimeLineControl control = this.Parent as LanneliaTimeLineControl;
				LanneliaTimeLineBarControl barControl = control.GetFirstTimeLineBar();
				barControl.ClickMode = ClickMode.Release;
				barControl.DrawBackground(false, false);
			}

			base.OnMouseLeave(e);
		}

		/// <summary>
		/// A double click (ClickCount of 2 or more) asks the list's notifier to open a dialog with
		/// code 2 and leaves the press state alone. A single click presses this bar and the row's
		/// first bar. In both cases the row's list item becomes the selected item in the timeline
		/// list.
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			if (e.ClickCount >= 2)
			{
				var timelist = GetTimelineList();
				if (timelist != null)
				{
					var notifier = timelist.GetNotifier();
					if (notifier != null)
					{
						notifier.Notify_PopUp_Dialog(2u);
					}
				}
			}
			else
			{
				// In Press mode the base Button raises Click on the press instead of on the
				// release.
				this.ClickMode = ClickMode.Press;
				// Assumes Parent is a LanneliaTimeLineControl. A bar under any other parent throws
				// here.
				LanneliaTimeLineBarControl barControl = (this.Parent as LanneliaTimeLineControl).GetFirstTimeLineBar();
				barControl.ClickMode = ClickMode.Press;
				barControl.DrawBackground(false, false);
			}

			if (this.Parent is LanneliaTimeLineControl)
			{
				LanneliaTimeLineControl control = this.Parent as LanneliaTimeLineControl;
				LanneliaAnimationTimelineListItem item = control.GetParentTimelineListItem();
				var timelist = GetTimelineList();
				if (timelist != null)
				{
					timelist.SelectCurrentItem(item);
				}
			}

			// The row's scroll offset is read before the base Button handling and written back
			// after it, which undoes any scroll that handling causes. Without a
			// LanneliaTimeLineControl parent, the base handler is not called at all.
			var control2 = this.Parent as LanneliaTimeLineControl;
			if (control2 != null)
			{
				var oldscroll = control2.GetMyScrollOffset();
				base.OnMouseLeftButtonDown(e);
				control2.SetMyScrollOffset(oldscroll);
			}

		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			// A single-click release returns to Hover and fully rebuilds the first bar (isRedraw
			// true), so a width changed by the drag gets drawn. The release after a double click
			// skips this.
			if (e.ClickCount < 2)
			{
				this.ClickMode = ClickMode.Hover;
				LanneliaTimeLineBarControl barControl = (this.Parent as LanneliaTimeLineControl).GetFirstTimeLineBar();
				barControl.ClickMode = ClickMode.Hover;
				barControl.DrawBackground(true, false);
			}

			base.OnMouseLeftButtonUp(e);
		}

		/// <summary>
		/// Shared change callback for the layout properties. It re-places the bar but does not
		/// redraw its shape.
		/// </summary>
		private static void OnTimeValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			LanneliaTimeLineBarControl item = d as LanneliaTimeLineBarControl;
			if (item != null)
			{
				item.PlaceOnCanvas();
			}
		}

		#region PUBLIC メソッド
		/// <summary>
		/// Writes Width only when the computed width is positive, and Canvas.Left only when the
		/// start is not before TimeLineStartTime; otherwise the previous value stays. Example: at
		/// the Milliseconds level and UnitSize 5, a 1 s bar starting 2 s after TimeLineStartTime
		/// gets left 100 px and width 50 px. It does not call DrawBackground.
		/// </summary>
		internal void PlaceOnCanvas()
		{
			// 폭에 대한 계산
			double width = this.CalculateWidth();
			if (width > 0)
			{
				this.Width = width;
			}

			// 시작 위치에 대한 계산
			double distance = this.CalculateLeftPosition();
			if (distance >= 0)
			{
				Canvas.SetLeft(this, distance);
			}
		}

		/// <summary>
		/// Returns NaN until PlaceOnCanvas, MoveMe or OnMe has set Canvas.Left.
		/// </summary>
		public double GetLeft()
		{
			
			return Canvas.GetLeft(this);
		}

		/// <summary>
		/// This class writes only Canvas.Left, so this returns NaN unless Canvas.Right is set
		/// elsewhere.
		/// </summary>
		public double GetRight()
		{
			return Canvas.GetRight(this);
		}

		/// <summary>
		/// Pixel width of the span from StartTime to GetEndTime(original). Any exception, such as
		/// the Parent cast in GetEndTime failing or a date going out of range, yields 0, which
		/// PlaceOnCanvas treats as "keep the old width". A negative span gives a negative width,
		/// which is ignored there too.
		/// </summary>
		internal double CalculateWidth(bool original = false)
		{
			try
			{
				DateTime startTime = this.GetStartTime();
				DateTime endTime = this.GetEndTime(original);
				TimeSpan duration = endTime.Subtract(startTime);

				return ConvertTimeToDistance(duration);
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Negative when StartTime comes before TimeLineStartTime. PlaceOnCanvas then leaves
		/// Canvas.Left alone.
		/// </summary>
		public double CalculateLeftPosition()
		{
			DateTime startTime = this.GetStartTime();
			DateTime baseTime = (DateTime)this.GetValue(TimeLineStartTimeProperty);
			TimeSpan duration = startTime.Subtract(baseTime);

			return ConvertTimeToDistance(duration);
		}
		#endregion

		/// <summary>
		/// Clamps the pointer's x, taken in the row's coordinates, so that a tooltip of the given
		/// width stays inside the visible scroll range. It then subtracts the bar's left, because
		/// the offset applies relative to the bar. Example: HorizontalOffset 100, ViewportWidth 500
		/// and a tooltip 80 wide give a range of 100 to 520; a pointer at 50 becomes 100, and with
		/// the bar at left 200 the result is -100. If the tooltip is wider than the viewport, the
		/// upper bound wins because it is applied last.
		/// </summary>
		public double GetCurrentOffset(Point pt, double tooltipWidth)
		{
			double result = 0;

			LanneliaTimeLineControl mycontrol = (LanneliaTimeLineControl)this.Parent;
			double cur_pos = mycontrol.GetParentScrollViewer().HorizontalOffset;
			double cur_end_pos = mycontrol.GetParentScrollViewer().ViewportWidth + mycontrol.GetParentScrollViewer().HorizontalOffset - tooltipWidth;

			result = (double)pt.X;
			if (pt.X < cur_pos)
			{
				result = cur_pos;
			}

			if (pt.X > cur_end_pos)
			{
				result = cur_end_pos;
			}

			result -= CalculateLeftPosition();
			return result;
		}

		/// <summary>
		/// Measures the text in the control's own font, so that GetCurrentOffset can keep the whole
		/// tooltip inside the viewport.
		/// </summary>
		private double MeasureString(string candidate)
		{
			var formattedText = new FormattedText(
				candidate,
				System.Globalization.CultureInfo.CurrentUICulture,
				FlowDirection.LeftToRight,
				new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch),
				this.FontSize,
				Brushes.Black);

			return formattedText.Width;
		}

		internal void OnMe()
		{
			double left = Canvas.GetLeft(this);
			Canvas.SetLeft(this, left);
		}

		/// <summary>
		/// Resizes from the right edge by delta pixels, then derives EndTime from the new width.
		/// Example: at the Milliseconds level and UnitSize 5, width 40 plus 10 gives 1000 ms, so
		/// EndTime becomes StartTime plus 1 s and a text-delay control's TextDelay becomes 1000.
		/// Setting EndTime fires OnTimeValueChanged, which recomputes Width from the times, so the
		/// width snaps to whole milliseconds. Indefinitely repeating bars are left unchanged.
		/// </summary>
		internal void MoveEndTime(double delta)
		{
			var isindefiniteRepeat = IsIndefiniteRepeatCount;
			if (isindefiniteRepeat)
			{
				return;
			}

			this.Width += delta;

			DateTime startTime = this.GetStartTime();
			TimeSpan offset = ConvertDistanceToTime(this.Width);
			EndTime = startTime.Add(offset);

			if (IsTextDelayControl)
			{
				TextDelay = (uint)offset.TotalMilliseconds;
			}

			DrawBackground(true, false);
		}

		/// <summary>
		/// Moves only the left edge. The new left, clamped at 0, becomes StartTime while EndTime
		/// stays, so OnTimeValueChanged narrows or widens the bar by the same amount and updates
		/// Canvas.Left itself. CanDelta is not consulted here.
		/// </summary>
		internal void MoveStartTime(double delta)
		{
			double left = Canvas.GetLeft(this);
			left += delta;

			if (left < 0)
			{
				left = 0;
			}

			TimeSpan offset = ConvertDistanceToTime(left);
			DateTime baseTime = TimeLineStartTime;
			StartTime = baseTime.Add(offset);

			DrawBackground(true, false);
		}

		/// <summary>
		/// Works out a total width for bars that repeat or run indefinitely. With isRedraw it
		/// rebuilds the canvas children; without it, it only recolors the existing ones for the
		/// current ClickMode. isPlaying forces the pressed colors and images. A positive newWidth
		/// is a right-edge x in the row that replaces the viewport edge for indefinite bars.
		/// Nothing happens unless the logical Parent is a LanneliaTimeLineControl.
		/// </summary>
		internal void DrawBackground(bool isRedraw, bool isPlaying, double newWidth = 0)
		{
			double totalWidth = 0;
			// A RepeatCount of 0 or 1 both mean no repeat.
			bool isRepeat = RepeatCount > 1;
			bool isRepeatControl = TimelineBarNumber != 0;
			bool isRepeatMultyControl = isRepeat && !isRepeatControl;
			bool isIndefinte = IsIndefiniteTime || IsIndefiniteRepeatCount;

			LanneliaTimeLineControl parentControl = this.Parent as LanneliaTimeLineControl;
			if (parentControl == null)
			{
				return;
			}

			// The row's bar at index 1 is the one checked for being a text-delay control, and its
			// width is added once per repeat.
			LanneliaTimeLineBarControl textDelayBarControl = parentControl.GetTimeLineBarControlAt(1);
			if (isRepeatMultyControl)
			{
				// Example: width 40 and RepeatCount 3 give 120, and a text-delay bar of width 20
				// adds 60, for 180. A NaN Width (not yet set) falls back to ActualWidth.
				totalWidth = (double.IsNaN(this.Width) ? this.ActualWidth : this.Width) * RepeatCount;
				if (textDelayBarControl != null && textDelayBarControl.IsTextDelayControl)
				{
					totalWidth += (double.IsNaN(textDelayBarControl.Width) ? textDelayBarControl.ActualWidth : textDelayBarControl.Width) * RepeatCount;
				}
			}

			// An indefinite bar reaches the given or visible right edge. For example, a viewport
			// of 600 scrolled by 200, with the bar at left 300, gives 500. When computed, this
			// replaces the repeat total, and either way a value of 16 or less becomes 16.
			if (isIndefinte)
			{
				if (newWidth > 0)
				{
					totalWidth = newWidth - CalculateLeftPosition();
				}
				else if (parentControl.GetParentScrollViewer() != null)
				{
					totalWidth = parentControl.GetParentScrollViewer().ViewportWidth + parentControl.GetParentScrollViewer().HorizontalOffset - CalculateLeftPosition();
				}

				if (totalWidth <= indefiniteMinWidth)
				{
					totalWidth = indefiniteMinWidth;
				}
			}

			if (_gridCanvas != null)
			{
				if (isRedraw)
				{
					_gridCanvas.Children.Clear();

					// A media bar is just its play image, at child 0.
					if (IsMediaType())
					{
						Image image = new Image();
						image.Source = GetMediaImage(isPlaying).Source;
						Canvas.SetTop(image, -1);
						Canvas.SetLeft(image, 1);
						_gridCanvas.Children.Add(image);
					}
					else
					{
						// The bar shape goes first, at child 0, and then the indefinite icon, at
						// child 1. The recolor branch below relies on this order.
						_gridCanvas.Children.Add(DrawTimeLineBar(IsTextDelayControl, isRepeat || IsIndefiniteRepeatCount, isRepeatControl, isIndefinte, isPlaying, totalWidth));

						if (isIndefinte)
						{
							Image image = new Image();
							image.Source = GetIndefiniteImage(isPlaying).Source;
							// Puts the icon's right edge at totalWidth, for example 500 − 14 =
							// 486.
							Canvas.SetLeft(image, totalWidth - imageWidth);
							Canvas.SetTop(image, -2);
							_gridCanvas.Children.Add(image);
						}
					}
				}
				else
				{
					// Recolor only: new brushes go on the existing Path and images are swapped,
					// with the geometry unchanged. A change of size therefore needs isRedraw true.
					if (_gridCanvas.Children.Count > 0)
					{
						if (IsMediaType())
						{
							var image = _gridCanvas.Children[0] as Image;
							if (image != null)
							{
								image.Source = GetMediaImage(isPlaying).Source;
							}
						}
						else
						{
							System.Windows.Shapes.Path drawingobj = _gridCanvas.Children[0] as System.Windows.Shapes.Path;
							if (drawingobj != null)
							{
								drawingobj.Stroke = new SolidColorBrush(GetBorderColor(isPlaying));
								drawingobj.Fill = new SolidColorBrush(GetBackGroundColor(isPlaying));
							}
							if (isIndefinte && _gridCanvas.Children.Count > 1)
							{
								Image image = _gridCanvas.Children[1] as Image;
								if (image != null)
								{
									image.Source = GetIndefiniteImage(isPlaying).Source;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds one Path with fixed coordinates in a 0–9 band: a thin bar between y 4 and 6, caps
		/// at its ends, and vertical ticks at repeat boundaries. The drawn length is totalwidth
		/// when nonzero, else Width, else ActualWidth. ActualHeight only decides whether anything
		/// is drawn.
		/// </summary>
		private System.Windows.Shapes.Shape DrawTimeLineBar(bool isTextDelay, bool isRepeat, bool isRepeatControl, bool isIndefinite, bool isPlaying, double totalwidth = 0)
		{
			var realwidth = (totalwidth != 0) ? totalwidth : this.Width;
			if (double.IsNaN(realwidth))
			{
				realwidth = this.ActualWidth;
			}

			var realheight = this.ActualHeight - heightMargin;
			double width = realwidth;
			if (isIndefinite)
			{
				// Shortened by 7 (14 / 2 in integer arithmetic), so the bar ends under the middle
				// of the indefinite icon.
				width = realwidth - imageWidth / 2;
			}

			if (width <= 0 || realheight <= 0)
			{
				return new System.Windows.Shapes.Path();
			}

			// A text-delay line is a bar with both TextDelayType and TextDelay nonzero. It loses
			// its right cap unless it repeats, and it loses its first repeat tick.
			bool isTextDelayLine = ((TextDelayType != 0) && (TextDelay != 0));

			PathGeometry path = new PathGeometry();
			// Text-delay shape: a bar from x 1 and full-height lines at both ends. A second line
			// just right of the end is added when the row's first bar neither repeats nor runs
			// indefinitely.
			if (isTextDelay)
			{
				PathFigure figure1 = new PathFigure();
				figure1.StartPoint = new Point(1, 4);
				figure1.Segments.Add(new PolyLineSegment(new Point[] { new Point(width, 4), new Point(width, 6), new Point(1, 6) }, true));
				figure1.IsClosed = true;
				figure1.IsFilled = true;
				path.Figures.Add(figure1);

				PathFigure figure2 = new PathFigure();
				figure2.StartPoint = new Point(1, 0);
				figure2.Segments.Add(new LineSegment(new Point(1, 9), true));
				path.Figures.Add(figure2);

				PathFigure figure3 = new PathFigure();
				figure3.StartPoint = new Point(width, 0);
				figure3.Segments.Add(new LineSegment(new Point(width, 9), true));
				LanneliaTimeLineControl parentControl = this.Parent as LanneliaTimeLineControl;
				// Assumes Parent is a LanneliaTimeLineControl that has a first bar. Both are
				// dereferenced without a check.
				LanneliaTimeLineBarControl firstBarControl = parentControl.GetFirstTimeLineBar();
				if ((firstBarControl.RepeatCount <= 1) &&
					(firstBarControl.IsIndefiniteTime == false) &&
					(firstBarControl.IsIndefiniteRepeatCount == false))
				{
					figure3.Segments.Add(new LineSegment(new Point(width+1, 9), false));
					figure3.Segments.Add(new LineSegment(new Point(width + 1, 0), true));
				}
				
				path.Figures.Add(figure3);
			}
			else   // not IsTextDelayControl
			{
				// Normal shape: a bar from x 2 with a filled 1-px cap on the left and, unless
				// indefinite, a matching cap on the right.
				PathFigure figure1 = new PathFigure();
				figure1.StartPoint = new Point(2, 4);
				figure1.Segments.Add(new PolyLineSegment(new Point[] { new Point(width, 4), new Point(width, 6), new Point(2, 6) }, true));
				figure1.IsClosed = true;
				figure1.IsFilled = true;
				path.Figures.Add(figure1);

				PathFigure figure2 = new PathFigure();
				figure2.StartPoint = new Point(1, 1);
				figure2.Segments.Add(new PolyLineSegment(new Point[] { new Point(2, 1), new Point(2, 9), new Point(1, 9) }, true));
				figure2.IsClosed = true;
				figure2.IsFilled = true;
				path.Figures.Add(figure2);

				if (!isIndefinite)
				{
					if (isRepeat || (isTextDelayLine == false))
					{
						PathFigure figure3 = new PathFigure();
						figure3.StartPoint = new Point(width, 1);
						figure3.Segments.Add(new PolyLineSegment(new Point[] { new Point(width + 1, 1), new Point(width + 1, 9), new Point(width, 9) }, true));
						figure3.IsClosed = true;
						figure3.IsFilled = true;
						path.Figures.Add(figure3);
					}
				}
			}

			// Repeat ticks are drawn only for the row's first bar (TimelineBarNumber 0).
			if (isRepeat && !isRepeatControl)
			{
				double repeatWidth = 0;
				uint showCount = 0;
				// Indefinite: ticks are spaced by the stored duration (CalculateWidth(true)) plus
				// any text-delay bar at index 1, and as many are drawn as fit in the drawn width.
				// A spacing under 5 px draws none. Example: a spacing of 60 in a width of 493
				// gives 8 ticks.
				if (isIndefinite)
				{
					LanneliaTimeLineControl parentControl = this.Parent as LanneliaTimeLineControl;
					LanneliaTimeLineBarControl firstBarControl = parentControl.GetTimeLineBarControlAt(1);

					repeatWidth = this.CalculateWidth(true);
					if (firstBarControl != null && firstBarControl.IsTextDelayControl)
					{
						repeatWidth += double.IsNaN(firstBarControl.Width) ? firstBarControl.ActualWidth : firstBarControl.Width;
					}

					if (repeatWidth >= 5)
					{
						showCount = (uint)(width / repeatWidth);
					}
					else
					{
						showCount = 0;
					}
				}
				else
				{
					// Finite: the total is split evenly. For example, 180 / 3 puts ticks at 60,
					// 120 and 180, the last one on the right end.
					repeatWidth = realwidth / RepeatCount;
					showCount = RepeatCount;
				}

				for (uint count = 1; count <= showCount; count++)
				{
					//첫번째 TimelineBar가 텍스트 딜레이인 경우 첫 번째 바의 시작 위치는 1, 이외에는 0에서 시작함
					if ((isTextDelayLine) && (count == 1))
					{
						continue;
					}

					PathFigure figure1 = new PathFigure();
					figure1.StartPoint = new Point(repeatWidth * count, 0);
					figure1.Segments.Add(new LineSegment(new Point(repeatWidth * count, 9), true));
					path.Figures.Add(figure1);
				}
			}

			System.Windows.Shapes.Path renderPath = new System.Windows.Shapes.Path();
			renderPath.Data = path;
			renderPath.StrokeThickness = 1;
			renderPath.Stroke = new SolidColorBrush(GetBorderColor(isPlaying));
			renderPath.Fill = new SolidColorBrush(GetBackGroundColor(isPlaying));
			// Aliased edges keep the 1-px lines and caps sharp instead of blurred across pixel
			// boundaries.
			RenderOptions.SetEdgeMode(renderPath, EdgeMode.Aliased);

			return renderPath;
		}

		/// <summary>
		/// Bars other than the first have no border. Otherwise the color comes from the skin
		/// dictionary, keyed by the content's PresetClass (0 to 3, per the inline labels) and the
		/// click mode, with isPlaying counting as pressed. For effects, the border uses the same
		/// keys as the fill. A media bar whose content has none of those classes gets one border
		/// color in every mode. Content that is not an ITimeLineDataItem gives black.
		/// </summary>
		private Color GetBorderColor(bool isPlaying)
		{
			if (TimelineBarNumber > 0)
			{
				return Colors.Transparent;
			}

			ClickMode currentClickMode = this.ClickMode;
			if (isPlaying)
			{
				currentClickMode = ClickMode.Press;
			}

			ITimeLineDataItem item = this.Content as ITimeLineDataItem;
			if (item != null)
			{
				if (item.PresetClass == 0)   // enter effect
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Entr.HOver"];
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Entr.Pressed"];
					}

					return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Entr.Default"];
				}
				else if (item.PresetClass == 2)   // emphasis
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Emph.HOver"];
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Emph.Pressed"];
					}

					return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Emph.Default"];
				}
				else if (item.PresetClass == 1)   // exit effect
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Exit.HOver"];
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Exit.Pressed"];
					}

					return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Exit.Default"];
				}
				else if (item.PresetClass == 3)   // route effect
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Path.HOver"];
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Path.Pressed"];
					}

					return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Path.Default"];
				}
				else if (IsMediaType())
				{
					return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Border.Media.Default"];
				}
			}

			return Colors.Black;
		}

		/// <summary>
		/// Same lookup as GetBorderColor, with these differences: a text-delay control is white
		/// even when it is not the first bar, other bars after the first are transparent, and media
		/// content follows the click mode. The fallback is LawnGreen.
		/// </summary>
		private Color GetBackGroundColor(bool isPlaying)
		{
			if (this.IsTextDelayControl)
			{
				return Colors.White;
			}
			else if (TimelineBarNumber > 0)
			{
				return Colors.Transparent;
			}

			ClickMode currentClickMode = this.ClickMode;
			if (isPlaying)
			{
				currentClickMode = ClickMode.Press;
			}

			ITimeLineDataItem item = this.Content as ITimeLineDataItem;
			if (item != null)
			{
				if (item.PresetClass == 0)   // enter effect
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Entr.HOver"];
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Entr.Pressed"];
					}

					return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Entr.Default"];
				}
				else if (item.PresetClass == 2)   // emphasis
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Emph.HOver"];
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Emph.Pressed"];
					}

					return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Emph.Default"];
				}
				else if (item.PresetClass == 1)   // exit effect
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Exit.HOver"];
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Exit.Pressed"];
					}

					return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Exit.Default"];
				}
				else if (item.PresetClass == 3)   // route effect
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Path.HOver"];
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Path.Pressed"];
					}

					return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Path.Default"];
				}
				else if (this.IsMediaType())
				{		
					if (currentClickMode == ClickMode.Hover)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Media.HOver"];
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Media.Pressed"];
					}

					return (Color)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLineBarControl.Background.Media.Default"];
				}
			}

			return Colors.LawnGreen;
		}

		/// <summary>
		/// Picks the play image by click mode, with isPlaying counting as pressed. Unlike the color
		/// methods, it does not look at Content.
		/// </summary>
		private Talretec.Controls.Image GetMediaImage(bool isPlaying)
		{
			ClickMode currentClickMode = this.ClickMode;
			if (isPlaying)
			{
				currentClickMode = ClickMode.Press;
			}

			if (currentClickMode == ClickMode.Hover)
			{
				return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_play_hover.png", Talretec.Controls.Manager.ImageCategory.Word);
			}
			else if (currentClickMode == ClickMode.Press)
			{
				return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_play_push.png", Talretec.Controls.Manager.ImageCategory.Word);
			}

			return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_play_normal.png", Talretec.Controls.Manager.ImageCategory.Word);
		}

		/// <summary>
		/// Chooses the indefinite icon by PresetClass and click mode. Content without one of the
		/// four classes fails a Trace.Assert and then gets the enter-effect hover image.
		/// </summary>
		private Talretec.Controls.Image GetIndefiniteImage(bool isPlaying)
		{
			ClickMode currentClickMode = this.ClickMode;
			if (isPlaying)
			{
				currentClickMode = ClickMode.Press;
			}

			ITimeLineDataItem item = this.Content as ITimeLineDataItem;
			if (item != null)
			{
				if (item.PresetClass == 0)   // enter effect
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_appear_hover.png", Talretec.Controls.Manager.ImageCategory.Word);
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_appear_push.png", Talretec.Controls.Manager.ImageCategory.Word);
					}

					return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_appear_normal.png", Talretec.Controls.Manager.ImageCategory.Word);
				}
				else if (item.PresetClass == 2)   // emphasis
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_imposing_hover.png", Talretec.Controls.Manager.ImageCategory.Word);
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_imposing_push.png", Talretec.Controls.Manager.ImageCategory.Word);
					}

					return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_imposing_normal.png", Talretec.Controls.Manager.ImageCategory.Word);
				}
				else if (item.PresetClass == 1)   // exit effect
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_disappear_hover.png", Talretec.Controls.Manager.ImageCategory.Word);
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_disappear_push.png", Talretec.Controls.Manager.ImageCategory.Word);
					}

					return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_disappear_normal.png", Talretec.Controls.Manager.ImageCategory.Word);
				}
				else if (item.PresetClass == 3)   // route effect
				{
					if (currentClickMode == ClickMode.Hover)
					{
						return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_path_hover.png", Talretec.Controls.Manager.ImageCategory.Word);
					}
					else if (currentClickMode == ClickMode.Press)
					{
						return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_path_push.png", Talretec.Controls.Manager.ImageCategory.Word);
					}

					return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_path_normal.png", Talretec.Controls.Manager.ImageCategory.Word);
				}
			}

			Trace.Assert(false, "이쪽으로 올수 없음. 디버깅 필요");
			return LanneliaControlEngineSite.Instance.Engine.ImageManager.GetImage("animation_indefinite_appear_hover.png", Talretec.Controls.Manager.ImageCategory.Word);
		}

		/// <summary>
		/// Media bars are those whose BtnIconType is media_play or media_pause. They get a fixed
		/// width, an image instead of a Path, and only the Move action.
		/// </summary>
		private bool IsMediaType()
		{
			switch (BtnIconType)
			{
				case ButtonIconType.media_play:
				case ButtonIconType.media_pause:
					return true;
			}

			return false;
		}

		#region CONVERT
		/// <summary>
		/// Pixels for a span at the current ViewLevel: the span in that unit times UnitSize. The
		/// Milliseconds level counts 100 ms units, and weeks, months and years are taken as 7, 30
		/// and 365 days. Example: 2.5 s at the Milliseconds level with UnitSize 5 is 2500 / 100 * 5
		/// = 125 px.
		/// </summary>
		public double ConvertTimeToDistance(TimeSpan span)
		{
			TimeLineViewLevel viewLevel = (TimeLineViewLevel)this.GetValue(ViewLevelProperty);
			double unitSize = (double)this.GetValue(UnitSizeProperty);

			double distance = unitSize;

			switch (viewLevel)
			{
				case TimeLineViewLevel.Milliseconds: distance = (span.TotalMilliseconds / 100) * unitSize; break;
				case TimeLineViewLevel.Seconds: distance = span.TotalSeconds * unitSize; break;
				case TimeLineViewLevel.Minutes: distance = span.TotalMinutes * unitSize; break;
				case TimeLineViewLevel.Hours: distance = span.TotalHours * unitSize; break;
				case TimeLineViewLevel.Days: distance = span.TotalDays * unitSize; break;
				case TimeLineViewLevel.Weeks: distance = (span.TotalDays / 7.0) * unitSize; break;
				case TimeLineViewLevel.Months: distance = (span.TotalDays / 30.0) * unitSize; break;
				case TimeLineViewLevel.Years: distance = (span.TotalDays / 365.0) * unitSize; break;
			}

			return distance;
		}

		/// <summary>
		/// Inverse of ConvertTimeToDistance. The millisecond count is truncated toward zero before
		/// it becomes ticks (10000 per ms). So at UnitSize 5, 12 px is exactly 240 ms, while 12.34
		/// px gives 246.8 and then 246 ms. Negative distances give negative spans.
		/// </summary>
		public TimeSpan ConvertDistanceToTime(double distance)
		{
			TimeLineViewLevel viewLevel = (TimeLineViewLevel)this.GetValue(ViewLevelProperty);
			double unitSize = (double)this.GetValue(UnitSizeProperty);

			double milliSeconds = 0;

			switch (viewLevel)
			{
				case TimeLineViewLevel.Milliseconds:
					{
						double mill = distance / unitSize;
						milliSeconds = mill * 100;
						break;
					}
				case TimeLineViewLevel.Seconds:
					{
						double sec = distance / unitSize;
						milliSeconds = sec * 1000;
						break;
					}
				case TimeLineViewLevel.Minutes:
					{
						double min = distance / unitSize;
						milliSeconds = min * 1000 * 60;
						break;
					}
				case TimeLineViewLevel.Hours:
					{
						double hour = distance / unitSize;
						milliSeconds = hour * 60 * 1000 * 60;
						break;
					}
				case TimeLineViewLevel.Days:
					{
						double day = distance / unitSize;
						milliSeconds = day * 24 * 60 * 1000 * 60;
						break;
					}
				case TimeLineViewLevel.Weeks:
					{
						// Weeks, Months and Years multiply by the period length once (7, 30, 365)
						// and so invert ConvertTimeToDistance.
						double week = distance / unitSize;
						milliSeconds = week * 7 * 24 * 60 * 1000 * 60;
						break;
					}
				case TimeLineViewLevel.Months:
					{
						double month = distance / unitSize;
						milliSeconds = month * 30 * 24 * 60 * 1000 * 60;
						break;
					}
				case TimeLineViewLevel.Years:
					{
						double year = distance / unitSize;
						milliSeconds = year * 365 * 24 * 60 * 1000 * 60;
						break;
					}
			}

			long oneMillisec = (long)milliSeconds * 10000;
			return new TimeSpan(oneMillisec);
		}
		#endregion

		/// <summary>
		/// Reads the live pointer position relative to the bar. Example: with Width 100 and
		/// threshold 4, x 2 is StretchStart, x 97 is StretchEnd and x 50 is Move. With a NaN Width
		/// the right-edge test is false, so only StretchStart or Move can result. Media bars always
		/// move.
		/// </summary>
		internal TimeLineAction GetClickAction()
		{
			if (this.IsMediaType())
			{
				return TimeLineAction.Move;
			}

			// 버튼 안에서의 마우스 위치를 검출한다.
			Point btnPoint = Mouse.GetPosition(this);
			double borderLine = (double)this.GetValue(EditBorderThresholdProperty);
			double unitSize = (double)this.GetValue(UnitSizeProperty);

			if (btnPoint.X < borderLine)
			{
				return TimeLineAction.StretchStart;
			}
			else if (btnPoint.X > (this.Width - borderLine))
			{
				return TimeLineAction.StretchEnd;
			}

			return TimeLineAction.Move;
		}

		/// <summary>
		/// Growing is always allowed, meaning a negative delta on the left edge or a positive one
		/// on the right. Shrinking is allowed only if the remaining width exceeds the threshold,
		/// which is 0 for a text-delay control. Example: with Width 10 and threshold 4, moving the
		/// left edge by +7 leaves 3, so the answer is false.
		/// </summary>
		internal bool CanDelta(bool isLeft, double deltaX)
		{
			bool canDelta = false;

			double unitsize = (double)this.GetValue(UnitSizeProperty);
			double testWidth = unitsize;
			double myth = this.EditBorderThreshold;
			if (this.IsTextDelayControl)
			{
				myth = 0;
			}

			if (isLeft)
			{
				if (deltaX < 0)
				{
					return true;
				}

				testWidth = this.Width - deltaX;
				canDelta = (testWidth > myth);
			}
			else
			{
				if (deltaX > 0)
				{
					return true;
				}

				testWidth = this.Width + deltaX;
				canDelta = (testWidth > myth);
			}

			return canDelta;
		}

		/// <summary>
		/// Converts pixels to a duration at the current scale; negative deltas give negative spans.
		/// </summary>
		internal TimeSpan GetDeltaTime(double deltaX)
		{
			return ConvertDistanceToTime(deltaX);
		}

		/// <summary>
		/// Returns 0 for all three while TimeLineStartTime still holds its default,
		/// DateTime.MinValue, treating the bar as not laid out.
		/// </summary>
		internal void GetPlacementInfo(ref double left, ref double width, ref double end)
		{
			left = Canvas.GetLeft(this);
			width = this.Width;
			end = left + this.Width;

			if (TimeLineStartTime == DateTime.MinValue)
			{
				left = 0;
				width = 0;
				end = 0;
			}
		}

		/// <summary>
		/// Moves the whole bar by deltaX pixels, clamped at 0, and writes the new left back as
		/// StartTime. Media bars take their end from the fixed media width. Other bars keep their
		/// stored duration, read with GetEndTime(true) before StartTime changes, so an indefinitely
		/// repeating bar does not absorb its viewport extension. Example: left 100 moved by -150
		/// clamps to 0, so StartTime becomes TimeLineStartTime.
		/// </summary>
		internal void MoveMe(double deltaX)
		{
			// 먼저 현재 위치를 바꾸고
			double left = Canvas.GetLeft(this);

			left += deltaX;

			if (left < 0)
			{
				left = 0;
			}

			Canvas.SetLeft(this, left);

			TimeSpan offset = ConvertDistanceToTime(left);
			DateTime baseTime = TimeLineStartTime;

			if (IsMediaType())
			{
				StartTime = baseTime.Add(offset);
				EndTime = GetEndTime();
			}
			else
			{
				DateTime oldStartTime = GetStartTime();
				DateTime oldEndTime = GetEndTime(true);
				TimeSpan duration = oldEndTime.Subtract(oldStartTime);

				// StartTime must be set before EndTime is computed from it. Each assignment fires
				// OnTimeValueChanged and re-places the bar.
				StartTime = baseTime.Add(offset);
				EndTime = StartTime.Add(duration);

				// 텍스트 딜레이 컨트롤인 경우 텍스트 딜레이 시간을 시작시간 이전 동일한 시간에 배치함
				if (TextDelayStartTime != null)
				{
					// Example: a delay start 300 ms before the old StartTime stays 300 ms before
					// the new one.
					duration = oldStartTime.Subtract(TextDelayStartTime.Value);
					TextDelayStartTime = StartTime.Subtract(duration);
				}
			}
		}
	}
}
