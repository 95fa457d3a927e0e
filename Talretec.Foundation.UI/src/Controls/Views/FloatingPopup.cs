/*
 * Wraps a FloatingPopupImpl as an engine view and creates the native popup lazily in GetImpl from
 * the current frame window. Menu items live in an ObservableCollection, and its Add and Remove
 * changes are mirrored by index into the native Menu's Items. When XmlText is set, items are built
 * on demand by CreateMenu through the lazy view creator. That build is triggered by opening the
 * popup, by lookups such as Find, FindMenuItem, FindIndex and IsSubMenuEnabled, or by reading
 * MnemonicMap. Native Close and Focused events are re-raised as Closed and Focused with this view
 * as sender, and positioning and visibility calls go straight to the native popup.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    public sealed class FloatingPopup : View, ILazyView
    {
        Talretec.Controls.Native.FloatingPopupImpl impl;
        ContextMenu contextMenu;
        /// <summary>
        /// Reading or setting creates the native popup if needed. Only true is passed on and
        /// setting false does nothing; closing goes through ClosePopup, which sets the native
        /// IsOpen to false.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return GetImpl().IsOpen;
            }
            set
            {
                if (value == true)
                {
                    GetImpl().IsOpen = value;
                }
            }
        }
        public FloatingPopup(Engine engine) : base(engine) { }     
        
        #region "Dispose"
        
        private bool disposed = false;
        /// <summary>
        /// Idempotent. Event handlers are detached before items and impl are released, because
        /// UnregisterEvent reads both fields.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
                this.XmlText = null;
                this.XmlTextBackup = null;
                this.LazyViewCreater = null;

                if(children != null)
                {
                    this.children.Clear();
                    this.children = null;
                }

                if(items != null)
                {
                    // Items are disposed after CollectionChanged has been detached, so clearing
                    // the list does not touch the native menu.
                    foreach(Widgets.MenuItemBase item in this.items)
                    {
                        item.Dispose();
                    }
                    this.items.Clear();
                    this.items = null;
                }

                if (this.mnemonicItems != null)
                {
                    this.mnemonicItems.Dispose();
                    this.mnemonicItems = null;
                }

                if(impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;

                }

                if (contextMenu != null)
                {
                    this.contextMenu.Dispose();
                    this.contextMenu = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if(this.items != null)
            {
                // Handlers are removed with new delegates over the same methods, which compare
                // equal to those attached in Items and GetImpl.
                this.items.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(items_CollectionChanged);
            }

            if( this.impl != null)
            {
                this.impl.KeyDown -= new System.Windows.Input.KeyEventHandler(impl_KeyDown);
                this.impl.Close -= new EventHandler(impl_Close);
                this.impl.Focused -= new EventHandler(impl_Focused);
                this.impl.Openning -= new RoutedEventHandler(impl_Openning);
            }

            Talretec.Controls.Native.ExtensionMethods.Dispose(this.handlerClosed);
            Talretec.Controls.Native.ExtensionMethods.Dispose(this.handlerFocused);
        }
        #endregion


        #region "Find"
        /// <summary>
        /// Pending lazy items are built first. An item matched by Id that wraps a widget returns
        /// the widget rather than the wrapper. With descendant true, each item's own Find is tried
        /// before moving to the next item, so the first match in depth-first order wins.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {

            if (!String.IsNullOrEmpty(this.XmlText))
            {
                this.CreateMenu();
            }

            // A null or empty id, or no items yet, yields null.
            if (String.IsNullOrEmpty(id)
                || this.items == null)
            {
                return null;
            }

            foreach (Talretec.Controls.Widgets.MenuItemBase item in this.items)
            {
                if (item.Id == id)
                {
                    if (item is Talretec.Controls.Widgets.WidgetMenuItem)
                    {
                        return (item as Talretec.Controls.Widgets.WidgetMenuItem).Widget;
                    }
                    return item;
                }

                if (descendant == true)
                {
                    ITalretecView foundItem = item.Find(id, descendant);
                    if (foundItem != null)
                    {
                        return foundItem;
                    }
                }
            }
            return null;

        }

        /// <summary>
        /// Like Find, but it returns the menu item wrapper itself and descends through
        /// FindMenuItem.
        /// </summary>
        public Talretec.Controls.Widgets.MenuItemBase FindMenuItem(string id, bool descendant)
        {

            if (!String.IsNullOrEmpty(this.XmlText))
            {
                this.CreateMenu();
            }

            if (String.IsNullOrEmpty(id)
                || this.items == null)
            {
                return null;
            }

            // Walks items, so both lazily built items and items added later through Add are found.
            if (this.Children != null)
            {
                foreach (Talretec.Controls.Widgets.MenuItemBase item in this.items)
                {
                    if (item.Id == id)
                    {
                        return item;
                    }

                    if (descendant == true)
                    {
                        Talretec.Controls.Widgets.MenuItemBase foundItem = item.FindMenuItem(id, descendant);
                        if (foundItem != null)
                        {
                            return foundItem;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the position of widget, either as an item itself or as the widget wrapped by a
        /// WidgetMenuItem. It returns -1 for null, for no items or for no match. The index also
        /// matches the native menu, since both lists change together.
        /// </summary>
        public int FindIndex(Widgets.Widget widget)
        {

            if (!String.IsNullOrEmpty(this.XmlText))
            {
                this.CreateMenu();
            }

            if (widget == null
                || this.items == null)
            {
                return -1;
            }

            for (int i = 0; i < this.items.Count; i++)
            {
                if (this.items[i] == widget)
                {
                    return i;
                }

                if (this.items[i] is Widgets.WidgetMenuItem
                    && (this.items[i] as Widgets.WidgetMenuItem).Widget == widget)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Refreshing is skipped while the popup is closed, and reading IsOpen creates the native
        /// popup if needed. impl_Openning calls this with -1 right after the popup opens.
        /// </summary>
        public override void Update(int flag)
        {
            if (IsOpen == false)
            { 
                return;
            }            

            if (items == null)
            {
                return;
            }

            foreach (Talretec.Controls.Widgets.MenuItemBase item in this.items)
            {
                item.Update(flag);
            }
        }       
        
        #endregion


        #region "View"

        public override System.Windows.FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        #endregion


        #region "ILazyView"

        public System.String XmlTextBackup
        {
            get; set;
        }
        
        private string xmlText = null;
        public System.String XmlText
        {
            get { return this.xmlText; }
            set { this.xmlText = value; }
        }

        public ILazyViewCreater LazyViewCreater 
        {
            get; set;
        }

        private System.Collections.Generic.List<View> children = null;
        /// <summary>
        /// Created on first read, so this never returns null. CreateMenu reads the views placed
        /// here by the lazy view creator.
        /// </summary>
        public System.Collections.Generic.List<View> Children
        {
            get 
            {
                if (this.children == null)
                {
                    this.children = new System.Collections.Generic.List<View>();
                }

                return this.children;
            }
        }

        
        /// <summary>
        /// Always Submenu; the setter ignores its value.
        /// </summary>
        public ContainerType ContainerType
        {
            get
            {
                return Talretec.Controls.ContainerType.Submenu;
            }
            set { }
        }

        #endregion

        #region "MenuItem"

        //FloatingPopup은   xmltext에서 Lazy로 Items을 만드는 경우에는  contextmenu  xmltext를 만들때, 메뉴의 내부에 넣지 않고, children에 넣어서 
        //menu가 풀링되어 보일때, lazycreate가 아닌, contextual 메뉴처럼 생성해서 넣는다.

        Talretec.Controls.Manager.MnemonicItems mnemonicItems = null;
        /// <summary>
        /// Rebuilt on every read: pending items are created, then the map is cleared and refilled
        /// from Items, so it reflects the current item list.
        /// </summary>
        public Talretec.Controls.Manager.MnemonicItems MnemonicMap
        {
            get
            {
                if (this.mnemonicItems == null)
                {
                    this.mnemonicItems = new Talretec.Controls.Manager.MnemonicItems(true);
                }

                if (!String.IsNullOrEmpty(this.XmlText))
                {
                    this.CreateMenu();
                }

                this.mnemonicItems.Clear();
                this.mnemonicItems.AddRange(this.Items);
                return this.mnemonicItems;
            }
        }

        private void impl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Key presses in the popup go to the current frame's mnemonic handling, and its result
            // decides whether the key counts as handled.
            e.Handled = this.Engine.FrameSite.CurrentFrame.ProcessMnemonic(e);
        }

        private void impl_Openning(object sender, RoutedEventArgs e)
        {
            // Runs when the native popup opens. It builds lazy items the first time, then
            // refreshes every item with flag -1; Update does not skip this, because IsOpen is
            // already true by then.
            this.CreateMenu();
            this.Update(-1);
        }

        public Talretec.Controls.Native.FloatingPopupImpl GetImpl()
        {
            if (this.impl == null)
            {
                // The current frame's native window is passed in, and the constructor reads its
                // FlowDirection, so the frame's native implementation has to be a FrameWindowImpl.
                var frameImpl = this.Engine.FrameSite.CurrentFrame.GetNativeImpl() as Talretec.Controls.Native.FrameWindowImpl;
                this.impl = new Talretec.Controls.Native.FloatingPopupImpl(this.Engine, frameImpl);

                    // The font family is copied from the frame site only when one is set there.
                    if (this.Engine.FrameSite.CurrentFontFamily != null)
                    {
                        this.impl.FontFamily = this.Engine.FrameSite.CurrentFontFamily;
                    }

                    // A context menu loaded by the IDC_FloatingPopup id is attached to the native
                    // popup, with this view as its parent.
                    this.contextMenu = this.Engine.ContextMenuManager.Load("IDC_FloatingPopup", false);
                    this.contextMenu.Parent = this;
                    this.impl.ContextMenu = this.contextMenu.GetImpl();
                    // Subscribed only once, on first creation; UnregisterEvent removes the same
                    // four handlers.
                    this.impl.KeyDown += impl_KeyDown;                    
                    this.impl.Close += impl_Close;
                    this.impl.Focused += impl_Focused;
                    this.impl.Openning += impl_Openning;
             }
            return this.impl;
        }

        ObservableCollection<Widgets.MenuItemBase> items = null;        
        /// <summary>
        /// Created on first read with its change handler attached. Reading Items therefore makes
        /// later CreateMenu calls return early.
        /// </summary>
        public ObservableCollection<Widgets.MenuItemBase> Items
        {
            get
            {
                if (this.items == null)
                {
                    this.items = new ObservableCollection<Widgets.MenuItemBase>();
                    this.items.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(items_CollectionChanged);
                }
                return items;
            }
        }

        /// <summary>
        /// Keeps the native Menu in step with Items by index: Add inserts the native element of the
        /// first new item at NewStartingIndex, and Remove deletes at OldStartingIndex. Replace,
        /// Move and Reset are not mirrored. Example: inserting at index 1 into a list of three puts
        /// the new native element at native index 1.
        /// </summary>
        void items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    {
                        Widgets.MenuItemBase menuBase = e.NewItems[0] as Widgets.MenuItemBase;
                        GetImpl().Content.Items.Insert(e.NewStartingIndex, menuBase.GetNativeImpl());
                    }
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    GetImpl().Content.Items.RemoveAt(e.OldStartingIndex);
                    break;
            }
        }
        #endregion

        #region "Event"

        void impl_Close(object sender, EventArgs e)
        {
            // Re-raised with this view as sender instead of the native popup.
            if (this.handlerClosed != null)
            {
                this.handlerClosed(this, e);
            }
        }

        void impl_Focused(object sender, EventArgs e)
        {
            if (this.handlerFocused != null)
            {
                this.handlerFocused(this, e);
            }
        }

        EventHandler handlerClosed;
        public event EventHandler Closed
        {
            add
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.handlerClosed;
                // Lock-free subscribe: combine with the delegate read, publish only if the field
                // is unchanged, and otherwise retry with the delegate another thread stored.
                do
                {
                    previousHandler = currentHandler;
                    EventHandler combinedHandler
                        = (EventHandler)Delegate.Combine(previousHandler, value);
                    currentHandler
                        = System.Threading.Interlocked.CompareExchange(
                            ref this.handlerClosed, combinedHandler, previousHandler);
                }
                while (previousHandler != currentHandler);
            }
            remove
            {
                EventHandler previousHandler;
                // Same loop, using Delegate.Remove.
                EventHandler currentHandler = this.handlerClosed;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler removedHandler
                        = (EventHandler)Delegate.Remove(previousHandler, value);
                    currentHandler
                        = System.Threading.Interlocked.CompareExchange(
                            ref this.handlerClosed, removedHandler, previousHandler);
                }
                while (previousHandler != currentHandler);
            }
        }


        EventHandler handlerFocused;
        public event EventHandler Focused
        {
            add
            {
                EventHandler previousHandler;
                // Same compare-and-swap loop as Closed, for Focused.
                EventHandler currentHandler = this.handlerFocused;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler combinedHandler
                        = (EventHandler)Delegate.Combine(previousHandler, value);
                    currentHandler
                        = System.Threading.Interlocked.CompareExchange(
                            ref this.handlerFocused, combinedHandler, previousHandler);
                }
                while (previousHandler != currentHandler);
            }
            remove
            {
                EventHandler previousHandler;
                EventHandler currentHandler = this.handlerFocused;
                do
                {
                    previousHandler = currentHandler;
                    EventHandler removedHandler
                        = (EventHandler)Delegate.Remove(previousHandler, value);
                    currentHandler
                        = System.Threading.Interlocked.CompareExchange(
                            ref this.handlerFocused, removedHandler, previousHandler);
                }
                while (previousHandler != currentHandler);
            }
        }

        #endregion


        


        /// <summary>
        /// Caption, FlowDirection and FontFamily all forward to the native popup and create it if
        /// needed.
        /// </summary>
        public string Caption
        {
            get 
            {
                return GetImpl().Caption;
            }
            set
            {
                GetImpl().Caption = value;
            }
        }

        public FlowDirection FlowDirection
        {
            get { return GetImpl().FlowDirection; }
            set { GetImpl().FlowDirection = value; }
        }

        public System.Windows.Media.FontFamily FontFamily
        {
            get
            {
                return GetImpl().FontFamily;
            }
            set
            {
                GetImpl().FontFamily = value;
            }
        }

        public bool IsSubMenuEnabled
        {
            get
            {
                // Updates items in order and stops at the first one whose command is enabled, so
                // items after it are not updated. Returns false when there are no items or none is
                // enabled.
                if (!String.IsNullOrEmpty(this.XmlText))
                {
                    this.CreateMenu();
                }

                if (this.items == null)
                {
                    return false;
                }

                foreach (Widgets.MenuItemBase item in this.items)
                {
                    item.Update(-1);
                    if (item.IsCommandEnabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
   

        public void Add(Widgets.Widget widget)
        {
            // The widget is wrapped by ToMenuItem, attached to this view, stretched to fill the
            // width and, if it is a Button, marked as a submenu member. Adding to Items raises
            // CollectionChanged, which inserts its native element into the popup's Menu.
            Widgets.MenuItemBase menuItem = Widgets.MenuItemBase.ToMenuItem(widget);
            menuItem.Parent = this;
            if (menuItem is Widgets.Button)
            {
                (menuItem as Widgets.Button).ContainerType = Talretec.Controls.ContainerType.Submenu;
            }
            menuItem.Width = AttrType.s_Fill;
            Items.Add(menuItem);
        }

        public void Insert(int index, Widgets.Widget widget)
        {
            // Same preparation as Add; Items.Insert puts both the item and its native element at
            // index.
            Widgets.MenuItemBase menuItem = Widgets.MenuItemBase.ToMenuItem(widget);
            menuItem.Parent = this;
            if (menuItem is Widgets.Button)
            {
                (menuItem as Widgets.Button).ContainerType = Talretec.Controls.ContainerType.Submenu;
            }
            menuItem.Width = AttrType.s_Fill;
            Items.Insert(index, menuItem);
        }

        public Widgets.MenuItemBase GetAt(int pos)
        {
            if (this.items == null)
            {
                return null;
            }
            // Positions past the end give null.
            if (this.items.Count <= pos)
            {
                return null;
            }
            return this.items[pos];
        }


        public void RemoveAt(int index)
        {
            if (this.Items == null || index >= this.Items.Count)
            {
                return;
            }

            // Removing from Items first also removes the native element at the same index; the
            // item is then disposed.
            Widgets.MenuItemBase item = this.Items[index];
            this.Items.RemoveAt(index);
            item.Dispose();
        }

        public void Move(double dipX, double dipY)
        {   
            // Move, GetRect, Show, Hide, SetTopMost, ClosePopup and MoveCursorPos all forward to
            // the native popup, creating it if needed.
            GetImpl().Move(dipX, dipY);
        }

        public Rect GetRect()
        {
            return GetImpl().GetRect();
        }


        public void Show()
        {
            GetImpl().Show();
        }

        public void Hide()
        {
            GetImpl().Hide();            
        }

        public void SetTopMost()
        {
            GetImpl().SetTopMost();
        }


        public void ClosePopup()
        {
            GetImpl().ClosePopup();
        }

        public void MoveCursorPos(bool isMoveCursor)
        {
            GetImpl().MoveCursorPos(isMoveCursor);
        }



        #region "Private"
        

        private void CreateMenu()
        {
            // Runs once. It returns when items already exist, whether built here or created by an
            // earlier Add or read of Items, or when there is no XML.
            if (this.items != null || this.XmlText == null)
            {                
                return;
            }

            // LazyViewCreater has to be set whenever XmlText is. It builds the child views for
            // this container as a submenu.
            this.LazyViewCreater.CreateChildViews(this, ContainerType.Submenu);

            // Mnemonics are assigned over Children with a temporary map, which is disposed once
            // that is done.
            using (var mnemonicItems = new Manager.MnemonicItems(true))
            {
                mnemonicItems.AddRange(this.Children);
                mnemonicItems.UpdateMnemonics(false);
            }

            // Only Widget children become menu items. Each goes through Add, which creates Items
            // on the first one and so prevents a second build.
            foreach (View child in this.Children)
            {
                if (child is Widgets.Widget)
                {
                    this.Add(child as Widgets.Widget);
                }
            }
        }
        

        #endregion
    }
}
