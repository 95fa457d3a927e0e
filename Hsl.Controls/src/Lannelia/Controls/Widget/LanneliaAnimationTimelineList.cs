/*
 * Keeps a list of timeline rows, one LanneliaAnimationTimelineListItem each, behind a widget whose
 * native list control is created on demand by GetImpl, and keeps those rows in step with a
 * LanneliaAnimationTimelineRuler. Item edits and programmatic selection raise the list's
 * IsEventLock around the change and lower it afterwards. Horizontal scroll, seconds scale and
 * timeline visibility are pushed to every row in turn, while scroll offset and scale are read back
 * from row 0. During preview playback, OnStartAnimationProgress, OnAnimationProgress and
 * OnEndAnimationProgress are called in that order. They create, move and remove a progress line on
 * a canvas named "myCanvas" in the parent grid. They also redraw row backgrounds so that rows
 * whose ProgressIndex equals CurrentProcessIndex are drawn with the selected flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Widget wrapper around a list control that is created on first use. It holds one
    /// LanneliaAnimationTimelineListItem row per animation and drives preview playback
    /// highlighting.
    /// </summary>
    public class LanneliaAnimationTimelineList : Talretec.Controls.Widgets.Widget
    {
        private LanneliaAnimationTimelineListImpl m_Impl = null;

        /// <summary>
        /// Progress index being played. OnStartAnimationProgress sets it, OnAnimationProgress
        /// compares it with GetLastProgressIndex, and OnEndAnimationProgress resets it to -1.
        /// </summary>
        public int CurrentProcessIndex { get; set; }
        /// <summary>
        /// The last progress index that ReDrawChildrensBackground matched to a row. A repeat call
        /// with the same index returns without redrawing, and OnEndAnimationProgress resets it to
        /// -1.
        /// </summary>
        int	LastProcessIndex;
        public bool IsPlayButtonPressed;
        public bool IsItemSelected;
        // 메인 Control이 이 Control 을 사용하기 전에 Control  값들을 초기화하는 것으로...
        public LanneliaAnimationTimelineList(Engine engine) : base(engine)
        {
            afterDragIndexs.Clear();
        }

        #region Dispose
        private bool disposed = false;
        /// <summary>
        /// The disposed flag makes repeated calls do nothing. The list control is disposed and
        /// dropped only when disposing is true, while base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (m_Impl != null)
                {
                    m_Impl.Dispose();
                    m_Impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }
        #endregion
        public bool IsChagedTime;
        /// <summary>
        /// Every member reaches the list control through here, so the first call of any of them
        /// creates it.
        /// </summary>
        private LanneliaAnimationTimelineListImpl GetImpl()
        {
            if (m_Impl == null)
            {
                m_Impl = new LanneliaAnimationTimelineListImpl();
                
            }
            return m_Impl;
        }

        /// <summary>
        /// Always returns null, so this widget never exposes child views by id.
        /// </summary>
        public override Talretec.Foundation.Interface.ITalretecView  Find(String id, bool descendant) { return null; }
        /// <summary>
        /// Nothing happens unless the widget is shown and has an Updater. Otherwise the Updater
        /// receives this widget and the flag unchanged.
        /// </summary>
        public override void Update(int flag)
        {
            if (this.Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show) return;

            if (this.Updater == null) return;
            
            this.Updater.Update(this, flag);
        }

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        /// <summary>
        /// Before the base mnemonic handling, it focuses the list and selects every row.
        /// </summary>
        public override IMnemonicContainer DoMnemonic()
        {           
            GetImpl().Focus();
            GetImpl().SelectAll();

            return base.DoMnemonic();
        }

        /// <summary>
        /// IsEventLock is set only for the duration of the collection change. InsertItem, RemoveAt,
        /// Clear and the selection setters below use the same bracket.
        /// </summary>
        public void AddItem(LanneliaAnimationTimelineListItem item)
        {
            GetImpl().IsEventLock = true;
            GetImpl().Items.Add(item);
            GetImpl().IsEventLock = false;
        }

        public void InsertItem(int index, LanneliaAnimationTimelineListItem item)
        {
            GetImpl().IsEventLock = true;
            GetImpl().Items.Insert(index, item);
            GetImpl().IsEventLock = false;
        }

        /// <summary>
        /// Returns false and leaves the rows untouched when index is negative or not below the
        /// count, e.g. index 3 in a three-row list. The lock is still raised and lowered.
        /// </summary>
        public bool RemoveAt(int index)
        {
            bool bRet = false;
            GetImpl().IsEventLock = true;
            int count = GetCount();
            if (index >= 0 && index < count)
            {
	            GetImpl().Items.RemoveAt(index);
                bRet = true;
            }
            GetImpl().IsEventLock = false;
            return bRet;
        }

        /// <summary>
        /// Returns null for an out-of-range index, and also when the entry at that position is not
        /// a LanneliaAnimationTimelineListItem.
        /// </summary>
        public LanneliaAnimationTimelineListItem GetItem(int index)
        {
            if (index < 0 || index >= GetImpl().Items.Count)
            {
                return null;
            }
            return GetImpl().Items[index] as LanneliaAnimationTimelineListItem;
        }

        public void Clear()
        {
            GetImpl().IsEventLock = true;
            GetImpl().Items.Clear();
            GetImpl().IsEventLock = false;
        }

        public int GetCount()
        {
            return GetImpl().Items.Count;
        }

        public int GetSelectedItemsCount()
        {
            return GetImpl().SelectedItems.Count;
        }

        /// <summary>
        /// The setter replaces the list object itself, so callers holding the old list no longer
        /// see later changes.
        /// </summary>
        public List<int> AfterDragIndexs
        {
            get { return afterDragIndexs; }
            set { afterDragIndexs = value; }
        }


        private List<int> afterDragIndexs = new List<int>();



        /// <summary>
        /// Returns the row's first bar data only, so a row must have at least one entry in
        /// TimeLineBarDatas. Returns null for an out-of-range index or a non-row entry.
        /// </summary>
        public TimeLineData GetItemData(int index)
        {

            int nCount = GetCount();
            if (index >= 0 && index < nCount)
            {
                object item = GetImpl().Items[index];
                if (item is LanneliaAnimationTimelineListItem)
                {
                    return (item as LanneliaAnimationTimelineListItem).TimeLineBarDatas[0];
                }
            }
            return null;
        }

        /// <summary>
        /// 선택된 Item들중에 가장 위쪽에 위치하는 Item의 Index을 반환한다.
        /// </summary>
        /// <returns></returns>
        public int GetTopSelectIndex()
        {
            if (GetSelectedItemsCount() == 0)
            {
                return -1;
            }
            // Starts from the last index and keeps the minimum. Example: five rows with rows 2 and
            // 4 selected gives 4, then 2.
            int topIndex = GetCount() - 1;
            int curIndex;
            // The foreach casts every selected entry, so all selected items must be
            // LanneliaAnimationTimelineListItem.
            foreach (LanneliaAnimationTimelineListItem item in GetImpl().SelectedItems)
            {
                curIndex = GetImpl().Items.IndexOf(item);
                if (topIndex > curIndex)
                {
                    topIndex = curIndex;
                }
            }

            return topIndex;
        }

        /// <summary>
        /// 선택된 Item들중에 가장 아래쪽에 위치하는 Item의 Index을 반환한다.
        /// </summary>
        /// <returns></returns>
        public int GetBottomSelectIndex()
        {
            if (GetSelectedItemsCount() == 0)
            {
                return -1;
            }
            // Starts from 0 and keeps the maximum. Example: rows 1 and 3 selected gives 1, then 3.
            int bottomIndex = 0;
            int curIndex;
            foreach (LanneliaAnimationTimelineListItem item in GetImpl().SelectedItems)
            {
                curIndex = GetImpl().Items.IndexOf(item);
                if (bottomIndex < curIndex)
                {
                    bottomIndex = curIndex;
                }
            }

            return bottomIndex;
        }

        /// <summary>
        /// Scans from the top and returns the position of the first row whose context button exists
        /// and is Visible. Returns -1 when no row has one.
        /// </summary>
        public int GetLastSelectedIndex()
        {
            int cnt = 0;
            foreach (LanneliaAnimationTimelineListItem item in GetImpl().Items)
            {
                LanneliaTimeLineContextButtonImpl impl = item.GetTimelineContextButton();
                if (impl != null && impl.Visibility == System.Windows.Visibility.Visible)
                {
                    return cnt;
                }
                cnt++;
            }
            return -1;
        }

        /// <summary>
        /// The selected index is assigned without the event lock. An out-of-range value is still
        /// assigned, but only an in-range row gets keyboard focus, and only if it is not already
        /// focused.
        /// </summary>
        public void SetSelectedIndex(int index)
        {
            GetImpl().SelectedIndex = index;
            int nCount = GetCount();
            if (index >= 0 && index < nCount)
            {
                LanneliaAnimationTimelineListItem item = GetImpl().Items[index] as LanneliaAnimationTimelineListItem;
                if (item != null && !item.IsFocused)
                {
                    item.Focus();
                }
            }

        }

        /// <summary>
        /// Same assignment as SetSelectedIndex, but inside the event lock and without moving focus.
        /// </summary>
        public void SetSelectedIndexByEventLock(int index)
        {
            GetImpl().IsEventLock = true;
            GetImpl().SelectedIndex = index;
            GetImpl().IsEventLock = false;
        }

        /// <summary>
        /// Replaces the selection with the rows at the given positions and switches the list to
        /// Extended mode so that several rows can stay selected. LastSelectedItemIndex is reset to
        /// -1 whenever an earlier selection was cleared.
        /// </summary>
        public void SetSelectedIndex(List<int> curSelects)
        {
            LanneliaAnimationTimelineListImpl impl = GetImpl();
            if (impl != null)
            {
                impl.IsEventLock = true;
                impl.SelectionMode = SelectionMode.Extended;
                if (impl.SelectedItems.Count > 0)
                {
                    impl.SelectedItems.Clear();
                    impl.LastSelectedItemIndex = -1;
                }
                foreach (int index in curSelects)
                {
                    // Positions at or beyond the row count are skipped here. The notifier below
                    // still receives curSelects exactly as passed in.
                    if (index < impl.Items.Count)
                        impl.SelectedItems.Add(impl.Items[index]);
                }
            

                ITimeLineNotify notify = GetImpl().GetNotifier();
                if (notify != null)
                {
                    notify.Notify_SelectItems(curSelects);
                }
                impl.IsEventLock = false;
            }
          

        }

        /// <summary>
        /// Selects each row whose first bar's TimenodeID, cast to int, equals the Value of any
        /// pair; pair Keys are not read. SelectionMode is left as it is. Example: rows 0 and 3
        /// match, so localSelect becomes [0, 3] and that list is what the notifier receives.
        /// </summary>
        public void SetSelectedIndex(List<KeyValuePair<int, int>> selectItems)
        {
            LanneliaAnimationTimelineListImpl impl = GetImpl();
            impl.IsEventLock = true;
            if (impl.SelectedItems.Count > 0)
            {
                impl.SelectedItems.Clear();
                impl.LastSelectedItemIndex = -1;
            }
            List<int> localSelect = new List<int>();
            int j = 0;
            foreach (LanneliaAnimationTimelineListItem item in impl.Items)
            {
                foreach (var mgr in selectItems)
                {
                    if ((int)item.TimeLineBarDatas[0].TimenodeID.Value == mgr.Value)
                    {
                        GetImpl().SelectedItems.Add(item);
                        localSelect.Add(j);
                    }
                }
                j++;
            }

            ITimeLineNotify notify = GetImpl().GetNotifier();
            if (notify != null)
            {
                notify.Notify_SelectItems(localSelect);
            }
            impl.IsEventLock = false;
        }

        /// <summary>
        /// Width of the whole widget, not of an individual row.
        /// </summary>
        public double GetItemWidth()
        {
            return this.ActualWidth;
        }

        public void SetRuler(LanneliaAnimationTimelineRuler ruler)
        {
            GetImpl().SetRuler(ruler);
        }

        public LanneliaAnimationTimelineRuler GetRuler()
        {
            return GetImpl().GetRuler();
        }


        /// <summary>
        /// Reads the offset from the first row only, since all rows are scrolled together. Returns
        /// 0 for an empty list or while the first row has no timeline control.
        /// </summary>
        public double GetMyScrollPos()
        {
            int nCount = GetCount();
            if (nCount > 0)
            {
                LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)GetImpl().Items.GetItemAt(0);
                if (item != null && item.GetTimelineControl() != null)
                {
                    return item.GetTimelineControl().GetMyScrollOffset();
                }
            }

            return 0;
        }

        /// <summary>
        /// Forwards the scroll to each row's timeline control. Rows whose first bar has indefinite
        /// time or an indefinite repeat count also get their background redrawn wide enough to
        /// reach the right edge of the visible area.
        /// </summary>
        public void SetScrollPosition(double maxWidth, double pos)
        {
            int nCount = GetCount();
            if (nCount > 0)
            {
                for (int i = 0; i < nCount; i++)
                {

                    LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)GetImpl().Items.GetItemAt(i);
                    if (item != null)
                    {
                        LanneliaTimeLineControl ctrl = item.GetTimelineControl();
                        if (ctrl != null)
                        {
                            ctrl.UpdateScrollPos(maxWidth, pos);
                            
                        LanneliaTimeLineBarControl timebarCtrl = ctrl.GetFirstTimeLineBar();
                        if (timebarCtrl != null)
                        {
                            if (timebarCtrl.IsIndefiniteTime || timebarCtrl.IsIndefiniteRepeatCount)
                            {
                                // Can make colored background image using actual width
                                double width = 0;
                                ScrollViewer sv = ctrl.GetParentScrollViewer();
                                if (sv != null)
                                {
                                    // Example: a viewport 400 wide at pos 150 gives a background
                                    // width of 550. Without a parent ScrollViewer the width stays
                                    // 0.
                                    width = sv.ViewportWidth + pos;
                                }

                            
                                timebarCtrl.DrawBackground(true, false, width);
                            }
                        }


                        }
                    }
                }
            }
        }

        public void SetNotifier(ITimeLineNotify notify)
        {
            GetImpl().SetNotifier(notify);
        }

        public ITimeLineNotify GetNotifier()
        {
            return GetImpl().GetNotifier();
        }

        public void SetPlayButton(Talretec.Controls.Widgets.Button PlayButton)
        {
            GetImpl().SetPlayButton(PlayButton);
        }

        public Talretec.Controls.Widgets.Button GetPlayButton()
        {
            return GetImpl().GetPlayButton();
        }

        /// <summary>
        /// The site is stored on the list control, and GetUpdateSite reads it back from there.
        /// </summary>
        public void SetUpdateSite(ITimeLineCtrlSite site)
        {
            GetImpl().updateSite = site;
        }

        public ITimeLineCtrlSite GetUpdateSite()
        {
            return GetImpl().updateSite;
        }

        /// <summary>
        /// ProgressIndex of the last row's first bar, or -1 when the list is empty or its last
        /// entry is not a row. The playback handlers treat this as the highest index that can be
        /// played.
        /// </summary>
        public int GetLastProgressIndex()
        {
            int count = GetImpl().Items.Count;
            if (count > 0)
            {
                object item = GetImpl().Items.GetItemAt(count - 1);
                if (item is LanneliaAnimationTimelineListItem)
                {
                    LanneliaAnimationTimelineListItem timelineItem = item as LanneliaAnimationTimelineListItem;
                    return timelineItem.TimeLineBarDatas[0].ProgressIndex;
                }
            }
            return -1;
        }

        public uint GetCurrentContextMenuItemNodeType()
        {
            return GetImpl().GetCurrentContextMenuItemNodeType();
        }

        /// <summary>
        /// Rows whose timeline control is still null are not given the new scale.
        /// </summary>
        public void SetSecondsScale(double size)
        {
            int count = GetCount();
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)GetImpl().Items.GetItemAt(i);
                    if (item != null && item.GetTimelineControl() != null)
                    {
                        item.SetSecondsScale(size);
                    }
                }
            }
        }

        /// <summary>
        /// Copies each row's stored scale into its timeline control's UnitSize, then redraws that
        /// control's children.
        /// </summary>
        public void UpdateSecondsScale()
        {
            int count = GetCount();
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)GetImpl().Items.GetItemAt(i);
                    if (item != null && item.GetTimelineControl() != null)
                    {
                        item.GetTimelineControl().UnitSize = item.GetSecondsScale();
                        item.GetTimelineControl().ReDrawChildrensBackground(true, false);
                    }
                }
            }
        }
        /// <summary>
        /// Read from row 0 only. Returns 0 for an empty list.
        /// </summary>
        public double GetSecondsScale()
        {
            int count = GetCount();
            if (count > 0)
            {
                LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)GetImpl().Items.GetItemAt(0);
                if (item != null)
                {
                    return item.GetSecondsScale();
                }
            }
            return 0;
        }

        #region Handling progress line
        /// <summary>
        /// Looks for the progress canvas among the parent grid's visual children by the name
        /// "myCanvas". Only when isCreate is true, and none exists yet, does it add a new one to
        /// the grid. The parent's native element must be a Grid.
        /// </summary>
        private Canvas GetCanvas(bool isCreate = false)
        {
            Grid grid = this.Parent.GetNativeImpl() as Grid;
            int nChildren = VisualTreeHelper.GetChildrenCount(grid);
            for (int i = 0; i < nChildren; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(grid, i);
                if (child is FrameworkElement && (child as FrameworkElement).Name == "myCanvas")
                {
                    return child as Canvas;
                }
            }
            if (isCreate)
            {
                var canvas = new Canvas();
                canvas.Name = "myCanvas";
                grid.Children.Add(canvas);
                return canvas;
            }
            return null;
        }

        /// <summary>
        /// Clears the line first, then removes only the first child named "myCanvas" from the grid.
        /// </summary>
        private void RemoveCanvas()
        {
            RemoveProgressLIne();
            Grid grid = this.Parent.GetNativeImpl() as Grid;
            int nChildren = VisualTreeHelper.GetChildrenCount(grid);
            for (int i = 0; i < nChildren; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(grid, i);
                if (child is FrameworkElement && (child as FrameworkElement).Name == "myCanvas")
                {
                    grid.Children.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// The canvas is emptied before drawing, so it holds at most this one line.
        /// </summary>
        private void CreateProgressLine()
        {
            var canvas = GetCanvas(true);
            if (canvas != null)
            {
                canvas.Children.Clear();

                Point poi = new Point();
                poi.X = 0;
                poi.Y = 0;
                // The ruler's top-left corner in the parent's coordinates gives the x position of
                // playback time zero.
                Point origianl = GetRuler().GetNativeImpl().TranslatePoint(poi, this.Parent.GetNativeImpl());

                var x = origianl.X;
                
                Line line = new Line();
                var ss = new SolidColorBrush(Color.FromRgb(127, 127, 127));
                line.Stroke = ss;
                line.X1 = x;
                line.Y1 = 0;
                line.X2 = x;
                line.Y2 = this.ActualHeight;
                line.HorizontalAlignment = HorizontalAlignment.Left;
                line.VerticalAlignment = VerticalAlignment.Center;

                line.StrokeThickness = 1;
                // Aliased edge mode keeps the 1-pixel grey line from being anti-aliased across two
                // pixel columns.
                RenderOptions.SetEdgeMode(line, EdgeMode.Aliased);
                canvas.Children.Add(line);

            }
        }

        /// <summary>
        /// Moves the line only if the canvas's first child is a Line. When the canvas is missing or
        /// empty, nothing happens.
        /// </summary>
        private void MoveProgressLine()
        {
            Canvas canvas = GetCanvas(false);
            if (canvas != null && canvas.Children.Count > 0)
            {
                if (canvas.Children[0] is Line)
                {
                    Line line = canvas.Children[0] as Line;

                    Point poi = new Point();
                    poi.X = 0;
                    poi.Y = 0;
                    Point origianl =GetRuler().GetNativeImpl().TranslatePoint(poi, this.Parent.GetNativeImpl());

                    var orgX = origianl.X;
                    // Ruler origin plus the thumb offset from GetAnimScrollPosition, truncated to
                    // an int. Example: origin 120.0 and offset 45.7 give 165.
                    int MoveDistance = (int)(orgX + GetRuler().GetAnimScrollPosition());
                    line.X1 = MoveDistance;
                    line.X2 = MoveDistance;
                }
                canvas.UpdateLayout();
            }
        }

        private void RemoveProgressLIne()
        {
            Canvas canvas = GetCanvas(false);
            if (canvas != null)
            {
                canvas.Children.Clear();
            }
        }
        #endregion
        /// <summary>
        /// Ticks are ignored once CurrentProcessIndex is above the last row's progress index. The
        /// ruler is updated first so that MoveProgressLine reads the new thumb position.
        /// </summary>
        public void OnAnimationProgress(int nPlayedMsec)
        {
            if (CurrentProcessIndex <= GetLastProgressIndex())
            {
                GetRuler().UpdateAnimScrollPos(nPlayedMsec);
                ReDrawChildrensBackground(CurrentProcessIndex);
                this.MoveProgressLine(); 
            }
        }

        /// <summary>
        /// An index from 0 to GetLastProgressIndex draws a fresh line at the ruler origin; any
        /// other index removes the line. Index 0 also marks the preview as running and refreshes
        /// the play button caption.
        /// </summary>
        public void OnStartAnimationProgress(int index)
        {
            CurrentProcessIndex = index;
            if (index >= 0 && index <= GetLastProgressIndex())
            {
                CreateProgressLine();
            }
            else
            {
                RemoveProgressLIne();
            }
            if (index == 0)
            {
                if (!IsAnimationPreviewRun)
                {
                    IsAnimationPreviewRun = true;
                }
                GetImpl().ChangePlayButtonCaption();
            }
        }

        public bool OnEndAnimationProgress()
        {
            // -2 gets past the -1 guard and disables the early stop in ReDrawChildrensBackground,
            // so every row is redrawn. Only a row whose ProgressIndex is -2 would get the selected
            // flag.
            ReDrawChildrensBackground(-2);
            if (GetRuler() != null && GetRuler().GetRulerScroll() is ScrollViewer)
            {
                GetRuler().GetRulerScroll().ScrollToHorizontalOffset(0);
                GetRuler().GetRulerScroll().UpdateLayout();
                GetRuler().UpdateAnimScrollPos(0);
            }
            
            // Removes the line and the canvas itself, so the next OnStartAnimationProgress creates
            // a new canvas.
            RemoveCanvas();
            // Notify_EndPreview is sent only when a preview was marked as running, so a second
            // call does not notify again.
            if (IsAnimationPreviewRun)
            {
                IsAnimationPreviewRun = false;
                ITimeLineNotify notify = GetImpl().GetNotifier();
                if (notify != null)
                {
                    notify.Notify_EndPreview();
                }
            }
            CurrentProcessIndex = -1;
            LastProcessIndex = -1;
            GetImpl().ChangePlayButtonCaption(); 
            return true;
        }

        /// <summary>
        /// Only this method flips the stored flag. Calling ChangeTimelineVisible directly leaves
        /// IsShowTimelinebar unchanged.
        /// </summary>
        public void ToggleTimelineVisible()
        {
            _IsShowTimelinebar = !_IsShowTimelinebar;
            this.ChangeTimelineVisible(_IsShowTimelinebar);
        }

        /// <summary>
        /// Each row's grid must have at least five columns. Shown: column 3 is fixed at 105 and
        /// column 4 takes the remaining space. Hidden: column 3 takes all the space and column 4
        /// collapses to zero.
        /// </summary>
        public void ChangeTimelineVisible(bool bShow)
        {
            foreach (LanneliaAnimationTimelineListItem item in GetImpl().Items)
            {
                if (item.GetScroll() != null)
                {
                    var scroll = item.GetScroll(); ;
                    var gridItem = item.GetListItemGrid();
                    if (scroll != null)
                    {
                        if (bShow)
                        {
                            scroll.Visibility = System.Windows.Visibility.Visible;
                            gridItem.ColumnDefinitions[3].Width = new GridLength(105);
                            gridItem.ColumnDefinitions[4].Width = new GridLength(1, GridUnitType.Star);
                        }
                        else
                        {
                            scroll.Visibility = System.Windows.Visibility.Collapsed;
                            gridItem.ColumnDefinitions[3].Width = new GridLength(1, GridUnitType.Star);
                            gridItem.ColumnDefinitions[4].Width = new GridLength(0);
                        }
                    }
                
                }
            }
        }

        private bool _IsShowTimelinebar = true;
        public bool IsShowTimelinebar
        {
            get
            {
                return _IsShowTimelinebar;
            }
        }

        /// <summary>
        /// Stored on the list control rather than on this widget, and read again in
        /// OnStartAnimationProgress and OnEndAnimationProgress.
        /// </summary>
        public bool IsAnimationPreviewRun
        {
            get { return GetImpl().IsAnimationPreviewRun; }
            set { GetImpl().IsAnimationPreviewRun = value; }
        }

        /// <summary>
        /// The parameter hides the CurrentProcessIndex property. Rows are walked in order: a
        /// matching row is redrawn with the selected flag and recorded in LastProcessIndex, other
        /// rows without it. Every row visited also gets its background and guideline redrawn.
        /// </summary>
        public void ReDrawChildrensBackground(int CurrentProcessIndex)
        {
            if (CurrentProcessIndex == -1)
            {
                return;
            }
            if (LastProcessIndex == CurrentProcessIndex)
            {
                return;
            }
            int count = GetCount();
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)GetImpl().Items.GetItemAt(i);
                    if (item != null && item.GetTimelineControl() != null)
                    {
                        LanneliaTimeLineControl control = item.GetTimelineControl();

                        bool IsSelected = false;
                        if (item.TimeLineBarDatas[0].ProgressIndex == CurrentProcessIndex)
                        {
                            item.GetTimelineControl().ReDrawChildrensBackground(false, true);
                            IsSelected = true;
                            LastProcessIndex = CurrentProcessIndex;
                        }
                        else
                        {
                            item.GetTimelineControl().ReDrawChildrensBackground(false, false);
                        }
                        control.DrawBackGround(false);
                        control.drawGuideline(IsSelected);
                        // The walk stops after the first row whose ProgressIndex is above the
                        // current one; that row has already been redrawn. Example: indexes 0, 0,
                        // 1, 2, 3 with current 1 redraw rows 0 to 3 and stop. If no row matches,
                        // LastProcessIndex keeps its old value.
                        if (CurrentProcessIndex != -2
                            && item.TimeLineBarDatas[0].ProgressIndex > CurrentProcessIndex)
                        {
                            return;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Forwards to every row that has a timeline control.
        /// </summary>
        public void UpdateAbstractScrollPos(double pos, bool positive)
        {
            int nCount = GetCount();
            if (nCount > 0)
            {
                for (int i = 0; i < nCount; i++)
                {
                    LanneliaAnimationTimelineListItem item = (LanneliaAnimationTimelineListItem)GetImpl().Items.GetItemAt(i);
                    if (item != null && item.GetTimelineControl() != null)
                    {
                        item.GetTimelineControl().UpdateAbstractScrollPos(pos, positive);
                    }
                }
            }

        }

        #region Handling Vertical scroll position with offset
        
        /// <summary>
        /// Applies the vertical offset to each row's timeline control, then forces layout so that
        /// the background redraw uses the new offset. Rows whose first bar has indefinite time or
        /// an indefinite repeat count keep their current offset.
        /// </summary>
        public void UpdateScrollPosByOffset(double offset)
        {
            for (int i = 0; i < GetCount(); ++i)
            {
				// 단순 TimeLineControl 단위의 작업이라
                // 바로 뷰에 적용도 가능하나
                // 쓰는 방식이 틀려서 일단 분리
                LanneliaTimeLineControl item = this.GetItem(i).GetTimelineControl();
                if (item == null)
                {
                    continue;
                }

                var timebarCtrl = item.GetFirstTimeLineBar();

                bool IsIndefiniteTime = false;
                if (timebarCtrl != null)
                {
                    IsIndefiniteTime = timebarCtrl.IsIndefiniteTime || timebarCtrl.IsIndefiniteRepeatCount;
                }

                // Update only if not indefinite
                if (IsIndefiniteTime == false)
                {
                    item.SetMyScrollOffset(offset);
                    item.UpdateLayout();
                    item.DrawBackGround(true);
                }
            }
        }
        #endregion
    }
}
