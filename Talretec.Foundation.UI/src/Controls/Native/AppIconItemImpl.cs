/*
 * A list item that raises a bubbling ItemClicked routed event only when the left button is pressed
 * and then released over the same item. The press sets isClicked, and both a release and the
 * pointer leaving clear it, so a press that leaves the item before release raises nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    public class AppIconItemImpl : ListBoxItem
    {
        /// <summary>
        /// Registered under the name "ItemClicked" with bubble routing, so a container such as the
        /// list in this namespace can catch it with a class handler.
        /// </summary>
        public static readonly RoutedEvent ItemClickEvent = EventManager.RegisterRoutedEvent("ItemClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AppIconItemImpl));
        public event RoutedEventHandler ItemClicked
        {
            add
            {
                this.AddHandler(ItemClickEvent, value);
            }

            remove
            {
                this.RemoveHandler(ItemClickEvent, value);
            }
        }

        bool isClicked = false;
        public AppIconItemImpl()
        {

        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            isClicked = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (isClicked)
            {
                var evt = new RoutedEventArgs(AppIconItemImpl.ItemClickEvent, this);
                this.RaiseEvent(evt);
            }

            // Cleared after every release, so each click needs a fresh press on this item.
            isClicked = false;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving cancels a pending press: press, leave, re-enter and release raises no click.
            isClicked = false;
        }

    }
}
