/*
 * Hosts comment items in a TreeView subclass and turns item activity into plain events that the
 * wrapper widget listens to. Each notification method takes a comment item and raises the matching
 * event with that item as sender; collapse and expand are dropped while IsEventLock is set.
 * OnApplyTemplate picks up the scroll viewer that ScrollAdjust moves, a one-minute timer refreshes
 * item date text, and keys pressed on a selected item map to collapse, expand, edit or a remove
 * request. Dispose stops the timer and unhooks the focus handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TreeView = System.Windows.Controls.TreeView;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// The template should supply PART_ScrollViewer of this type; without it ScrollAdjust does
    /// nothing.
    /// </summary>
    [TemplatePart(Name = "PART_ScrollViewer", Type = typeof(LanneliaAnimationScrollViewer))]
    public class LanneliaCommentTreeViewImpl : TreeView, IDisposable, IEventLocker
    {
        private LanneliaAnimationScrollViewer _scrollViewer;
        private FrameworkElement m_RootPartPanel;
        /// <summary>
        /// Created in the constructor and stopped in Dispose; a running DispatcherTimer stays
        /// referenced by its dispatcher, so without Stop it would keep ticking.
        /// </summary>
        private DispatcherTimer m_DateUpdateTimer;

        /// <summary>
        /// Defaults to ContainerType.Text; the wrapper reads it when it sets the running source
        /// type for a command.
        /// </summary>
        public static readonly DependencyProperty ContainerTypeProperty = DependencyProperty.Register("ContainerType", typeof(ContainerType), typeof(LanneliaCommentTreeViewImpl), new PropertyMetadata(ContainerType.Text));

        public ContainerType ContainerType
        {
            get { return (ContainerType)GetValue(ContainerTypeProperty); }
            set { SetValue(ContainerTypeProperty, value); }
        }

        public event EventHandler MouseEnterCommentItemEvent;
        public event EventHandler MouseLeaveCommentItemEvent;

        public event EventHandler DoneEditCommentText;
        public event EventHandler DoneAddChildComment;

        public event EventHandler OnRemoveCommentItem;
        public event EventHandler OnCollapsedItem;
        public event EventHandler OnExpandedItem;

        /// <summary>
        /// Points the default style key at this type so the theme style and template for it are
        /// used instead of the plain TreeView style.
        /// </summary>
        static LanneliaCommentTreeViewImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaCommentTreeViewImpl), new FrameworkPropertyMetadata(typeof(LanneliaCommentTreeViewImpl)));
        }

        public LanneliaCommentTreeViewImpl()
        {
            if (m_DateUpdateTimer == null)
            {
                m_DateUpdateTimer = new DispatcherTimer();
                // The timer ticks on the dispatcher of the thread that built the control, so
                // UpdateCommentItemDate can touch the items directly; the one-minute interval
                // bounds how stale a shown date can get.
                m_DateUpdateTimer.Interval = TimeSpan.FromMinutes(1);
                m_DateUpdateTimer.Tick += (sender, e) => UpdateCommentItemDate();
                m_DateUpdateTimer.Start();
            }
        }

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// A second call returns at once; only the timer, the focus handler and the scroll viewer
        /// reference are released here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed) return;

            if (disposing)
            {
                UnregisterEvent();

                if (_scrollViewer != null)
                {
                    _scrollViewer = null;
                }

                if (m_DateUpdateTimer != null)
                {
                    m_DateUpdateTimer.Stop();
                    m_DateUpdateTimer = null;
                }
            }

            disposed = true;
        }

        /// <summary>
        /// Runs each time a template is applied; a missing part leaves the earlier field value in
        /// place, and RegisterEvent is called every time.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            LanneliaAnimationScrollViewer scrollView;
            scrollView = this.GetTemplateChild("PART_ScrollViewer") as LanneliaAnimationScrollViewer;
            if (scrollView != null)
            {
                _scrollViewer = scrollView;
            }

            FrameworkElement partRoot = GetTemplateChild("PART_RootPanel") as FrameworkElement;
            if (partRoot != null)
            {
                m_RootPartPanel = partRoot;
            }

            RegisterEvent();
        }

        /// <summary>
        /// While a comment item is selected, every key ends here without reaching TreeView,
        /// including keys not listed, so the built-in keyboard navigation does not run; otherwise
        /// the base handler gets the key. Delete only raises the remove request, and this control
        /// removes nothing itself.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (this.SelectedItem != null)
            {
                var pItem = this.SelectedItem as LanneliaCommentItem;
                if (pItem != null)
                {
                    if (e.Key == Key.Left)
                    {
                        pItem.IsExpanded = false;
                    }
                    else if (e.Key == Key.Right)
                    {
                        pItem.IsExpanded = true;
                    }
                    else if (e.Key == Key.Return)
                    {
                        pItem.EditComment();
                    }
                    else if (e.Key == Key.Delete)
                    {
                        this.CommentItemOnRemove(pItem);
                    }
                    return;
                }
            }

            base.OnKeyDown(e);
        }

        private void RegisterEvent()
        {
            this.LostFocus += new RoutedEventHandler(LanneliaCommentTreeViewImpl_LostFocus);
        }

        private void UnregisterEvent()
        {
            this.LostFocus -= new RoutedEventHandler(LanneliaCommentTreeViewImpl_LostFocus);
        }

        /// <summary>
        /// Walks only the tree's Items collection; entries that are not LanneliaCommentItem are
        /// skipped.
        /// </summary>
        private void UpdateCommentItemDate()
        {
            foreach (var item in this.Items)
            {
                var pLanneliaCommentItem = item as LanneliaCommentItem;
                if (pLanneliaCommentItem != null)
                {
                    pLanneliaCommentItem.UpdateDateText();
                }
            }
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
        }

        private void LanneliaCommentTreeViewImpl_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Moves the target offset just enough to bring the selected item fully into view. Example:
        /// an item top at Y = -30 in the viewer adds -30; an item at Y = 180 that is 40 high, in a
        /// 200-high viewer, adds 180 + 40 - 200 = 20. An item taller than the viewer with its top
        /// in view ends up aligned by its bottom edge.
        /// </summary>
        public void ScrollAdjust()
        {
            if (_scrollViewer != null && this.SelectedItem != null)
            {
                var item = this.SelectedItem as LanneliaCommentItem;
                if (item != null)
                {
                    var pPosition = item.TranslatePoint(new Point(0, 0), _scrollViewer);
                    if (pPosition.Y < 0)
                    {
                        _scrollViewer.TargetVerticalOffset += pPosition.Y;
                    }
                    else if (pPosition.Y + item.RenderSize.Height > _scrollViewer.RenderSize.Height)
                    {
                        _scrollViewer.TargetVerticalOffset += (pPosition.Y + item.RenderSize.Height - _scrollViewer.RenderSize.Height);
                    }
                }
            }
        }

        /// <summary>
        /// The event is raised without a null check, so a handler must be attached first;
        /// LanneliaCommentTreeView.GetImpl attaches one.
        /// </summary>
        public void MouseEnterCommentItem(LanneliaCommentItem commentItem)
        {
            var arg = new EventArgs();
            this.MouseEnterCommentItemEvent(commentItem, arg);
        }

        public void MouseLeaveCommentItem(LanneliaCommentItem commentItem)
        {
            var arg = new EventArgs();
            this.MouseLeaveCommentItemEvent(commentItem, arg);
        }

        public void CommentItemTextLostKeyboardFocus(LanneliaCommentItem commentItem)
        {
            var arg = new EventArgs();
            this.DoneEditCommentText(commentItem, arg);
        }

        public void CommentItemReplyLostKeyboardFocus(LanneliaCommentItem commentItem)
        {
            var arg = new EventArgs();
            this.DoneAddChildComment(commentItem, arg);
        }

        public void CommentItemOnRemove(LanneliaCommentItem commentItem)
        {
            var arg = new EventArgs();
            this.OnRemoveCommentItem(commentItem, arg);
        }

        /// <summary>
        /// Shared with the wrapper, which sets it during host-driven changes and while running a
        /// command.
        /// </summary>
        public bool IsEventLock { get; set; }

        /// <summary>
        /// Only collapse and expand check the lock here; the other notifications are filtered later
        /// by the wrapper's OnCommanding.
        /// </summary>
        public void CommentItemOnCollapsed(LanneliaCommentItem commentItem)
        {
            if (IsEventLock) return;
            var arg = new EventArgs();
            this.OnCollapsedItem(commentItem, arg);
        }

        public void CommentItemOnExpanded(LanneliaCommentItem commentItem)
        {
            if (IsEventLock) return;
            var arg = new EventArgs();
            this.OnExpandedItem(commentItem, arg);
        }

        /// <summary>
        /// Applies to the top-level Items only, by index; entries that are not comment items are
        /// skipped.
        /// </summary>
        public void SetItemReadOnly(bool isReadOnly)
        {
            int itemCount = this.Items.Count;
            for (int index = 0; index < itemCount; ++index)
            {
                var pLanneliaCommentItem = this.Items[index] as LanneliaCommentItem;
                if (pLanneliaCommentItem != null)
                {
                    pLanneliaCommentItem.SetReadOnly(isReadOnly);
                }
            }
        }
    }
}
