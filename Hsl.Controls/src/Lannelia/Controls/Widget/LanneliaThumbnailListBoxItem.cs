/*
 * A list box item for the thumbnail list that cannot take focus and ignores mouse enter and button
 * presses, so the list box does not change selection through those paths. It fades its own opacity
 * from 0 to 1 when loaded and from 1 to 0 when unloaded, each over half a second. The Loaded and
 * Unloaded handlers are attached when the template is applied and detached by Dispose. A fade runs
 * only when the constructor flag is set and the content is either not a
 * LanneliaThumbnailViewCtrlItem or has IsAnimationEffect set. The load handler clears that flag,
 * so later loads of the same content skip the fade.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Hsl.Controls.ViewModel;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Lannelia.Controls.Widget命名空间的ListBoxItem内嵌子项
    /// </summary>
    public class LanneliaThumbnailListBoxItem : System.Windows.Controls.ListBoxItem, IDisposable
    {
        /// <summary>
        /// Set once by the constructor; the parameterless constructor passes true.
        /// </summary>
        private bool IsLoadAnimation { get; set; }

        static LanneliaThumbnailListBoxItem()
        {
            // Makes WPF look up the default style keyed by this type instead of the ListBoxItem
            // style.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaThumbnailListBoxItem), new FrameworkPropertyMetadata(typeof(LanneliaThumbnailListBoxItem)));
        }

        public LanneliaThumbnailListBoxItem()
            : this(true)
        {
        }

        public LanneliaThumbnailListBoxItem(bool isLoadAnimation)
            : base()
        {
            this.Focusable = false;
            IsLoadAnimation = isLoadAnimation;
        }

        private bool disposed = false;
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// A second call returns at once. The only cleanup is unhooking the Loaded and Unloaded
        /// handlers.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
            }

            disposed = true;
        }


        private void LanneliaThumbnailListBoxItem_Unloaded(object sender, RoutedEventArgs e)
        {
            LanneliaThumbnailViewCtrlItem item = this.Content as LanneliaThumbnailViewCtrlItem;
            // When the content is some other type, item is null and the choice falls to
            // IsLoadAnimation alone.
            if (item != null && !item.IsAnimationEffect)
            {
                return;
            }

            if (IsLoadAnimation)
            {
                DoubleAnimation opacityAnimation = new DoubleAnimation
                {
                    From = 1,
                    To = 0,
                    Duration = new Duration(TimeSpan.FromSeconds(0.5))
                };
                Storyboard sb = new Storyboard();
                sb.Children.Add(opacityAnimation);

                // The storyboard animates this item's own Opacity, so the element fades out as it
                // unloads.
                Storyboard.SetTarget(sb, this);
                Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(OpacityProperty));
                sb.Begin(this);
            }
        }

        private void LanneliaThumbnailListBoxItem_Loaded(object sender, RoutedEventArgs e)
        {

            LanneliaThumbnailViewCtrlItem item = this.Content as LanneliaThumbnailViewCtrlItem;
            if (item != null && !item.IsAnimationEffect)
            {
                return;
            }

            if (IsLoadAnimation)
            {
                DoubleAnimation opacityAnimation = new DoubleAnimation
                {
                    From = 0,
                    To = 1,
                    Duration = new Duration(TimeSpan.FromSeconds(0.5))
                };
                Storyboard sb = new Storyboard();
                sb.Children.Add(opacityAnimation);

                Storyboard.SetTarget(sb, this);
                Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(OpacityProperty));
                sb.Begin(this);
            }

            // Cleared even when IsLoadAnimation is false, so the next Loaded for this content
            // returns early at the check above.
            if (item != null)
            {
                item.IsAnimationEffect = false;
            }
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The handlers are hooked here, after the template exists, rather than in the
            // constructor.
            RegisterEvent();
        }

        /// <summary>
        /// Leaving out the base call skips ListBoxItem's own handling of this event.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // 鼠标进入子项时不进行框选中
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // 鼠标左键按下不设置当前选择
        }

        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            // 鼠标右键按下不设置当前选择
        }

        private void RegisterEvent()
        {
            Loaded += LanneliaThumbnailListBoxItem_Loaded;
            Unloaded += LanneliaThumbnailListBoxItem_Unloaded;
        }

        private void UnregisterEvent()
        {
            Loaded -= LanneliaThumbnailListBoxItem_Loaded;
            Unloaded -= LanneliaThumbnailListBoxItem_Unloaded;
        }
    }
}
