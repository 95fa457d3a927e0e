using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 문서 탭의 한 항목: 문서 보기를 최대 네 칸(위/아래 × 왼쪽/오른쪽)으로 나누어 담는다.
    /// 나누지 않으면 LeftBottom 칸 하나만 보인다.
    /// </summary>
    public class DocumentTabItem : View
    {
        /// <summary>
        /// 보기 칸의 자리
        /// </summary>
        public enum ViewPos
        {
            LeftTop,
            LeftBottom,
            RightTop,
            RightBottom,
        }

        /// <summary>
        /// Created lazily by GetImpl. The 3x3 grid keeps the panes in rows and columns 0 and 2, and
        /// the splitters in row and column 1.
        /// </summary>
        private Grid impl;
        private GridSplitter rowSplitter;
        private GridSplitter columnSplitter;
        /// <summary>
        /// Never holds a null value, because SetView removes the key instead of storing null.
        /// </summary>
        private readonly Dictionary<ViewPos, FrameworkElement> views = new Dictionary<ViewPos, FrameworkElement>();
        private string caption;
        private Brush captionColor;
        private bool isRowSplitted = false;
        private bool isColumnSplitted = false;
        /// <summary>
        /// The defaults give even halves once split, e.g. rows 0.5* / Auto / 0.5*.
        /// </summary>
        private double rowSplitValue = 0.5;
        private double columnSplitValue = 0.5;
        private bool disposed = false;
        /// <summary>
        /// Either null or one of the values in views. SetView and Dispose clear it when its view
        /// leaves.
        /// </summary>
        private FrameworkElement focusedView;

        public DocumentTabItem(Engine engine)
            : base(engine)
        {
        }

        #region Events

        /// <summary>
        /// 탭을 닫으려 할 때. 처리기가 e.Handled를 true로 두면 닫지 않는다.
        /// </summary>
        public event RoutedEventHandler Closing;

        /// <summary>
        /// 나눔 상태가 바뀜. EventData가 true면 위아래(행) 나눔, false면 좌우(열) 나눔이 바뀐 것.
        /// </summary>
        public event ItemEventHandler<bool> SplitStateChanged;

        /// <summary>
        /// 제목이나 제목 색이 바뀜 (탭 머리글을 다시 그린다)
        /// </summary>
        internal event EventHandler HeaderChanged;

        #endregion

        #region Properties

        /// <summary>
        /// 탭 머리글 제목
        /// </summary>
        public string Caption
        {
            get { return this.caption; }
            set
            {
                this.caption = value;
                this.OnHeaderChanged();
            }
        }

        /// <summary>
        /// 탭 머리글 글자 색 (수정됨/자동 저장됨 표시)
        /// </summary>
        public Brush CaptionColor
        {
            get { return this.captionColor; }
            set
            {
                this.captionColor = value;
                this.OnHeaderChanged();
            }
        }

        public bool IsRowSplitted
        {
            get { return this.isRowSplitted; }
        }

        public bool IsColumnSplitted
        {
            get { return this.isColumnSplitted; }
        }

        #endregion

        #region Views

        /// <summary>
        /// 칸에 보기를 놓는다. 이미 있던 보기는 빠진다.
        /// </summary>
        public virtual void SetView(ViewPos viewPos, FrameworkElement view)
        {
            FrameworkElement old;
            // The old element must leave the grid first, otherwise both would sit in the same
            // cell.
            if (this.views.TryGetValue(viewPos, out old) && old != null)
                this.GetImpl().Children.Remove(old);
            // Forget the remembered focus so SetFocusedView never focuses a detached element.
            if (old != null && old == this.focusedView)
                this.focusedView = null;
            if (view == null)
            {
                this.views.Remove(viewPos);
                return;
            }
            this.views[viewPos] = view;
            // Top slots go to row 0 and bottom slots to row 2, because row 1 holds the splitter.
            // LeftBottom lands in row 2, column 0, which is the only cell with any size when
            // nothing is split.
            Grid.SetRow(view, (viewPos == ViewPos.LeftTop || viewPos == ViewPos.RightTop) ? 0 : 2);
            Grid.SetColumn(view, (viewPos == ViewPos.LeftTop || viewPos == ViewPos.LeftBottom) ? 0 : 2);
            this.GetImpl().Children.Add(view);
        }

        public FrameworkElement GetView(ViewPos viewPos)
        {
            FrameworkElement view;
            this.views.TryGetValue(viewPos, out view);
            return view;
        }

        public virtual void RemoveView(ViewPos viewPos)
        {
            this.SetView(viewPos, null);
        }

        /// <summary>
        /// 위 칸이 차지하는 높이 비율 (0~1). 나누지 않았으면 0.
        /// </summary>
        public double GetRowSplitValue()
        {
            // Returns the value last given to SetRowSplit. Sizes changed by dragging the splitter
            // are not read back.
            return this.isRowSplitted ? this.rowSplitValue : 0;
        }

        /// <summary>
        /// 위아래로 나눈다. ratio는 위 칸의 높이 비율(0~1).
        /// </summary>
        internal void SetRowSplit(bool split, double ratio)
        {
            // Clamped to 0.05..0.95 so neither pane vanishes, e.g. 1.2 becomes 0.95 and -0.3
            // becomes 0.05. Passing split = false leaves the stored ratio as it was.
            if (split)
                this.rowSplitValue = Math.Max(0.05, Math.Min(0.95, ratio));
            // If the state is unchanged, this returns before re-layout and raises no event, so a
            // new ratio on an already split tab is only stored.
            if (this.isRowSplitted == split)
                return;
            this.isRowSplitted = split;
            this.UpdateLayoutDefinitions();
            this.RaiseSplitStateChanged(true);
        }

        /// <summary>
        /// 좌우로 나눈다. ratio는 왼쪽 칸의 너비 비율(0~1).
        /// </summary>
        internal void SetColumnSplit(bool split, double ratio)
        {
            // Same clamp as SetRowSplit, applied to the left column.
            if (split)
                this.columnSplitValue = Math.Max(0.05, Math.Min(0.95, ratio));
            if (this.isColumnSplitted == split)
                return;
            this.isColumnSplitted = split;
            this.UpdateLayoutDefinitions();
            this.RaiseSplitStateChanged(false);
        }

        /// <summary>
        /// Gives the keyboard focus back to the view that had it last, or to the main (LeftBottom)
        /// view.
        /// </summary>
        public virtual void SetFocusedView()
        {
            // Prefer the pane that last held focus. Otherwise fall back to LeftBottom, the pane
            // that stays visible when unsplit.
            FrameworkElement view = this.focusedView ?? this.GetView(ViewPos.LeftBottom);
            if (view != null)
                view.Focus();
        }

        internal void EnableSplitter(bool isRow, bool enable)
        {
            // Ensures the splitters exist, because they are created together with the grid.
            this.GetImpl();
            (isRow ? this.rowSplitter : this.columnSplitter).IsEnabled = enable;
        }

        /// <summary>
        /// 칸들의 native 창(HwndHost)을 켜거나 끈다.
        /// </summary>
        public void EnableNativeViews(bool enable)
        {
            foreach (FrameworkElement view in this.views.Values)
            {
                // A pane may be an HwndHost or contain one, and panes with neither are skipped.
                // Hidden, unlike Collapsed, keeps the host's layout space.
                HwndHost host = (view as HwndHost) ?? Util.FindChild<HwndHost>(view);
                if (host != null)
                    host.Visibility = enable ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// 탭 닫기를 묻는다. 닫아도 되면 true.
        /// </summary>
        internal bool RequestClose()
        {
            // A local copy, so a handler unsubscribing between the check and the call cannot leave
            // it null. With no subscribers, closing is allowed.
            RoutedEventHandler handler = this.Closing;
            if (handler == null)
                return true;
            // Used only to carry Handled and not routed through the element tree. All handlers
            // share this one instance, so the last value written to Handled decides.
            RoutedEventArgs e = new RoutedEventArgs();
            handler(this, e);
            return !e.Handled;
        }

        private void RaiseSplitStateChanged(bool isRow)
        {
            ItemEventHandler<bool> handler = this.SplitStateChanged;
            if (handler != null)
                handler(this, new ItemEventArgs<bool>(isRow));
        }

        private void OnHeaderChanged()
        {
            EventHandler handler = this.HeaderChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region View

        private Grid GetImpl()
        {
            if (this.impl == null)
            {
                // All three definitions per axis are created here and sized only by
                // UpdateLayoutDefinitions.
                this.impl = new Grid();
                for (int i = 0; i < 3; i++)
                {
                    this.impl.RowDefinitions.Add(new RowDefinition());
                    this.impl.ColumnDefinitions.Add(new ColumnDefinition());
                }
                // The 4-pixel splitters span all three columns or rows so each bar crosses both
                // panes.
                this.rowSplitter = new GridSplitter { Height = 4, HorizontalAlignment = HorizontalAlignment.Stretch, ResizeDirection = GridResizeDirection.Rows };
                Grid.SetRow(this.rowSplitter, 1);
                Grid.SetColumnSpan(this.rowSplitter, 3);
                this.columnSplitter = new GridSplitter { Width = 4, VerticalAlignment = VerticalAlignment.Stretch, ResizeDirection = GridResizeDirection.Columns };
                Grid.SetColumn(this.columnSplitter, 1);
                Grid.SetRowSpan(this.columnSplitter, 3);
                this.impl.Children.Add(this.rowSplitter);
                this.impl.Children.Add(this.columnSplitter);
                this.impl.PreviewGotKeyboardFocus += impl_PreviewGotKeyboardFocus;
                // Must run after the splitters exist, because it sets their Visibility. A split
                // state set before the grid existed is applied here.
                this.UpdateLayoutDefinitions();
            }
            return this.impl;
        }

        /// <summary>
        /// 나눔 상태에 따라 행/열 크기와 가르개를 맞춘다. 0행/0열이 위/왼쪽 칸, 2행/2열이 아래/오른쪽 칸.
        /// </summary>
        private void UpdateLayoutDefinitions()
        {
            // Before GetImpl runs there is nothing to size; GetImpl calls this once the grid
            // exists.
            if (this.impl == null)
                return;
            // Example: a split at 0.3 gives rows 0.3* / Auto / 0.7*. Unsplit gives 0 / Auto / 1*,
            // which leaves only the bottom row.
            this.impl.RowDefinitions[0].Height = this.isRowSplitted ? new GridLength(this.rowSplitValue, GridUnitType.Star) : new GridLength(0);
            this.impl.RowDefinitions[1].Height = GridLength.Auto;
            this.impl.RowDefinitions[2].Height = new GridLength(this.isRowSplitted ? 1 - this.rowSplitValue : 1, GridUnitType.Star);
            // Columns keep the opposite cell: unsplit gives 1* / Auto / 0, which leaves only the
            // left column.
            this.impl.ColumnDefinitions[0].Width = new GridLength(this.isColumnSplitted ? this.columnSplitValue : 1, GridUnitType.Star);
            this.impl.ColumnDefinitions[1].Width = GridLength.Auto;
            this.impl.ColumnDefinitions[2].Width = this.isColumnSplitted ? new GridLength(1 - this.columnSplitValue, GridUnitType.Star) : new GridLength(0);
            // A collapsed splitter makes its Auto row or column measure 0.
            this.rowSplitter.Visibility = this.isRowSplitted ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.columnSplitter.Visibility = this.isColumnSplitted ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Remembers which of the views the focus went into, for SetFocusedView.
        /// </summary>
        private void impl_PreviewGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // A focus target that is not a Visual becomes null and matches no pane, leaving the
            // remembered view unchanged. The event tunnels through the grid for focus moving to
            // any element inside it.
            DependencyObject target = e.NewFocus as Visual;
            foreach (FrameworkElement view in this.views.Values)
            {
                if (target == view || (target != null && view.IsAncestorOf(target)))
                {
                    this.focusedView = view;
                    return;
                }
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            // Always null, so neither the item nor its panes can be found by id.
            return null;
        }

        /// <summary>
        /// 칸의 보기들은 앱이 갱신하므로 여기서는 머리글만 다시 그린다.
        /// </summary>
        public override void Update(int flag)
        {
            this.OnHeaderChanged();
        }

        protected override void Dispose(bool disposing)
        {
            // Later calls return early, so base.Dispose runs only once.
            if (this.disposed)
                return;
            if (disposing)
            {
                this.views.Clear();
                this.focusedView = null;
                if (this.impl != null)
                {
                    this.impl.PreviewGotKeyboardFocus -= impl_PreviewGotKeyboardFocus;
                    // Detaches the panes from the grid so they can be given another parent.
                    this.impl.Children.Clear();
                    this.impl = null;
                }
                // Releases the subscriber references held by the events.
                this.Closing = null;
                this.SplitStateChanged = null;
                this.HeaderChanged = null;
            }
            this.disposed = true;
            base.Dispose(disposing);
        }

        #endregion
    }
}
