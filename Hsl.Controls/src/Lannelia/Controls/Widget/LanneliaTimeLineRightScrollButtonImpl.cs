/*
 * A toggle button that keeps asking the time line to scroll right while it is held. Pressing sends
 * one request immediately and starts a 200 ms timer that repeats it until the mouse is released.
 * The ITimeLineNotify used comes from a LanneliaAnimationTimelineRulerImpl that shares this
 * button's parent, found on first use and cached until Dispose. Because timer ticks come on a
 * thread-pool thread, each request is run on the UI thread through the Dispatcher.
 */
using System;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

namespace Lannelia.Controls.Widget
{
    public class LanneliaTimeLineRightScrollButtonImpl : ToggleButton, IDisposable
    {
        private ITimeLineNotify Notifier;
        private System.Timers.Timer timer;

        public string Caption
        {
            get { return (string)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(LanneliaTimeLineRightScrollButtonImpl), new PropertyMetadata(null));

        static LanneliaTimeLineRightScrollButtonImpl()
        {
            // The default style key is this type, so the theme template for this class is used
            // instead of the ToggleButton one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaTimeLineRightScrollButtonImpl), new FrameworkPropertyMetadata(typeof(LanneliaTimeLineRightScrollButtonImpl)));
        }

        public LanneliaTimeLineRightScrollButtonImpl()
            : base()
        {
            // Preview events catch press and release before the ToggleButton handles them itself.
            this.PreviewMouseDown += button_MouseDown;
            this.PreviewMouseUp += button_MouseUp;

            this.timer = new System.Timers.Timer();
            // Repeat interval for scroll requests while the button stays pressed.
            this.timer.Interval = 200.0;
            this.timer.Elapsed += timer_Tick;
        }

        #region IDISPOSABLE MEMBERS
        public void Dispose()
        {
            this.Dispose(true);
        }

        private bool disposed = false;
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed) return;

            if (disposing)
            {
                // Clearing the notifier and stopping the timer ends all further requests; the flag
                // set afterwards makes later calls no-ops.
                Notifier = null;
                if (this.timer != null)
                {
                    this.timer.Stop();
                    this.timer.Dispose();
                    this.timer = null;
                }
            }

            this.disposed = true;
        }
        #endregion

        #region OVERRIDES
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Null here means no UI Automation peer is created for the button.
            return null;
        }
        #endregion

        private ITimeLineNotify GetNotifier()
        {
            // Siblings only: the parent's direct children are checked in order, and the first
            // ruler's notifier is returned, or null if none matches.
            DependencyObject obj = VisualTreeHelper.GetParent(this);

            int nCount = VisualTreeHelper.GetChildrenCount(obj);
            for (int i = 0; i < nCount; i++)
            {
                DependencyObject pChild = VisualTreeHelper.GetChild(obj, i);
                if (pChild is LanneliaAnimationTimelineRulerImpl)
                {
                    LanneliaAnimationTimelineRulerImpl pOwner = pChild as LanneliaAnimationTimelineRulerImpl;
                    return pOwner.GetNotifier();
                }
            }

            return null;
        }

        private void button_MouseDown(object sender, MouseEventArgs e) 
        {
            this.Notify();
            // One request goes out immediately so a single click scrolls once; ticks every 200 ms
            // follow until release.
            this.timer.Start();
        }

        private void button_MouseUp(object sender, MouseEventArgs e)
        {
            this.timer.Stop();
        }

        private void button_Disposed(object sender, EventArgs e)
        {
            this.timer.Stop();
            this.timer.Dispose();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            this.Notify();
        }

        private void Notify()
        {
            if (null == Notifier)
            {
                // While no ruler is found, Notifier stays null and each request repeats the
                // lookup.
                Notifier = GetNotifier();
            }
            if (null != Notifier)
            {
                // Invoke waits until the UI thread has run the request; true asks for a scroll to
                // the right.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
                     new Action(() =>
                     {
                         Notifier.Notify_SetAbstractScroll(true);
                     }));
            }
        }
    }
}
