/*
 * A list box that creates its item containers as AppInfoItemImpl or AppIconItemImpl according to
 * ListItemStyle. It reports item clicks, right-button releases and left-button double clicks
 * through its own CLR events. Static class handlers, registered once for every item of those
 * types, find the owning list with ItemsControlFromItemContainer and forward to that list's
 * subscribers. Items hosted in any other ItemsControl are ignored. Dispose runs once, clearing the
 * Engine and releasing the automation peer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Widgets;
using Talretec.Controls.Widgets.Automations;

namespace Talretec.Controls.Native
{
    public sealed class AppInfoListImpl : ListBox, IDisposable, Talretec.Controls.Widgets.IEventLocker
    {
        /// <summary>
        /// Defaults to Card. It is read each time a container is generated, so a change affects
        /// only containers created afterwards.
        /// </summary>
        public static readonly DependencyProperty ListItemStyleProperty =
            DependencyProperty.Register("ListItemStyle", typeof(AppInfoListStyle), typeof(AppInfoListImpl), new PropertyMetadata(AppInfoListStyle.Card));

        private Engine Engine { get; set; }
        public bool IsEventLock { get; set; }
        public AppInfoListStyle ListItemStyle
        {
            get
            {
                return (AppInfoListStyle)GetValue(ListItemStyleProperty);
            }
            set
            {
                SetValue(ListItemStyleProperty, value);
            }
        }

        public event EventHandler Commanding;
        public event RoutedEventHandler ItemClick;
        public event MouseButtonEventHandler ItemDoubleClick;
        public event MouseButtonEventHandler ItemRightButtonClick;


        static AppInfoListImpl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(AppInfoListImpl), new FrameworkPropertyMetadata(typeof(AppInfoListImpl)));
            // A class handler runs for every instance of the given type, not only the items of one
            // list, which is why each handler first resolves the owning list.
            EventManager.RegisterClassHandler(typeof(AppIconItemImpl), AppIconItemImpl.ItemClickEvent, new RoutedEventHandler(ListBoxItem_MouseClick));
            // Right-button release and double click are hooked on ListBoxItem itself, so
            // containers of any ListBoxItem type qualify.
            EventManager.RegisterClassHandler(typeof(ListBoxItem), ListBoxItem.MouseRightButtonUpEvent, new MouseButtonEventHandler(ListBoxItem_MouseRightButtonUp));
            EventManager.RegisterClassHandler(typeof(ListBoxItem), ListBoxItem.MouseDoubleClickEvent, new MouseButtonEventHandler(ListBoxItem_MouseDoubleClick));
        }

        public AppInfoListImpl()
        {

        }

        /// <summary>
        /// This Engine is passed to every AppInfoItemImpl the list creates; with the parameterless
        /// constructor those items get a null Engine.
        /// </summary>
        public AppInfoListImpl(Engine engine)
            :this()
        {
            Engine = engine;
        }

        /// <summary>
        /// Disposed and cleared by Dispose when set.
        /// </summary>
        private WrapperSelectorAutomationPeer automationPeer;

        #region IDisposable


        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// A second call returns at once. Cleanup runs only when disposing is true, and disposed is
        /// set either way.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
                Engine = null;
  
                if (null != automationPeer)
                {
                    automationPeer.Dispose();
                    automationPeer = null;
                }

            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            Commanding.Dispose();
            ItemClick.Dispose();
            ItemDoubleClick.Dispose();
            ItemRightButtonClick.Dispose();
        }
        #endregion IDisposable.


        protected override DependencyObject GetContainerForItemOverride()
        {
            // TintIcon gets the plain icon item; every other style, including the default Card,
            // gets an info item bound to this list's Engine.
            if (ListItemStyle == AppInfoListStyle.TintIcon)
            {
                return new AppIconItemImpl();
            }

            return new AppInfoItemImpl(Engine);
        }

        private static void ListBoxItem_MouseClick(object sender, RoutedEventArgs e)
        {
            // A sender that is not a ListBoxItem, or one hosted outside an AppInfoListImpl, yields
            // null, and the event is dropped.
            AppInfoListImpl listBox = ItemsControl.ItemsControlFromItemContainer(sender as ListBoxItem) as AppInfoListImpl;
            if (listBox == null) return;

            // The item, not the list, is passed as sender, so subscribers know which entry was
            // clicked.
            listBox.ItemClick?.Invoke(sender, e);
        }

        private static void ListBoxItem_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            AppInfoListImpl listBox = ItemsControl.ItemsControlFromItemContainer(sender as ListBoxItem) as AppInfoListImpl;
            if (listBox == null) return;
            if (listBox.ItemRightButtonClick != null)
            {
                listBox.ItemRightButtonClick(sender, e);
            }
        }

        private static void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBoxItem listItem = sender as ListBoxItem;
            AppInfoListImpl dataGrid = ItemsControl.ItemsControlFromItemContainer(listItem) as AppInfoListImpl;
            if (dataGrid == null) return;
            // Only double clicks with the left button still pressed are forwarded; a right-button
            // double click is ignored.
            if (dataGrid.ItemDoubleClick != null && e.LeftButton == MouseButtonState.Pressed)
            {
                dataGrid.ItemDoubleClick(listItem, e);
            }
        }
    }
}
