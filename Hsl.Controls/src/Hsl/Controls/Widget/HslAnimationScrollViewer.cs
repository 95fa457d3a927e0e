/*
 * Scrolls a ScrollViewer to a requested offset, either gliding there or jumping there at once. The
 * WPF ScrollViewer's own offsets are read-only, so each axis has a private double property that
 * the storyboard-free animation drives; its change callback forwards every animated value to
 * ScrollToVerticalOffset or ScrollToHorizontalOffset. A per-axis flag marks an animation as
 * running: it gates that callback and tells OnScrollChanged not to overwrite the target with
 * intermediate offsets. Template scroll bars are looked up on each template application and their
 * visibility changes are forwarded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// A scroll viewer that glides to a target offset. Setting TargetVerticalOffset or
    /// TargetHorizontalOffset scrolls there, animated while IsAnimate is true and at once
    /// otherwise; ComplateAnimate is raised when an animated scroll ends. Its template holds the
    /// two scroll bars as PART_VerticalScrollBar and PART_HorizontalScrollBar.
    /// </summary>
    [TemplatePart(Name = "PART_VerticalScrollBar", Type = typeof(ScrollBar))]
    [TemplatePart(Name = "PART_HorizontalScrollBar", Type = typeof(ScrollBar))]
    public class HslAnimationScrollViewer : ScrollViewer, IDisposable
    {
        /// <summary>
        /// Length of every animated scroll; the ease-out makes most of the movement happen early.
        /// </summary>
        private static readonly Duration AnimationDuration = new Duration(TimeSpan.FromMilliseconds(200));

        /// <summary>
        /// Animation target only, never read back; its value is ignored unless
        /// IsAnimateVerticalScroll is set.
        /// </summary>
        private static readonly DependencyProperty AnimatedVerticalOffsetProperty =
            DependencyProperty.Register("AnimatedVerticalOffset", typeof(double), typeof(HslAnimationScrollViewer),
                new PropertyMetadata(0.0, OnAnimatedVerticalOffsetChanged));

        private static readonly DependencyProperty AnimatedHorizontalOffsetProperty =
            DependencyProperty.Register("AnimatedHorizontalOffset", typeof(double), typeof(HslAnimationScrollViewer),
                new PropertyMetadata(0.0, OnAnimatedHorizontalOffsetChanged));

        /// <summary>
        /// Targets are kept separately from the shown offsets because during an animation the shown
        /// offset lags behind the target.
        /// </summary>
        private double targetVerticalOffset;
        private double targetHorizontalOffset;
        private bool disposed = false;

        static HslAnimationScrollViewer()
        {
            // Makes the control look up a default style keyed by its own type instead of
            // ScrollViewer's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HslAnimationScrollViewer),
                new FrameworkPropertyMetadata(typeof(HslAnimationScrollViewer)));
        }

        public HslAnimationScrollViewer()
        {
            IsAnimate = true;
        }

        /// <summary>
        /// Raised when the visibility of either scroll bar changes.
        /// </summary>
        public event DependencyPropertyChangedEventHandler VisibleChanged;

        /// <summary>
        /// Raised when an animated scroll has reached its target.
        /// </summary>
        public event EventHandler ComplateAnimate;

        /// <summary>
        /// Null when the template has no part of that name.
        /// </summary>
        public ScrollBar AniVerticalScrollBar { get; private set; }
        public ScrollBar AniHorizontalScrollBar { get; private set; }

        /// <summary>
        /// True: a new target offset is reached by an animation; false: at once.
        /// </summary>
        public bool IsAnimate { get; set; }

        /// <summary>
        /// True from the start of an animation on this axis until it completes or is stopped.
        /// </summary>
        public bool IsAnimateVerticalScroll { get; private set; }
        public bool IsAnimateHorizontalScroll { get; private set; }

        /// <summary>
        /// The vertical offset shown now, which lags behind TargetVerticalOffset while animating.
        /// </summary>
        public double VerticalScrollOffset
        {
            get { return VerticalOffset; }
        }

        public double TargetVerticalOffset
        {
            get { return targetVerticalOffset; }
            set
            {
                // Clamps into the scrollable range, e.g. with ScrollableHeight 500 a value of 620
                // becomes 500 and -30 becomes 0.
                targetVerticalOffset = Math.Max(0.0, Math.Min(value, ScrollableHeight));
                if (IsAnimate)
                {
                    // Starts from the offset shown now, so a new target set mid-scroll continues
                    // from wherever the previous animation had got to.
                    AnimateTo(AnimatedVerticalOffsetProperty, VerticalOffset, targetVerticalOffset, true);
                }
                else
                {
                    StopAnimation(AnimatedVerticalOffsetProperty, true);
                    // Any running animation is stopped first so it cannot move the offset again
                    // after this jump.
                    ScrollToVerticalOffset(targetVerticalOffset);
                }
            }
        }

        public double TargetHorizontalOffset
        {
            get { return targetHorizontalOffset; }
            set
            {
                targetHorizontalOffset = Math.Max(0.0, Math.Min(value, ScrollableWidth));
                if (IsAnimate)
                {
                    AnimateTo(AnimatedHorizontalOffsetProperty, HorizontalOffset, targetHorizontalOffset, false);
                }
                else
                {
                    StopAnimation(AnimatedHorizontalOffsetProperty, false);
                    ScrollToHorizontalOffset(targetHorizontalOffset);
                }
            }
        }

        /// <summary>
        /// Stops any running scroll and takes the offsets shown now as the targets.
        /// </summary>
        public void Init()
        {
            StopAnimation(AnimatedVerticalOffsetProperty, true);
            StopAnimation(AnimatedHorizontalOffsetProperty, false);
            targetVerticalOffset = VerticalOffset;
            targetHorizontalOffset = HorizontalOffset;
        }

        /// <summary>
        /// Handlers are detached from the previous template's bars before new ones are looked up,
        /// so a re-applied template leaves no subscriptions on discarded bars.
        /// </summary>
        public override void OnApplyTemplate()
        {
            DetachScrollBars();
            base.OnApplyTemplate();

            AniVerticalScrollBar = GetTemplateChild("PART_VerticalScrollBar") as ScrollBar;
            AniHorizontalScrollBar = GetTemplateChild("PART_HorizontalScrollBar") as ScrollBar;

            if (AniVerticalScrollBar != null)
                AniVerticalScrollBar.IsVisibleChanged += ScrollBar_IsVisibleChanged;
            if (AniHorizontalScrollBar != null)
                AniHorizontalScrollBar.IsVisibleChanged += ScrollBar_IsVisibleChanged;
        }

        /// <summary>
        /// While an axis animates, its target stays as set, because each animated step also raises
        /// this override.
        /// </summary>
        protected override void OnScrollChanged(ScrollChangedEventArgs e)
        {
            base.OnScrollChanged(e);

            // A scroll made by the user or by the bars becomes the new target.
            if (!IsAnimateVerticalScroll)
                targetVerticalOffset = VerticalOffset;
            if (!IsAnimateHorizontalScroll)
                targetHorizontalOffset = HorizontalOffset;
        }

        /// <summary>
        /// Vertical and horizontal each use their own property and flag, so both axes can animate
        /// at the same time without replacing each other.
        /// </summary>
        private void AnimateTo(DependencyProperty property, double from, double to, bool isVertical)
        {
            DoubleAnimation animation = new DoubleAnimation(from, to, AnimationDuration);
            animation.EasingFunction = new QuadraticEase() { EasingMode = EasingMode.EaseOut };
            // The flag is cleared before the event is raised, so a handler that sets a new target
            // starts a fresh animation normally.
            animation.Completed += (s, e) =>
            {
                if (isVertical)
                    IsAnimateVerticalScroll = false;
                else
                    IsAnimateHorizontalScroll = false;
                ComplateAnimate?.Invoke(this, EventArgs.Empty);
            };

            // The flag must be set before BeginAnimation; otherwise the change callback would drop
            // the first animated values.
            if (isVertical)
                IsAnimateVerticalScroll = true;
            else
                IsAnimateHorizontalScroll = true;
            // SnapshotAndReplace discards a running animation on this property and takes its
            // current value as the hand-off point.
            BeginAnimation(property, animation, HandoffBehavior.SnapshotAndReplace);
        }

        private void StopAnimation(DependencyProperty property, bool isVertical)
        {
            // Passing null removes the animation from the property.
            BeginAnimation(property, null);
            if (isVertical)
                IsAnimateVerticalScroll = false;
            else
                IsAnimateHorizontalScroll = false;
        }

        private static void OnAnimatedVerticalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HslAnimationScrollViewer viewer = d as HslAnimationScrollViewer;
            // Ignores value changes that do not come from a running animation, such as the
            // property returning to its base value.
            if (viewer != null && viewer.IsAnimateVerticalScroll)
                viewer.ScrollToVerticalOffset((double)e.NewValue);
        }

        private static void OnAnimatedHorizontalOffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HslAnimationScrollViewer viewer = d as HslAnimationScrollViewer;
            if (viewer != null && viewer.IsAnimateHorizontalScroll)
                viewer.ScrollToHorizontalOffset((double)e.NewValue);
        }

        private void ScrollBar_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The sender passed on is the scroll bar whose visibility changed, not this viewer.
            VisibleChanged?.Invoke(sender, e);
        }

        private void DetachScrollBars()
        {
            if (AniVerticalScrollBar != null)
                AniVerticalScrollBar.IsVisibleChanged -= ScrollBar_IsVisibleChanged;
            if (AniHorizontalScrollBar != null)
                AniHorizontalScrollBar.IsVisibleChanged -= ScrollBar_IsVisibleChanged;
        }

        /// <summary>
        /// Only the first call has an effect. It stops both animations and clears both events so
        /// that subscribers are no longer referenced from this control.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
                return;

            StopAnimation(AnimatedVerticalOffsetProperty, true);
            StopAnimation(AnimatedHorizontalOffsetProperty, false);
            DetachScrollBars();
            AniVerticalScrollBar = null;
            AniHorizontalScrollBar = null;
            VisibleChanged = null;
            ComplateAnimate = null;
            disposed = true;
        }
    }
}
