/*
 * Shows one row of an animation timeline list: a ListBoxItem that holds a TimeLineData entry and
 * expands it into timeline bars. There is the main bar, an optional text-delay bar, and one more
 * bar for each extra repeat; all are handed to a timeline control inside the template. The
 * constructor sizes the bar array, and OnApplyTemplate fills it and then sets up the link-target,
 * group, bar-area and context-button parts from the first entry. Mouse handlers decide when the
 * row's tooltip is open. Moves, expand clicks and double-clicks are passed on through the
 * ITimeLineNotify notifier, and Dispose releases parts, tooltip, child controls and ref-counted
 * images once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Windows.Media.Animation;
using System.Windows.Automation.Peers;
using Talretec.Controls;
using Talretec.Controls.Native;
using Hsl.Controls.Widget;
using Hsl.Controls.Util;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

using Talretec.Controls.Manager;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// TimeLineBarDatas[0] is the source entry for the row; every later slot is derived from it in
    /// OnApplyTemplate, and most handlers read only slot 0.
    /// </summary>
    public class HslAnimationTimelineListItem : ListBoxItem, IDisposable
    {
        #region constructors

        static HslAnimationTimelineListItem()
        {
            // Points the default style key at this type, so the theme style that carries the named
            // template parts below is applied to this item instead of the plain ListBoxItem style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HslAnimationTimelineListItem), new FrameworkPropertyMetadata(typeof(HslAnimationTimelineListItem)));
        }

        /// <summary>
        /// Only slot 0 is filled here; the remaining slots stay null until OnApplyTemplate builds
        /// the text-delay and repeat bars, so callers must not read them before the template is
        /// applied.
        /// </summary>
        public HslAnimationTimelineListItem(TimeLineData data, ITimeLineNotify notify)
        {
            // The array length is one for the main bar, plus one when a text delay is set, plus
            // RepeatCount - 1 extra bars. Example: text delay set and RepeatCount 3 gives 1 + 1 +
            // 2 = 4 slots.
            uint cnt = 1;
            // A text-delay bar exists only when both the delay type and the delay amount are
            // non-zero; OnApplyTemplate repeats this same test, so the two must stay in step.
            bool hasTextDelayBar = data.TextDelayType != 0 && data.TextDelay != 0;
            if (hasTextDelayBar)
            {
                cnt++;
            }
            // RepeatCount 0 or 1 adds no slots; the check also keeps the unsigned subtraction from
            // wrapping around when RepeatCount is 0.
            if (data.RepeatCount > 1)
            {
                cnt += data.RepeatCount - 1;
            }

            this.TimeLineBarDatas = new TimeLineData[cnt];
            TimeLineBarDatas[0] = data;
            Notifier = notify;

            // One tooltip instance is kept for the whole life of the item; OnMouseMove only
            // changes its content, offset and IsOpen state.
            _tooltip = new ExtendToolTip();
            _tooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            // MaxWidth 350 is also the upper bound OnMouseMove uses when clamping the measured
            // caption width for horizontal placement.
            _tooltip.MaxHeight = 50;
            _tooltip.MaxWidth = 350;
            ToolTip = _tooltip;
        }

        #endregion

        #region IDisposable Members

        ///ToolTip continues occurred some programs on app has unhandled exception
        ///It's memory leak and pop fail
        ///We have to implement IDisposable because of the issue about release tooltip.          

        public void Dispose()
        {
            // Frees everything on the first call; the disposed flag in Dispose(bool) turns any
            // later call into a no-op.
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Guards against a second call, which would otherwise dispose the tooltip and child
            // controls again.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                //clean up managed resource;scroll
                scroll = null;
                linkTargetPannel = null;
                groupPannel = null;
                groupButton = null;
                arrowImage = null;
                listItemGrid = null;
                TimeLineBarDatas = null;
                Notifier = null;
                // These setters dispose the image they replace, so assigning null here releases
                // the currently held images as well as clearing the properties.
                StartByImage = null;
                AnimationTypeImage = null;
                TimelineBarImage = null;

                // The context button, tooltip and timeline control each own resources of their
                // own, so they are disposed and not only dropped.
                if (timelineContext != null)
                {
                    timelineContext.Dispose();
                    timelineContext = null;
                }
                if (_tooltip != null)
                {
                    _tooltip.Dispose();
                    _tooltip = null;
                }
                if (timelineControl != null)
                {
                    timelineControl.Dispose();
                    timelineControl = null;
                }
                automationPeer = null;
            }

            // Set even when disposing is false, so the managed branch can only ever run once.
            disposed = true;
        }

        #endregion


        #region FrameworkElement

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // The peer is created once and cached, so every automation request for this item gets
            // the same peer object.
            if (automationPeer == null)
            {
                automationPeer = new HslAnimationTimelineListItemAutomationPeer(this);
            }
            return automationPeer;
        }
        
        /// <summary>
        /// Overrides the OnApplyTemplate() method.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call must come first so the template is applied before GetTemplateChild
            // looks up the named parts.
            base.OnApplyTemplate();

            // Any part not found in the template comes back null; GetScroll and the other getters
            // try the lookup again later, GetScroll under a different part name.
            scroll = GetTemplateChild("FoundMe") as ScrollViewer;
            timelineControl = GetTemplateChild("TimeLineControl") as HslTimeLineControl;
            timelineContext = GetTemplateChild("TimelineContextButton") as HslTimeLineContextButtonImpl;
            timelineBorder = GetTemplateChild("TimelineBorder") as StackPanel;

            linkTargetPannel = GetTemplateChild("LinkTargetPannel") as StackPanel;
            groupButton = GetTemplateChild("ExpanderButton") as Button;
            groupPannel = GetTemplateChild("ExpanderPannel") as StackPanel;
            arrowImage = GetTemplateChild("ArrowImage") as System.Windows.Controls.Image;

            listItemGrid = GetTemplateChild("ItemGrid") as Grid;
           
            if (scroll != null)
            {
                // Size changes of the scroll area redraw every bar's background to the new width;
                // see scroll_SizeChanged.
                scroll.SizeChanged += scroll_SizeChanged;
            }

            if (groupButton != null)
            {
                groupButton.Click += OnExpand;
            }

            // The collection is rebuilt from slot 0 each time the template is applied, so a
            // re-templated item gets fresh derived bars rather than adding to old ones.
            ObservableCollection<ITimeLineDataItem> collection = new ObservableCollection<ITimeLineDataItem>();
            TimeLineBarDatas[0].TimelineBarNumber = 0;
            collection.Add(TimeLineBarDatas[0]);

            bool hasTextDelayBar = TimeLineBarDatas[0].TextDelayType != 0 && TimeLineBarDatas[0].TextDelay != 0;

            // cur is the slot of the bar just placed, and nMaxCnt is the last slot to fill.
            // Example: RepeatCount 3 with no text delay gives nMaxCnt 2, so the loop fills slots 1
            // and 2.
            uint cur = 0;
            uint nMaxCnt = 0;

            if (TimeLineBarDatas[0].RepeatCount > 0)
            {
                nMaxCnt = TimeLineBarDatas[0].RepeatCount - 1;
            }

            // The text-delay bar starts where the main bar ends and lasts TextDelay milliseconds.
            // Example: a main bar from 0 to 2 s with TextDelay 500 gives a text bar from 2.0 to
            // 2.5 s.
            if (hasTextDelayBar)
            {
                TimeLineData text = new TimeLineData();
                text.StartTime = TimeLineBarDatas[0].EndTime;
                text.EndTime = text.StartTime.Value.AddMilliseconds(TimeLineBarDatas[0].TextDelay);
                text.PresetClass = TimeLineBarDatas[0].PresetClass;
                text.IsTextDelayControl = true;
                text.TextDelayType = TimeLineBarDatas[0].TextDelayType;
                text.TextDelayStartTime = TimeLineBarDatas[0].StartTime;

                // The text bar shares bar number 0 with the main bar; repeat bars are numbered
                // from 1 by j.
                text.TimelineBarNumber = cur;
                // The main entry records where its text delay ends, so both bars carry the end of
                // the combined span.
                TimeLineBarDatas[cur].TextDelayEndTime = text.EndTime;

                TimeLineBarDatas[cur + 1] = text;
                collection.Add(text);

                cur++;
                // Taking one slot for the text bar pushes the last slot index up by one. Example:
                // with a text delay and RepeatCount 3, nMaxCnt becomes 3 and the loop fills slots
                // 2 and 3.
                nMaxCnt++;
            }

            uint j = 1;
            // Each repeat starts where the previous slot's bar ends, so repeats sit back to back
            // after the main bar and any text bar.
            for (; cur < nMaxCnt; cur++, j++)
            {
                TimeLineData last = TimeLineBarDatas[cur];

                // Each repeat is built from slot 0, so it carries the main entry's settings and is
                // then given its own times.
                TimeLineData repeatData = new TimeLineData(TimeLineBarDatas[0]);
                repeatData.StartTime = last.EndTime;
                // A repeat lasts as long as the main bar, plus the text-delay span when there is
                // one. Example: a 2 s main bar and a 0.5 s text bar give repeats from 2.5 to 5.0 s
                // and from 5.0 to 7.5 s.
                repeatData.EndTime = repeatData.StartTime.Value + (TimeLineBarDatas[0].EndTime.Value - TimeLineBarDatas[0].StartTime.Value);
                if (hasTextDelayBar)
                {
                    repeatData.EndTime = repeatData.EndTime.Value + (TimeLineBarDatas[1].EndTime.Value - TimeLineBarDatas[1].StartTime.Value);
                }

                repeatData.TimelineBarNumber = j;
                // Text-delay fields are cleared on repeats so that only the first cycle shows a
                // separate text-delay bar.
                repeatData.TextDelayEndTime = null;
                repeatData.TextDelayType = 0;
                repeatData.TextDelay = 0;

                TimeLineBarDatas[cur + 1] = repeatData;
                collection.Add(repeatData);
            } 

            // All bar times are offsets from the fixed currentDate, so the control is given the
            // same reference point. The template must supply TimeLineControl, because it is used
            // here without a null check.
            timelineControl.StartDate = currentDate;
            timelineControl.Items = collection;
            // UnitSize is copied only at this point; a later SetSecondsScale call reaches the
            // control only when the template is applied again.
            timelineControl.UnitSize = UnitSize;

            // Init Link Target UI
            InitLinkTarget(TimeLineBarDatas[0].IsLinkTarget);

            // Init Group UI
            InitGroupUI(TimeLineBarDatas[0].ItemUIState);

            //Init Timelinebar
            InitTimelinebar(TimeLineBarDatas[0].IsShowTimelinebar);

            // Init Timeline Context Button
            InitTimelineContext();
        }
    
        /// <summary>
        /// For a link target, the row shows a localized label and a one-line summary: ": name:
        /// contents", or ": contents" when LinkTargetName is empty, with newlines replaced by
        /// spaces. Otherwise the link-target panel is collapsed to zero height.
        /// </summary>
        private void InitLinkTarget(bool IsLinkTarget)
        {
            if (IsLinkTarget)
            {
                string sLinkTargetLabel = HslControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_StartOptionTitle", ContainerType.ResBundle);
                string sLinkTargetContents = null;

                if (string.IsNullOrEmpty(TimeLineBarDatas[0].Contents))
                {
                    sLinkTargetContents = string.Format(": {0}", TimeLineBarDatas[0].LinkTargetName);
                }
                
                if (string.IsNullOrEmpty(TimeLineBarDatas[0].LinkTargetName))
                {
                       sLinkTargetContents = string.Format(": {0}", TimeLineBarDatas[0].LinkTargetContents.Replace("\n", " "));
                }
                else
                {
                        sLinkTargetContents = string.Format(": {0}: {1}",  TimeLineBarDatas[0].LinkTargetName, TimeLineBarDatas[0].LinkTargetContents.Replace("\n", " "));
                }

                // The title and contents text blocks are looked up on demand and are filled only
                // when both exist in the template.
                TextBlock tbTitle = GetTemplateChild("LinkTargetTextButtonTitle") as TextBlock;
                TextBlock tbContents = GetTemplateChild("LinkTargetTextButtonContents") as TextBlock;
                if (tbTitle != null && tbContents != null)
                {
                    tbTitle.Text = sLinkTargetLabel;
                    tbContents.Text = sLinkTargetContents;
                }
                // Rows whose Index is not 0 get a 12-pixel top gap above the timeline area.
                if (TimeLineBarDatas[0].Index != 0)
                {
                    timelineBorder.Margin = new Thickness(0, 12, 0, 0);
                }
            }
            else
            {
                if (linkTargetPannel != null)
                {
                    linkTargetPannel.Height = 0d;
                    linkTargetPannel.Visibility = Visibility.Collapsed;
                    timelineBorder.Margin = new Thickness(0, 0, 0, 0);
                }
            }
        }

        /// <summary>
        /// Collapses the group area by giving the panel zero height and hiding the expand button.
        /// </summary>
        private void HideGroupPanel()
        {
            if (groupPannel == null && groupButton == null)
            {
                return;
            }

            groupPannel.Height = 0d;
            groupButton.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Styles the row by its group state. A top row without children and a child row both hide
        /// the expander and draw only part of the shared group border. The two top-row button
        /// states set the fold or unfold arrow, the matching tooltip and the border shape. Any
        /// other value hides the group panel.
        /// </summary>
        private void InitGroupUI(uint ItemUIState)
        {
            // A template without ArrowImage is taken as having no group parts, so the method
            // returns before touching any of them.
            if (arrowImage == null)
            {
                return;  
            }    
  
            if (ItemUIState == Hsl.Controls.Manager.ItemUIState.IUS_None)
            {
                HideGroupPanel();
                return;
            }

            // The PART_GroupItem border draws the frame that ties a group top row to its children;
            // the sides drawn in each case decide how adjacent rows join up.
            Border border = GetTemplateChild("PART_GroupItem") as Border;
                                             
            switch (ItemUIState)          
            {
                case Hsl.Controls.Manager.ItemUIState.IUS_GroupTopNoChild:
                    {
                        HideGroupPanel();
                        timelineBorder.Margin = new Thickness(0, 3, 0, 0);
                        border.CornerRadius = new CornerRadius(2, 2, 1, 1);
                        border.BorderThickness = new Thickness(1, 1, 1, 0);
                        border.BorderBrush = (Brush)HslControlEngineSite.Instance.Engine.SkinManager.Dic["HslTimeLineListGroup.Border.Default"];
                    }
                    break;
                case Hsl.Controls.Manager.ItemUIState.IUS_Child:
                    {                                           
                        HideGroupPanel();
                        border.BorderThickness = new Thickness(1, 0, 1, 0);
                        border.BorderBrush = (Brush)HslControlEngineSite.Instance.Engine.SkinManager.Dic["HslTimeLineListGroup.Border.Default"];
                    }
                    break;
                case Hsl.Controls.Manager.ItemUIState.IUS_GroupTopWithFoldButton:
                    {
                       
                        // In the fold-button state the arrow shows the fold image, and the button
                        // tooltip offers to hide the group list; OnExpand switches between this
                        // state and the unfold state.
                        arrowImage.Source = HslControlEngineSite.Instance.Engine.ImageManager.GetImage("hor_fold.png", ImageCategory.ResBundle).Source;
                        timelineBorder.Margin = new Thickness(0, 0, 0, 1);
                        groupPannel.Margin = new Thickness(-1, 1, -1, 3);
                        border.CornerRadius = new CornerRadius(1, 1, 2, 2);
                        border.Margin = new Thickness(-2, -2, -2, 2);
                        border.BorderThickness = new Thickness(1, 0, 1, 1);
                        border.BorderBrush = (Brush)HslControlEngineSite.Instance.Engine.SkinManager.Dic["HslTimeLineListGroup.Border.Default"];
                        groupButton.ToolTip = HslControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_HideGroupList", ContainerType.ResBundle);                    
                    }
                    break;
                case Hsl.Controls.Manager.ItemUIState.IUS_GroupTopWithUnFoldButton:
                    {                     
                        
                        arrowImage.Source = HslControlEngineSite.Instance.Engine.ImageManager.GetImage("hor_unfold.png", ImageCategory.ResBundle).Source;
                        timelineBorder.Margin = new Thickness(0, 3, 0, 1);
                        groupPannel.Margin = new Thickness(-1, 1, -1, 3);
                        border.Margin = new Thickness(-2, -2, -2, 2);
                        border.CornerRadius = new CornerRadius(2, 2, 2, 2);
                        border.BorderThickness = new Thickness(1, 1, 1, 1);
                        border.BorderBrush = (Brush)HslControlEngineSite.Instance.Engine.SkinManager.Dic["HslTimeLineListGroup.Border.Default"];
                        groupButton.ToolTip = HslControlEngineSite.Instance.Engine.StringManager.GetFormatString("IDS_WS_Anim_ShowGroupList", ContainerType.ResBundle);                   
                    }
                    break;
                case Hsl.Controls.Manager.ItemUIState.IUS_None:
                default:
                    {   
                        HideGroupPanel();
                    }
                    break;
            }
        }

        /// <summary>
        /// With the bar area hidden, column 3 takes all free width as a star column and column 4
        /// shrinks to zero pixels, so the ItemGrid must define at least five columns.
        /// </summary>
        private void InitTimelinebar(bool IsShowTimelinebar)
        {
            if (!IsShowTimelinebar)
            {
                this.GetScroll().Visibility = Visibility.Collapsed;
                listItemGrid.ColumnDefinitions[3].Width = new GridLength(1, GridUnitType.Star);
                listItemGrid.ColumnDefinitions[4].Width = new GridLength(0, GridUnitType.Pixel);
            }
        }

        /// <summary>
        /// isContextButtonShow works once: it shows the button and then resets, so the next
        /// template application hides the button again unless the flag is set anew. Hidden, not
        /// Collapsed, keeps the button's layout space.
        /// </summary>
        private void InitTimelineContext()
        {
            if (this.timelineContext != null)
            {
                if (isContextButtonShow)
                {
                    this.timelineContext.Visibility = Visibility.Visible;
                    isContextButtonShow = false;
                }
                else
                {
                    this.timelineContext.Visibility = Visibility.Hidden;
                }
            }
        }
        #endregion

        #region  notifies

        /// <summary>
        /// Converts the main bar's start and end to milliseconds from currentDate, rounded to
        /// tenths of a second first. Example: a start 1.234 s after the reference becomes 1.2 s and
        /// then 1200. The text delay is sent only when IsTextDelayChanged is set, read from slot 1,
        /// and 0 is sent otherwise.
        /// </summary>
        public void Notify_OnMove(bool IsTextDelayChanged)
        {
            TimeSpan span = (TimeSpan)(TimeLineBarDatas[0].StartTime  - currentDate);
            TimeSpan spanETWD = (TimeSpan)(TimeLineBarDatas[0].EndTime - currentDate);
            double dtStart = Math.Round(span.TotalSeconds, 1);
            double dtEndWithDelay = Math.Round(spanETWD.TotalSeconds, 1);

            UInt32 nStart = (UInt32)(dtStart * 1000);
            UInt32 nEnedWithDelay = (UInt32)(dtEndWithDelay * 1000);
            UInt32 nTextDelay = 0;
            if (IsTextDelayChanged)
            {
                nTextDelay = TimeLineBarDatas[1].TextDelay;
            }

            Notifier.Notify_ChangeStartEndTime(TimeLineBarDatas[0].Index, nStart, nEnedWithDelay, nTextDelay);
        }

        public void Notify_PopUp_Context()
        {
            this.Notifier.Notify_PopUp_Context();
        }

        public void Notify_PopUp_Dialog(UInt32 id)
        {
            this.Notifier.Notify_PopUp_Dialog(id);
        }

        #endregion

        #region  public methods
        /// <summary>
        /// Walks up the visual tree to find the list that hosts this row; the result is null when
        /// the item is not inside one.
        /// </summary>
        private HslAnimationTimelineListImpl GetTimelineList()
        {
            return HslSearchControl.GetParent(this, typeof(HslAnimationTimelineListImpl), true) as HslAnimationTimelineListImpl;
        }

        /// <summary>
        /// Returns the cached scroll viewer, or looks up "TimelineBarScroll" when the template did
        /// not give one under "FoundMe".
        /// </summary>
        public ScrollViewer GetScroll()
        {
            if (scroll == null)
            {
                scroll = GetTemplateChild("TimelineBarScroll") as ScrollViewer;
            }
            return scroll;
        }

        /// <summary>
        /// When the first lookup fails, UpdateLayout forces a layout pass, which can apply a
        /// template that has not been applied yet, and then the lookup is tried once more.
        /// </summary>
        public HslTimeLineControl GetTimelineControl()
        {
            if (timelineControl == null)
            {
                timelineControl = GetTemplateChild("TimeLineControl") as HslTimeLineControl; 
            }
            if (timelineControl == null)
            {
                this.UpdateLayout();
                timelineControl = GetTemplateChild("TimeLineControl") as HslTimeLineControl;
            }
            return timelineControl;
        }

        public HslTimeLineContextButtonImpl GetTimelineContextButton()
        {
            if (timelineContext == null)
            {
                timelineContext = GetTemplateChild("TimelineContextButton") as HslTimeLineContextButtonImpl;
            }
            return timelineContext;
        }

        public Grid GetListItemGrid()
        {
            if (listItemGrid == null)
            {
                listItemGrid = GetTemplateChild("ItemGrid") as Grid;
            }
            return listItemGrid;
        }

        /// <summary>
        /// Clamps the tooltip's left edge to the range 0 to ActualWidth - tooltipWidth. Example:
        /// width 400, tooltip 350 and pointer X 120 gives 50. When the tooltip is wider than the
        /// item, the right check runs last and the result is the negative right border.
        /// </summary>
        public double GetCurrentOffset(Point pt, double tooltipWidth)
        {
            double offset = 0d;
            double shiftX = 0d;
            double leftBorder = shiftX;
            double rightBorder = this.ActualWidth - tooltipWidth;
            
            offset = pt.X;
            if (pt.X < leftBorder)
            {
                offset = leftBorder;
            }
            if (pt.X > rightBorder)
            {
                offset = rightBorder;
            }
            return offset;
        }

        public void SetSecondsScale(double size)
        {
            UnitSize = size;
        }

        public double GetSecondsScale()
        {
            return UnitSize;
        }

        /// <summary>
        /// Whatever value is given for the row tooltip, the bar tooltip inside the timeline control
        /// is always closed, so two tooltips never show at once.
        /// </summary>
        public void SetTooltipIsOpen(bool isOpen)
        {
            _tooltip.IsOpen = isOpen;
            if (GetTimelineControl() != null)
            {
                GetTimelineControl().SetTimelineBarToolTipIsOpen(false);
            }
        }
        #endregion

        #region protected functions

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            // Closes the tooltip and resets the parent list's cursor with -1 when the pointer
            // leaves the row.
            _tooltip.IsOpen = false;
            HslAnimationTimelineListImpl timelinelist = GetTimelineList();
            if (timelinelist != null)
            {
                timelinelist.SetCursor(-1);
            }
        }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            // No tooltip work is done while any mouse button is held, so a press or drag does not
            // open or move it.
            if (e.LeftButton == MouseButtonState.Pressed
                || e.RightButton == MouseButtonState.Pressed
                || e.MiddleButton == MouseButtonState.Pressed)
            {
                return;
            }

            HslAnimationTimelineListImpl parent = GetTimelineList();
            if (parent == null)
            {
                return;
            }
            // During a drag on the parent list, the row tooltip is forced closed.
            if (parent.CurrentMouseMoveStyle == MouseMoveStyle.Drag)
            {
                _tooltip.IsOpen = false;
                return;
            }

            _tooltip.PlacementTarget = this;
            string strCaption;

            // The caption has three forms: node and animation plus Name when Contents is empty;
            // node and animation plus Contents for child rows, folded group tops or an empty Name;
            // otherwise node and animation plus both Name and Contents. Newlines in Contents
            // become spaces.
            if (TimeLineBarDatas[0].Contents == null || TimeLineBarDatas[0].Contents.Length == 0)
            {
                strCaption = string.Format("{0}\n{1}: {2}", TimeLineBarDatas[0].NodeString, TimeLineBarDatas[0].AnimationString, TimeLineBarDatas[0].Name);
            }
            else if (TimeLineBarDatas[0].ItemUIState == Hsl.Controls.Manager.ItemUIState.IUS_Child ||
                TimeLineBarDatas[0].ItemUIState == Hsl.Controls.Manager.ItemUIState.IUS_GroupTopWithFoldButton ||
                string.IsNullOrEmpty(TimeLineBarDatas[0].Name))
            {
                strCaption = string.Format("{0}\n{1}: {2}", TimeLineBarDatas[0].NodeString, TimeLineBarDatas[0].AnimationString, TimeLineBarDatas[0].Contents.Replace("\n", " "));

            }
            else
            {
                strCaption = string.Format("{0}\n{1}: {2}: {3}", TimeLineBarDatas[0].NodeString,
                     TimeLineBarDatas[0].AnimationString, TimeLineBarDatas[0].Name, TimeLineBarDatas[0].Contents.Replace("\n", " "));
            }
            
            _tooltip.Content = strCaption;
            _tooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;     
            // The measured caption width is capped at MaxWidth, because the tooltip cannot grow
            // wider, and this width is what GetCurrentOffset clamps against.
            double width = MeasureString(strCaption);
            if (width > _tooltip.MaxWidth)
            {
                width = _tooltip.MaxWidth;
            }
            _tooltip.HorizontalOffset = GetCurrentOffset(e.GetPosition(this), width);
            
            // Each pointer position is taken relative to one sub-element, so the checks below are
            // simple box tests from 0 to that element's width and height.
            Point ptTimelinebar = e.GetPosition(timelineControl.GetFirstTimeLineBar());
            Point ptLinktargetpanel = e.GetPosition(linkTargetPannel);
            Point ptGroupButton = e.GetPosition(groupButton);
            Point ptContext = e.GetPosition(timelineContext);

            double timelinebarWidth = 0;
            // The bar hit area spans the total width of all bar controls, not just the first bar,
            // so repeats and the text bar count as bar area too.
            for (int i = 0, count = timelineControl.GetTimeLineBarControlCount(); i < count; i++)
            {
                timelinebarWidth += timelineControl.GetTimeLineBarControlAt(i).Width;
            }
            double timelinebarHeight = timelineControl.ActualHeight;

            double linktargetpanelWidth = linkTargetPannel.ActualWidth;
            double linktargetpanelHeight = linkTargetPannel.ActualHeight;

            double groupButtonWidth = groupButton.ActualWidth;
            double groupButtonHeight = groupButton.ActualHeight;

            double contextWidth = timelineContext.ActualWidth;
            double contextHeight = timelineContext.ActualHeight;

            // The bar hit box is narrowed by 4 pixels at the top and 5 at the bottom, and widened
            // by 2 on the right. Example: a bar area 30 pixels high counts pointer Y from 4 to 25.
            const int beginShift = 4;
            const int endShift = 5;
            const int rightShift = 2;

            //if timelinebar
            if (ptTimelinebar.X >= 0 && ptTimelinebar.X <= (timelinebarWidth + rightShift) && 
                ptTimelinebar.Y >= beginShift && ptTimelinebar.Y <= (timelinebarHeight - endShift))
            {
                _tooltip.IsOpen = false;
                return;
            }
            if (ptLinktargetpanel.X >= 0 && ptLinktargetpanel.X <= linktargetpanelWidth && ptLinktargetpanel.Y >= 0 && ptLinktargetpanel.Y <= linktargetpanelHeight)
            {
                _tooltip.IsOpen = false;
                parent.SetCursor(-1);
                return;
            }
            if (ptGroupButton.X >= 0 && ptGroupButton.X <= groupButtonWidth && ptGroupButton.Y >= 0 && ptGroupButton.Y <= groupButtonHeight)
            {
                _tooltip.IsOpen = false;
                parent.SetCursor(-1);
                return;
            }
            // The context button counts only while it is visible, because a Hidden button still
            // has a size and would otherwise block the tooltip over empty space.
            if (timelineContext.IsVisible && ptContext.X >= 0 && ptContext.X <= contextWidth && ptContext.Y >= 0 && ptContext.Y <= contextHeight)
            {
                _tooltip.IsOpen = false;
                parent.SetCursor(-1);
                return;
            }
            // For an indefinite repeat or time, the whole band to the right of the bar start
            // counts as bar area and closes the tooltip. Outside that band the tooltip is left in
            // whatever state it already had; only finite entries get it opened here.
            if(TimeLineBarDatas[0].IsIndefiniteRepeatCount||TimeLineBarDatas[0].IsIndefiniteTime)
            {
                if (ptTimelinebar.X >= 0 && ptTimelinebar.Y >= beginShift && ptTimelinebar.Y <= (timelinebarHeight - endShift))
                {
                    _tooltip.IsOpen = false;                    
                    return;
                }
            }
            else
            {
                _tooltip.IsOpen = true;
                parent.SetCursor(-1);
            }
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            // A double-click opens dialog 0x0001 through the notifier and marks the event handled,
            // except when LayoutType is 1 and SlideType is 2 or 3, where nothing happens.
            if (e.ClickCount == 2)
            {
                if (TimeLineBarDatas[0].LayoutType == 1)
                {
                    if (TimeLineBarDatas[0].SlideType == 3 ||
                        TimeLineBarDatas[0].SlideType == 2)
                    {
                        return;
                    }
                }

                Notify_PopUp_Dialog(0x0001);
                e.Handled = true;
            }
            else
            {
                // A single click only moves keyboard focus to the row when it does not have it
                // yet.
                if (!IsFocused)
                {
                    Focus();
                }
            }
        }

        #endregion

        #region private functions

        /// <summary>
        /// Measures the caption with the item's own font family, style, weight, stretch and size,
        /// so the width matches what the tooltip will draw; the brush does not affect the width.
        /// </summary>
        private double MeasureString(string candidate)
        {
            var formattedText = new FormattedText(
                candidate,
                System.Globalization.CultureInfo.CurrentUICulture,
                FlowDirection.LeftToRight,
                new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch),
                this.FontSize,
                Brushes.Black
                );

            return formattedText.Width;
        }

        /// <summary>
        /// Toggles between the unfold-button and fold-button states, swaps the arrow image to match
        /// and notifies with true when moving to the fold state and false when moving back. Other
        /// states ignore the click.
        /// </summary>
        public void OnExpand(object sender, RoutedEventArgs e)
        {
            if (TimeLineBarDatas[0].ItemUIState == Hsl.Controls.Manager.ItemUIState.IUS_GroupTopWithUnFoldButton)
            {
                TimeLineBarDatas[0].ItemUIState = Hsl.Controls.Manager.ItemUIState.IUS_GroupTopWithFoldButton;
                arrowImage.Source = HslControlEngineSite.Instance.Engine.ImageManager.GetImage("hor_fold.png", ImageCategory.ResBundle).Source;
                Notifier.Notify_OnExpand(TimeLineBarDatas[0].Index, true);
            }
            else if (TimeLineBarDatas[0].ItemUIState == Hsl.Controls.Manager.ItemUIState.IUS_GroupTopWithFoldButton)
            {
                TimeLineBarDatas[0].ItemUIState = Hsl.Controls.Manager.ItemUIState.IUS_GroupTopWithUnFoldButton;
                arrowImage.Source = HslControlEngineSite.Instance.Engine.ImageManager.GetImage("hor_unfold.png", ImageCategory.ResBundle).Source;
                Notifier.Notify_OnExpand(TimeLineBarDatas[0].Index, false);
            }
        }

        /// <summary>
        /// Every bar control redraws its background at the scroll area's new width, so the bar
        /// background always spans the visible width.
        /// </summary>
        private void scroll_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            int count = timelineControl.GetTimeLineBarControlCount();
           
            for (int i = 0; i < count; i++)
            {
                HslTimeLineBarControl barControl = timelineControl.GetTimeLineBarControlAt(i);
                if (barControl != null)
                {
                    barControl.DrawBackground(true, false, e.NewSize.Width);
                }
            }
        }

        #endregion

        #region static fields

        /// <summary>
        /// The fixed reference instant for every bar time: bar StartTime and EndTime values are
        /// offsets from it, and Notify_OnMove turns them back into milliseconds from it.
        /// </summary>
        static readonly DateTime currentDate = new DateTime(2016, 1, 1, 0, 0, 0);

        #endregion

        #region fields

        ScrollViewer scroll = null;

        HslTimeLineControl timelineControl = null;

        StackPanel linkTargetPannel = null;
        StackPanel groupPannel = null;
        StackPanel timelineBorder = null;
        Button groupButton = null;
        ExtendToolTip _tooltip = null;
        System.Windows.Controls.Image arrowImage = null;
        Grid listItemGrid = null;

        AutomationPeer automationPeer = null;

        /// <summary>
        /// Set by outside code before the template is applied to show the context button once;
        /// InitTimelineContext clears it.
        /// </summary>
        public bool isContextButtonShow = false;

        public HslTimeLineContextButtonImpl timelineContext { get; set; }
        public TimeLineData[] TimeLineBarDatas { get; set; }
        public ITimeLineNotify Notifier { get; set; }
        /// <summary>
        /// The seconds scale set through SetSecondsScale and passed to the timeline control when
        /// the template is applied.
        /// </summary>
        public double UnitSize { get; set; }

        #endregion

        #region DependencyProperty

        public static readonly DependencyProperty NumberProperty =
            DependencyProperty.Register("Number", typeof(string), typeof(HslAnimationTimelineListItem), new PropertyMetadata(null));
        public string Number
        {
            get
            {
                return (string)GetValue(NumberProperty);
            }

            set
            {
                SetValue(NumberProperty, value);
            }
        }

        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(HslAnimationTimelineListItem), new PropertyMetadata(null));
        public string Caption
        {
            get
            {
                return (string)GetValue(CaptionProperty);
            }

            set
            {
                SetValue(CaptionProperty, value);
            }
        }

        public static readonly DependencyProperty StartByImageProperty =
            DependencyProperty.Register("StartByImage", typeof(Talretec.Controls.Image), typeof(HslAnimationTimelineListItem), new PropertyMetadata(null));
        /// <summary>
        /// The three image properties share one ownership rule: setting a new image disposes the
        /// one it replaces and adds one to the new image's RefCount, while setting the same image
        /// again does nothing.
        /// </summary>
        public Talretec.Controls.Image StartByImage
        {
            get
            {
                return (Talretec.Controls.Image)GetValue(StartByImageProperty);
            }

            set
            {
                // The equality check keeps a re-assignment of the current image from disposing it
                // and counting it twice.
                if (StartByImage != value)
                {
                    if (StartByImage != null)
                    {
                        StartByImage.Dispose();
                    }
                    SetValue(StartByImageProperty, value);

                    if (value != null)
                    {
                        value.RefCount += 1;
                    }
                }
            }
        }
        
        public static readonly DependencyProperty AnimationTypeImageProperty =
            DependencyProperty.Register("AnimationTypeImage", typeof(Talretec.Controls.Image), typeof(HslAnimationTimelineListItem), new PropertyMetadata(null));
        public Talretec.Controls.Image AnimationTypeImage
        {
            get
            {
                return (Talretec.Controls.Image)GetValue(AnimationTypeImageProperty);
            }
            set
            {
                if (AnimationTypeImage != value)
                {
                    if (AnimationTypeImage != null)
                    {
                        AnimationTypeImage.Dispose();
                    }
                    SetValue(AnimationTypeImageProperty, value);

                    if (value != null)
                    {
                        value.RefCount += 1;
                    }
                }
            }
        }

        public static readonly DependencyProperty TimelineBarImageProperty =
            DependencyProperty.Register("TimelineBarImage", typeof(Talretec.Controls.Image), typeof(HslAnimationTimelineListItem), new PropertyMetadata(null));
        public Talretec.Controls.Image TimelineBarImage
        {
            get
            {
                return (Talretec.Controls.Image)GetValue(TimelineBarImageProperty);
            }
            set
            {
                if (TimelineBarImage != value)
                {
                    if (TimelineBarImage != null)
                    {
                        TimelineBarImage.Dispose();
                    }
                    SetValue(TimelineBarImageProperty, value);

                    if (value != null)
                    {
                        value.RefCount += 1;
                    }
                }
            }
        }

        #endregion
        
        /// <summary>
        /// Becomes true after the first Dispose(bool) call; once set, any later Dispose call
        /// returns at once.
        /// </summary>
        private bool disposed;
    }
}
