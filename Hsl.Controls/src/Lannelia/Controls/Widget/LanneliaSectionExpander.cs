/*
 * Renders one collapsible section of a slide thumbnail panel and mirrors its state into the
 * enclosing LanneliaThumbnailViewCtrl. OnApplyTemplate finds that control and the template parts,
 * copies the matching section's title and expanded flag from SectionItems, and attaches mouse
 * handlers to the header parts. Expanding or collapsing animates the content's vertical
 * LayoutTransform scale and writes the new flag back to the control, unless IsEventLock is set.
 * Header clicks either check this section, clearing the check on sibling expanders, or compute an
 * insertion caret position before or after the section from where the click fell relative to the
 * header border.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Data;
using System.Windows.Input;
using Hsl.Controls.Util;

using Hsl.Controls.ViewModel;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Collapsible section header in the slide thumbnail panel. It expects DataContext to be a
    /// CollectionViewGroup whose Name is the section Guid string. Most handlers do nothing when
    /// that cast fails or when no enclosing LanneliaThumbnailViewCtrl was found.
    /// </summary>
    public class LanneliaSectionExpander : Expander, IDisposable
    {
        #region 事件定义
        /// <summary>
        /// 当选中Section状态修改时引发。
        /// </summary>
        public static readonly RoutedEvent IsExpandedChangedEvent = EventManager.RegisterRoutedEvent("IsExpandedChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(LanneliaSectionExpander));
        #endregion

        #region 属性定义
        /// <summary>
        /// 表头元素Part。
        /// </summary>
        public FrameworkElement PartHeader { get; private set; }

        /// <summary>
        /// 表头内容元素Part。
        /// </summary>
        public FrameworkElement PartHeaderContent { get; private set; }

        /// <summary>
        /// 内容元素Part。
        /// </summary>
        public FrameworkElement PartContent { get; private set; }

        /// <summary>
        /// 选中按钮元素Part。
        /// </summary>
        public FrameworkElement PartToggleButton { get; private set; }

        /// <summary>
        /// 表头背景框元素Part。
        /// </summary>
        public FrameworkElement PartHeaderBorder { get; private set; }

        /// <summary>
        /// 启用事件锁定。
        /// </summary>
        public bool IsEventLock { get; set; }
        #endregion

        #region 依赖属性定义
        /// <summary>
        /// 当前<see cref="LanneliaSectionExpander"/>是否为选中状态。
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked",
            typeof(bool),
            typeof(LanneliaSectionExpander),
            new PropertyMetadata(false));
        #endregion

        #region 依赖属性定义
        /// <summary>
        /// 当前<see cref="LanneliaSectionExpander"/>标题。
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title",
            typeof(string),
            typeof(LanneliaSectionExpander),
            new PropertyMetadata(""));
        #endregion

        #region 依赖属性定义
        public static readonly DependencyProperty IsMoveProperty =
            DependencyProperty.Register(
            "IsMove",
            typeof(bool),
            typeof(LanneliaSectionExpander),
            new PropertyMetadata(false));
        #endregion

        /// <summary>
        /// 获取或设置一个值，该值指示<see cref="LanneliaSectionExpander"/>是否为选中状态。
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }
            // Only this CLR setter pushes the selection to the thumbnail control; values arriving
            // through bindings, styles or a direct SetValue change IsChecked without calling
            // SetSelectSlideSectionIndex. Setting false never notifies the control.
            set
            {
                SetValue(IsCheckedProperty, value);
                if (value == true)
                {
                    CollectionViewGroup wItem = DataContext as CollectionViewGroup;
                    if (wItem != null && ThumbnailViewCtrl != null)
                    {
                        // The group's Name carries the section Guid as a string; the cast throws
                        // if Name holds any other type.
                        ThumbnailViewCtrl.SetSelectSlideSectionIndex((string)wItem.Name);
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置当前<see cref="LanneliaSectionExpander"/>的标题。
        /// </summary>
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public bool IsMove
        {
            get
            {
                return (bool)GetValue(IsMoveProperty);
            }
            set
            {
                SetValue(IsMoveProperty, value);
            }
        }

        public event RoutedEventHandler IsExpandedChanged
        {
            add { AddHandler(IsExpandedChangedEvent, value); }
            remove { RemoveHandler(IsExpandedChangedEvent, value); }
        }

        /// <summary>
        /// Nearest LanneliaThumbnailViewCtrl ancestor, refreshed in OnApplyTemplate and cleared by
        /// Dispose; the handlers check it for null before each use and skip that work when it is
        /// absent.
        /// </summary>
        private LanneliaThumbnailViewCtrl ThumbnailViewCtrl { get; set; }

        static LanneliaSectionExpander()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaSectionExpander), new FrameworkPropertyMetadata(typeof(LanneliaSectionExpander)));
            // WPF merges this PropertyChangedCallback with the one Expander already registers, so
            // Expander's own change handling, which calls OnExpanded or OnCollapsed, still runs
            // alongside the animation callback below.
            Expander.IsExpandedProperty.OverrideMetadata(typeof(LanneliaSectionExpander), new FrameworkPropertyMetadata(IsExpandedPropertyChanged));
        }

        public LanneliaSectionExpander()
            : base()
        {
            IsEventLock = false;
            IsMove = false;
        }

        #region IDisposable 成员
        private bool disposed;
        public void Dispose()
        {
            Dispose(true);
        }
        private void Dispose(bool disposing)
        {
            // Repeat calls return here, so Dispose can be called more than once.
            if (disposed) return;
            if (disposing)
            {
                // Must run before the parts are set to null below: UnregisterEvent detaches from
                // whatever parts are currently held, so clearing them first would leave the mouse
                // handlers attached.
                UnregisterEvent();
                ThumbnailViewCtrl = null;
                PartHeader = null;
                PartHeaderContent = null;
                PartContent = null;
                PartToggleButton = null;
                PartHeaderBorder = null;
            }
            disposed = true;
        }

        #endregion

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Looked up on each template application. When the expander has no
            // LanneliaThumbnailViewCtrl ancestor, this is null and selection, caret placement and
            // state sync are all skipped.
            ThumbnailViewCtrl = LanneliaSearchControl.GetParent(this, typeof(LanneliaThumbnailViewCtrl), true) as LanneliaThumbnailViewCtrl;

            // Each lookup yields null when the template lacks that named part; RegisterEvent skips
            // a missing header part, but the header click handlers read PartHeaderBorder directly,
            // so PART_HeaderBorder must exist for them.
            PartHeaderBorder = GetTemplateChild("PART_HeaderBorder") as FrameworkElement;
            PartHeader = GetTemplateChild("PART_Header") as FrameworkElement;
            PartHeaderContent = GetTemplateChild("PART_HeaderContent") as FrameworkElement;
            PartContent = GetTemplateChild("PART_Content") as FrameworkElement;
            PartToggleButton = GetTemplateChild("ToggleButton") as FrameworkElement;

            CollectionViewGroup wItem = DataContext as CollectionViewGroup;
            if (wItem != null && ThumbnailViewCtrl != null)
            {
                // Scans every entry rather than stopping at the first match, so if two entries
                // share the Guid the last one sets the title and expanded state.
                foreach (LanneliaSectionItem wSectionItem in ThumbnailViewCtrl.SectionItems)
                {
                    // Name is compared against DependencyProperty.UnsetValue before the string
                    // cast, so an unset name skips the entry instead of throwing.
                    if (wItem.Name != DependencyProperty.UnsetValue && (string)wItem.Name == wSectionItem.Guid)
                    {
                        Title = wSectionItem.SectionName;

                        ScaleTransform st = null;
                        // The content starts fully shown (ScaleY 1) or fully flattened (ScaleY 0)
                        // with no animation; a fresh ScaleTransform is built on each match so the
                        // animation in IsExpandedPropertyChanged has an unfrozen transform to
                        // drive.
                        if (wSectionItem.IsExpanded)
                        {
                            st = new ScaleTransform(1, 1);
                        }
                        else
                        {
                            st = new ScaleTransform(1, 0);
                        }

                        if (PartContent != null)
                        {
                            // LayoutTransform, unlike RenderTransform, takes part in measuring, so
                            // ScaleY 0 shrinks the content's layout height to zero and the
                            // elements below move up.
                            PartContent.LayoutTransform = st;
                        }

                        // If this differs from the current value, the change callback animates and
                        // OnExpanded or OnCollapsed runs SyncExpanded, which sends the same flag
                        // back to the control unless IsEventLock is set.
                        IsExpanded = wSectionItem.IsExpanded;
                    }
                }
            }

            RegisterEvent();
        }

        protected override void OnCollapsed()
        {
            // Neither override calls the Expander base method, so the Expanded and Collapsed
            // routed events are not raised from here; their only work is pushing the new
            // IsExpanded value to the thumbnail control.
            SyncExpanded();
        }

        protected override void OnExpanded()
        {
            SyncExpanded();
        }

        /// <summary>
        /// Runs after each change of IsExpanded on an instance of this class. Opening animates
        /// PartContent's LayoutTransform ScaleY from 0 to 1 and closing from 1 to 0, each over 0.2
        /// seconds, so the content unfolds or folds vertically; the thumbnail control then
        /// refreshes its adorner.
        /// </summary>
        private static void IsExpandedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            LanneliaSectionExpander wExpander = d as LanneliaSectionExpander;
            if (wExpander == null)
            {
                return;
            }
            DoubleAnimation wDoubleAnimation = null;

            if ((bool)e.NewValue == true)
            {
                ////显示
                wDoubleAnimation = new DoubleAnimation() { From = 0.0, To = 1.0, Duration = new Duration(TimeSpan.FromSeconds(0.2)) };
            }
            else
            {
                ////隐藏
                wDoubleAnimation = new DoubleAnimation() { From = 1.0, To = 0.0, Duration = new Duration(TimeSpan.FromSeconds(0.2)) };
            }


            if (wDoubleAnimation != null)
            {
                Storyboard wStoryboard = new Storyboard();
                wStoryboard.Children.Add(wDoubleAnimation);
                Storyboard.SetTarget(wStoryboard, wExpander.PartContent);
                // The property path requires PartContent.LayoutTransform to be a ScaleTransform;
                // OnApplyTemplate installs one only when the group's Name matches an entry in
                // SectionItems.
                Storyboard.SetTargetProperty(wDoubleAnimation, new PropertyPathConverter().ConvertFromString("(FrameworkElement.LayoutTransform).(ScaleTransform.ScaleY)") as PropertyPath);
                // With the default HoldEnd fill, ScaleY stays at the end value once the 0.2
                // seconds are over, overriding the local value OnApplyTemplate set until a new
                // transform replaces it.
                wStoryboard.Begin(wExpander);

                if (wExpander.ThumbnailViewCtrl != null)
                {
                    // Called as soon as the storyboard begins, not when it completes.
                    wExpander.ThumbnailViewCtrl.UpdateAdorner();
                }
            }
        }

        ////在Header上的鼠标点击事件(主要控制ThumbnailViewCtrl的Section或者Item的Caret)
        private void PartHeader_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A single press moves keyboard focus to the thumbnail control before any position
            // logic, so the focus change happens even when the section lookup below returns -1.
            if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed && ThumbnailViewCtrl != null)
            {
                ThumbnailViewCtrl.OnSetFocusEvent(e);
                ThumbnailViewCtrl.Focus();
            }

            if (ThumbnailViewCtrl != null)
            {
                // GetSectionIndex returns -1 only when the control or group is missing; a group
                // whose Name matches no entry yields the SectionItems count instead and processing
                // continues.
                int wSectionIndex = GetSectionIndex();

                if (wSectionIndex == -1)
                {
                    return;
                }

                bool wBoolTag = false;

                ThumbnailViewCtrl.IsEndInsertData = false;

                Point wPoint = e.GetPosition(this);

                // The header border's bounds are mapped into this expander's coordinates so they
                // compare directly with the click point from e.GetPosition(this); the click is
                // then classed as above, below or inside that rectangle.
                GeneralTransform wGeneralTransform = PartHeaderBorder.TransformToAncestor(this);
                Rect wJudgeRect = wGeneralTransform.TransformBounds(new Rect(new Point(0, 0), PartHeaderBorder.RenderSize));

                LanneliaThumbnailInsertData wData;

                // Above the header, the caret goes after the last item of the previous section.
                // Example: clicking above section 2 when section 1 holds 5 items gives (1, 5,
                // true). For section 0 the index stays 0 and the count stays -1, giving (0, -1,
                // true).
                if (wJudgeRect.Y > wPoint.Y)
                {
                    ////Header的上方
                    int wItemCount = -1;
                    if (wSectionIndex > 0)
                    {
                        wSectionIndex--;
                        LanneliaSectionItem item = ThumbnailViewCtrl.GetSectionItemAt(wSectionIndex);
                        if (item != null)
                        {
                            wItemCount = ThumbnailViewCtrl.GetSectionItemCount(item.Guid);
                        }
                        else
                        {
                            // A missing previous entry falls back to position 0 in that section.
                            wItemCount = 0;
                        }
                    }
                    wData = new LanneliaThumbnailInsertData(wSectionIndex, wItemCount, true);
                }
                else if (wJudgeRect.Bottom < wPoint.Y)
                {
                    ////Header的下方
                    int wItemIndex = 0;
                    // Below the header, an expanded section puts the caret before its first item
                    // (0) and a collapsed one after its last, at the group's ItemCount. Example: a
                    // collapsed section with 4 items gives (sectionIndex, 4, true).
                    if (!IsExpanded)
                    {
                        wItemIndex = GetItemCount();
                    }

                    // GetItemCount reports -1 without a group; the clamp keeps the position at 0
                    // then.
                    if (wItemIndex < 0)
                    {
                        wItemIndex = 0;
                    }

                    wData = new LanneliaThumbnailInsertData(wSectionIndex, wItemIndex, true);
                }
                else
                {
                    ////Header的范围内
                    if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
                    {
                        // Inside the header a single press checks this section, which also clears
                        // the check on sibling expanders, and records this expander as the
                        // control's MoveSelectItem.
                        CheckExpander();
                        if (ThumbnailViewCtrl != null)
                        {
                            ThumbnailViewCtrl.MoveSelectItem = this;
                        }
                    }

                    // The second click of a double-click arrives as its own event with ClickCount
                    // 2 and toggles the section; the first click of the pair already went through
                    // the single-press branch.
                    if (e.ClickCount == 2 && e.ButtonState == MouseButtonState.Pressed)
                    {
                        if (IsExpanded)
                        {
                            IsExpanded = false;
                        }
                        else
                        {
                            IsExpanded = true;
                        }
                    }
                    // Header clicks end here without touching the insertion caret.
                    e.Handled = true;
                    return;
                }

                // The old caret is removed and a new one placed only when the computed position is
                // not Equal to the control's current InsertData, so repeated clicks at the same
                // spot leave it in place.
                if (!wData.Equals(ThumbnailViewCtrl.InsertData))
                {
                    ThumbnailViewCtrl.RemoveCaretAdorner(true);
                    wBoolTag = true;
                }

                if (wBoolTag)
                {
                    ThumbnailViewCtrl.OnExecuteInsertCursor(wData.SectionIndex, wData.ThumbnailIndex, wData.IsValid);
                }

                // Clears MoveSelectItem, so only presses inside the header leave this expander
                // recorded there.
                ThumbnailViewCtrl.MoveSelectItem = null;
                e.Handled = true;
            }
        }

        ////在Header上的鼠标抬起事件
        private void PartHeader_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Starts as a zero-size rect at the origin; if the mapping below throws, only the
            // point (0, 0) can pass the hit test.
            Rect wToggleButtonRect = new Rect();
            try
            {
                // TransformToAncestor throws when PartToggleButton is not a visual descendant of
                // this expander, and a null part throws as well; the catch below logs the message
                // and leaves the rect as it was.
                GeneralTransform wGeneralTransform = PartToggleButton.TransformToAncestor(this);
                wToggleButtonRect = wGeneralTransform.TransformBounds(new Rect(new Point(0, 0), PartToggleButton.RenderSize));
                // Widens the hit area by 4 units on each side horizontally, leaving the height
                // unchanged. Example: a 16-wide button at x = 10 then covers x 6 to 30.
                wToggleButtonRect.Inflate(4, 0);
            }
            catch (Exception e1)
            {
                System.Diagnostics.Debug.WriteLine(e1.Message);
            }

            Point wPoint = e.GetPosition(this);

            // Releasing inside that area flips IsExpanded, which runs the animation callback and
            // SyncExpanded.
            if (wToggleButtonRect.Contains(wPoint))
            {
                if (IsExpanded)
                {
                    IsExpanded = false;
                }
                else
                {
                    IsExpanded = true;
                }
            }
        }

        private void PartHeader_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same focus move and position classification as the left-button handler; the
            // difference is that a press inside the header also opens the section context menu.
            if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed && ThumbnailViewCtrl != null)
            {
                ThumbnailViewCtrl.OnSetFocusEvent(e);
                ThumbnailViewCtrl.Focus();
            }

            if (ThumbnailViewCtrl != null)
            {
                int wSectionIndex = GetSectionIndex();

                if (wSectionIndex == -1)
                {
                    return;
                }

                bool wBoolTag1 = false;

                ThumbnailViewCtrl.IsEndInsertData = false;

                Point wPoint = e.GetPosition(this);

                GeneralTransform wGeneralTransform = PartHeaderBorder.TransformToAncestor(this);
                Rect wJudgeRect = wGeneralTransform.TransformBounds(new Rect(new Point(0, 0), PartHeaderBorder.RenderSize));


                bool wBoolTag = false;

                // Placeholder that is replaced in the above and below branches; wBoolTag records
                // whether either branch ran, and the placeholder itself is never passed on.
                LanneliaThumbnailInsertData wInsertData = new LanneliaThumbnailInsertData(-1, -1, false);

                if (wJudgeRect.Y > wPoint.Y)
                {
                    ////Header的上方
                    int wItemCount = -1;
                    if (wSectionIndex > 0)
                    {
                        wSectionIndex--;
                        LanneliaSectionItem item = ThumbnailViewCtrl.GetSectionItemAt(wSectionIndex);
                        if (item != null)
                        {
                            wItemCount = ThumbnailViewCtrl.GetSectionItemCount(item.Guid);
                        }
                        else
                        {
                            wItemCount = 0;
                        }
                    }
                    wInsertData = new LanneliaThumbnailInsertData(wSectionIndex, wItemCount, true);

                    wBoolTag = true;
                }
                else if (wJudgeRect.Bottom < wPoint.Y)
                {
                    ////Header的下方
                    int wItemIndex = 0;
                    if (!IsExpanded)
                    {
                        wItemIndex = GetItemCount();
                    }

                    if (wItemIndex < 0)
                    {
                        wItemIndex = 0;
                    }

                    wInsertData = new LanneliaThumbnailInsertData(wSectionIndex, wItemIndex, true);

                    wBoolTag = true;
                }

                if (wBoolTag)
                {
                    if (!wInsertData.Equals(ThumbnailViewCtrl.InsertData))
                    {
                        ThumbnailViewCtrl.RemoveCaretAdorner(true);
                        wBoolTag1 = true;
                    }

                    if (wBoolTag1)
                    {
                        ThumbnailViewCtrl.OnExecuteInsertCursor(wInsertData.SectionIndex, wInsertData.ThumbnailIndex, wInsertData.IsValid);
                    }

                    ThumbnailViewCtrl.MoveSelectItem = null;
                    e.Handled = true;

                }
                else
                {
                    if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
                    {
                        CheckExpander();
                        if (ThumbnailViewCtrl != null)
                        {
                            ThumbnailViewCtrl.MoveSelectItem = this;
                        }
                        if (ThumbnailViewCtrl != null)
                        {
                            // Requests the section context menu after this section has been
                            // checked and recorded as MoveSelectItem.
                            ThumbnailViewCtrl.OnExecuteContextMenu(SelectItemType.Section);
                        }
                    }

                    if (e.ClickCount == 2 && e.ButtonState == MouseButtonState.Pressed)
                    {
                        if (IsExpanded)
                        {
                            IsExpanded = false;
                        }
                        else
                        {
                            IsExpanded = true;
                        }
                    }
                    e.Handled = true;
                }
            }
        }

        ////在Header背景区上的鼠标点击事件
        private void PartHeaderBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks on the header background need no position test: a single press focuses the
            // control, checks this section and records it as MoveSelectItem, and a double-click
            // toggles it.
            if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
            {
                if (ThumbnailViewCtrl != null)
                {
                    ThumbnailViewCtrl.OnSetFocusEvent(e);
                    ThumbnailViewCtrl.Focus();
                }
                CheckExpander();
                if (ThumbnailViewCtrl != null)
                {
                    ThumbnailViewCtrl.MoveSelectItem = this;
                }
            }

            if (e.ClickCount == 2 && e.ButtonState == MouseButtonState.Pressed)
            {
                if (IsExpanded)
                {
                    IsExpanded = false;
                }
                else
                {
                    IsExpanded = true;
                }
            }
            // Marked handled for every click count and button state, so the press goes no further
            // along the route.
            e.Handled = true;
        }

        ////在Header背景区上的鼠标右键按下事件
        private void PartHeaderBorder_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same as the left-button background handler, but opens the section context menu
            // instead of recording MoveSelectItem.
            if (e.ClickCount == 1 && e.ButtonState == MouseButtonState.Pressed)
            {
                if (ThumbnailViewCtrl != null)
                {
                    ThumbnailViewCtrl.OnSetFocusEvent(e);
                    ThumbnailViewCtrl.Focus();
                }
                CheckExpander();
                if (ThumbnailViewCtrl != null)
                {
                    ThumbnailViewCtrl.OnExecuteContextMenu(SelectItemType.Section);
                }
            }

            if (e.ClickCount == 2 && e.ButtonState == MouseButtonState.Pressed)
            {
                if (IsExpanded)
                {
                    IsExpanded = false;
                }
                else
                {
                    IsExpanded = true;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisterEvent()
        {
            if (PartHeaderBorder != null)
            {
                PartHeaderBorder.MouseLeftButtonDown += new MouseButtonEventHandler(PartHeaderBorder_MouseLeftButtonDown);
                PartHeaderBorder.MouseRightButtonDown += new MouseButtonEventHandler(PartHeaderBorder_MouseRightButtonDown);
            }

            if (PartHeader != null)
            {
                PartHeader.MouseLeftButtonDown += new MouseButtonEventHandler(PartHeader_MouseLeftButtonDown);
                PartHeader.MouseLeftButtonUp += new MouseButtonEventHandler(PartHeader_MouseLeftButtonUp);
                PartHeader.MouseRightButtonDown += new MouseButtonEventHandler(PartHeader_MouseRightButtonDown);
            }
        }

        private void UnregisterEvent()
        {
            if (PartHeaderBorder != null)
            {
                // Removing with a freshly built delegate works because delegates compare equal by
                // target and method, so these match the ones added in RegisterEvent.
                PartHeaderBorder.MouseLeftButtonDown -= new MouseButtonEventHandler(PartHeaderBorder_MouseLeftButtonDown);
                PartHeaderBorder.MouseRightButtonDown -= new MouseButtonEventHandler(PartHeaderBorder_MouseRightButtonDown);
            }

            if (PartHeader != null)
            {
                PartHeader.MouseLeftButtonDown -= new MouseButtonEventHandler(PartHeader_MouseLeftButtonDown);
                PartHeader.MouseLeftButtonUp -= new MouseButtonEventHandler(PartHeader_MouseLeftButtonUp);
                PartHeader.MouseRightButtonDown -= new MouseButtonEventHandler(PartHeader_MouseRightButtonDown);
            }
        }

        private void CheckExpander()
        {
            // Walks up to the thumbnail panel and clears IsChecked on the expander that
            // GetDescendantByType returns for each of its children, then checks this one, leaving
            // this section the checked one.
            LanneliaThumbnailViewCtrlPanel wTAP = LanneliaSearchControl.GetParent(this, typeof(LanneliaThumbnailViewCtrlPanel), true) as LanneliaThumbnailViewCtrlPanel;
            if (wTAP != null)
            {
                foreach (UIElement element in wTAP.Children)
                {
                    LanneliaSectionExpander wMaterialPlayListItemExpander = LanneliaSearchControl.GetDescendantByType(element, typeof(LanneliaSectionExpander)) as LanneliaSectionExpander;
                    if (wMaterialPlayListItemExpander != null)
                    {
                        // Clearing goes through the IsChecked setter, but false makes no call to
                        // the thumbnail control; this expander may be cleared here too before the
                        // line below checks it again.
                        wMaterialPlayListItemExpander.IsChecked = false;
                    }
                }
            }
            // Setting true last sends this section's Guid to SetSelectSlideSectionIndex through
            // the setter.
            IsChecked = true;
        }

        /// <summary>
        /// 同步扩展标识
        /// </summary>
        private void SyncExpanded()
        {
            // IsEventLock lets callers change IsExpanded without that change being sent back to
            // the control.
            if (IsEventLock)
            {
                return;
            }

            CollectionViewGroup wItem = DataContext as CollectionViewGroup;
            if (wItem != null && ThumbnailViewCtrl != null)
            {
                // Passes the flag with the group's Name, the same Guid that OnApplyTemplate
                // matches against SectionItems.
                ThumbnailViewCtrl.SetSlideSectionExpanded((string)wItem.Name, IsExpanded);
            }
        }

        /// <summary>
        /// 得到Section在整体之中的串号
        /// </summary>
        /// <returns></returns>
        private int GetSectionIndex()
        {
            if (ThumbnailViewCtrl == null)
            {
                return -1;
            }

            CollectionViewGroup wItem = DataContext as CollectionViewGroup;
            if (wItem == null)
            {
                return -1;
            }

            // Position of this section's Guid in SectionItems, found by linear scan. Example: with
            // entries A, B, C and this group named B the result is 1; with no match the loop runs
            // out and the result is 3, the entry count, not -1.
            int wIndex = 0;
            foreach (LanneliaSectionItem wSectionItem in ThumbnailViewCtrl.SectionItems)
            {
                if (wSectionItem.Guid == (string)wItem.Name)
                {
                    break;
                }
                wIndex++;
            }

            return wIndex;
        }

        /// <summary>
        /// 得到完整素材数量
        /// </summary>
        /// <returns></returns>
        private int GetItemCount()
        {
            if (this.DataContext == null)
            {
                return -1;
            }
            CollectionViewGroup wItem = DataContext as CollectionViewGroup;
            if (wItem == null)
            {
                return -1;
            }

            // The number of items in the group; the click handlers use it as the insertion
            // position after the last item.
            return wItem.ItemCount;
        }
    }
}
