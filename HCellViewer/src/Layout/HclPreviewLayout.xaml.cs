/*
 * Hosts a preview view in a grid with its own vertical and horizontal scroll bars, and links the
 * two both ways. InitLayout builds the preview host from the layout manager's frame proxy, adds it
 * to the view pane and hands this layout to it as its scroll site. The host then reads and writes
 * bar state through GetScrollInfo and SetScrollInfo, which convert between ScrollInfo fields and
 * the bar's range values. User scrolling goes the other way: bar events read the current position
 * back and pass it to the host's OnScroll.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using Talretec.Controls.Native;
using HclAppModule;
using Hcl.View;
using System.Diagnostics.CodeAnalysis;

namespace Hcl.Layout
{
    public partial class HclPreviewLayout : Grid, IHclViewScrollSiteCli
    {
        #region private data
        /// <summary>
        /// Bar selectors for GetScrollInfo and SetScrollInfo; any value other than VerticalBar
        /// picks the horizontal bar.
        /// </summary>
        private const int HorizontalBar = 0;
        private const int VerticalBar = 1;

        HclLayoutManager layoutManager;
        HclPreviewHost preView = null;

        private bool disposed = false;
        #endregion

        #region public properties

        /// <summary>
        /// Null once the layout manager is gone, which Dispose causes.
        /// </summary>
        public HclFrame Frame
        {
            get
            {
                return this.layoutManager == null ? null : this.layoutManager.Frame;
            }
        }

        /// <summary>
        /// Reports the pane's rendered size, so it is zero until the pane has gone through a layout
        /// pass.
        /// </summary>
        public System.Windows.Size ViewAreaSize
        {
            get
            {
                return new System.Windows.Size(this.Preview_ViewPane.ActualWidth, this.Preview_ViewPane.ActualHeight);
            }
        }
        #endregion

        #region public method
        public HclPreviewLayout(HclLayoutManager layoutManager)
        {
            InitializeComponent();

            this.layoutManager = layoutManager;

            ((ScrollBar)this.VertScrollBar).Scroll += new ScrollEventHandler(OnVerticalScrollBarChanged);
            this.VertScrollBar.NextButtonClicked += OnVertScrollBarNextButtonClicked;
            this.VertScrollBar.PrevButtonClicked += OnVertScrollBarPrevButtonClicked;
            ((ScrollBar)this.HorzScrollBar).Scroll += new ScrollEventHandler(OnHorizontalScrollBarChanged);


        }

        /// <summary>
        /// Removal works with newly built delegates because delegates compare equal when their
        /// target and method match.
        /// </summary>
        private void UnregisterEvent()
        {
            ((ScrollBar)this.VertScrollBar).Scroll -= new ScrollEventHandler(OnVerticalScrollBarChanged);
            this.VertScrollBar.NextButtonClicked -= OnVertScrollBarNextButtonClicked;
            this.VertScrollBar.PrevButtonClicked -= OnVertScrollBarPrevButtonClicked;

            ((ScrollBar)this.HorzScrollBar).Scroll -= new ScrollEventHandler(OnHorizontalScrollBarChanged);
        }

        /// <summary>
        /// Ignores e.NewValue and takes the position from the bar itself through GetScrollInfo,
        /// rounded to an int, so the host gets the same value it would read back; the event type
        /// only tells it what kind of scroll happened.
        /// </summary>
        private void OnVerticalScrollBarChanged(object sender, RoutedEventArgs args)
        {
            ScrollEventArgs e = args as ScrollEventArgs;
            if (e == null)
                return;
            ScrollInfo si = new ScrollInfo();
            GetScrollInfo(VerticalBar, si);
            preView.OnScroll(true, si.nPos, e.ScrollEventType);
        }
        /// <summary>
        /// Turns the extra bar buttons into small-step vertical scrolls; the handler never reads
        /// the -1 new value.
        /// </summary>
        private void OnVertScrollBarPrevButtonClicked(object sender, EventArgs e)
        {
            var args = new ScrollEventArgs(ScrollEventType.SmallDecrement, -1);
            OnVerticalScrollBarChanged(sender, args);
        }
        private void OnVertScrollBarNextButtonClicked(object sender, EventArgs e)
        {
            var args = new ScrollEventArgs(ScrollEventType.SmallIncrement, -1);
            OnVerticalScrollBarChanged(sender, args);
        }
        private void OnHorizontalScrollBarChanged(object sender, RoutedEventArgs args)
        {
            ScrollEventArgs e = args as ScrollEventArgs;
            if (e == null)
                return;
            ScrollInfo si = new ScrollInfo();
            GetScrollInfo(HorizontalBar, si);
            this.preView.OnScroll(false, si.nPos, e.ScrollEventType);
        }

        #endregion
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated calls do nothing; with disposing false the call only
        /// marks the object disposed.
        /// </summary>
        public void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.UnregisterEvent();
                    this.layoutManager = null;

                    if (this.preView != null)
                    {
                        this.preView.Dispose();
                        this.preView = null;
                    }


                }
                this.disposed = true;
            }
        }

        /// <summary>
        /// The body runs only while the view pane is empty, so a second call adds no second host.
        /// Frame must be set by then, because CreatePreviewHost reads its FrameProxy.
        /// </summary>
        public void InitLayout()
        {
            if (this.Preview_ViewPane.Children.Count == 0)
            {
                this.preView = CreatePreviewHost() as HclPreviewHost;
                this.Preview_ViewPane.Children.Add(this.preView);
                this.preView.SetViewScroll(this);
                this.Preview_ViewPane.Children[0].Visibility = Visibility.Visible;
            }

        }
        public void SetFocus()
        {
            if (this.preView != null)
                this.preView.Focus();
        }
        private FrameworkElement CreatePreviewHost()
        {
            return new HclPreviewHost(Frame.FrameProxy);
        }

        #region Implements IHclViewScrollSiteCli

        /// <summary>
        /// Converts the bar's range to ScrollInfo, with nMax as the far end of the content rather
        /// than the last thumb position: Minimum 0, Maximum 80, ViewportSize 20 gives nMax 100 and
        /// nPage 20. A viewport of 1 passes Maximum through unchanged. Always returns true.
        /// </summary>
        public bool GetScrollInfo(int bar, ScrollInfo scInfo)
        {
            ScrollBarImpl sbHost;
            if (bar == VerticalBar)
            {
                sbHost = this.VertScrollBar;
            }
            else
            {
                sbHost = this.HorzScrollBar;
            }
            Talretec.Controls.Widgets.ScrollBarInfo scrollBarInfo = ScrollBarImpl.GetScrollBarInfo(sbHost);
            scInfo.nMin = (int)scrollBarInfo.Minimum;
            scInfo.nMax = (scrollBarInfo.ViewportSize == 1) ? (int)scrollBarInfo.Maximum : (int)(scrollBarInfo.Maximum + scrollBarInfo.ViewportSize);
            scInfo.nPage = (int)scrollBarInfo.ViewportSize;
            // Math.Round rounds midpoints to even, so 12.5 becomes 12 and 13.5 becomes 14.
            scInfo.nPos = (int)Math.Round(scrollBarInfo.Value);
            return true;
        }

        public void SetScrollInfo(int bar, ScrollInfo scInfo)
        {
            ScrollBarImpl sbHost;
            if (bar == VerticalBar)
            {
                sbHost = this.VertScrollBar;
            }
            else
            {
                sbHost = this.HorzScrollBar;
            }

            Talretec.Controls.Widgets.ScrollBarInfo scrollBarInfo = new Talretec.Controls.Widgets.ScrollBarInfo();
            scrollBarInfo.Minimum = scInfo.nMin;
            // Reverses the conversion in GetScrollInfo: nMax 100 with nPage 20 sets Maximum 80, so
            // reading the bar back yields 100 again; nPage 1 keeps nMax as it is in both
            // directions.
            scrollBarInfo.Maximum = (scInfo.nPage == 1) ? scInfo.nMax : (scInfo.nMax - scInfo.nPage);
            scrollBarInfo.ViewportSize = scInfo.nPage;
            scrollBarInfo.Value = scInfo.nPos;
            ScrollBarImpl.SetScrollBarInfo(sbHost, scrollBarInfo);
        }

        public void SetScrollTooltip(string tooltip)
        {
        }

        #endregion
    }
}
