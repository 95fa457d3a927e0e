using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Base of the widgets drawn by a WPF MenuItem (buttons, menu tabs, wrapped widgets). It holds
    /// the submenu items, which may come later from stored UX XML, and turns a click into the
    /// command run and the Commanding event.
    /// </summary>
    public abstract class MenuItemBase : Widget, ILazyView
    {
        private MenuItemBaseImpl impl;
        private readonly List<View> children = new List<View>();
        private Image image;
        private EventHandler commanding;
        private EventHandler bindCommanding;
        private bool disposed;

        public MenuItemBase(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// The colour of the caption.
        /// </summary>
        public void SetTextColor(System.Windows.Media.Color color)
        {
            GetImpl().Foreground = new System.Windows.Media.SolidColorBrush(color);
        }

        /// <summary>
        /// Returns the widget itself when it is a menu item, else a WidgetMenuItem around it.
        /// </summary>
        public static MenuItemBase ToMenuItem(Widget widget)
        {
            MenuItemBase menuItem = widget as MenuItemBase;
            if (menuItem != null || widget == null)
            {
                return menuItem;
            }
            return new WidgetMenuItem(widget.Engine, widget);
        }

        #region Properties

        public virtual string Caption
        {
            get { return GetImpl().Header as string; }
            set { GetImpl().Header = value; AutomationInfo = value; }
        }

        public virtual Image Image
        {
            get { return this.image; }
            set
            {
                this.image = value;
                GetImpl().Icon = value != null && value.Source != null ? new System.Windows.Controls.Image() { Source = value.Source, Width = 16, Height = 16 } : null;
            }
        }

        public object Tag { get; set; }

        /// <summary>
        /// The first shortcut of the command, shown next to the caption.
        /// </summary>
        public string Shortcut
        {
            get { return GetImpl().InputGestureText; }
            set { GetImpl().InputGestureText = value ?? string.Empty; }
        }

        public virtual bool? IsChecked
        {
            get { return GetImpl().IsChecked; }
            set
            {
                bool lockState = IsEventLock;
                IsEventLock = true;
                GetImpl().IsChecked = value == true;
                IsEventLock = lockState;
            }
        }

        /// <summary>
        /// A toggle keeps its checked state after a click.
        /// </summary>
        public bool IsToggle
        {
            get { return GetImpl().IsCheckable; }
            set { GetImpl().IsCheckable = value; }
        }

        public bool HasSubmenu
        {
            get { return this.children.Count > 0 || string.IsNullOrEmpty(this.XmlText) == false; }
        }

        public bool IsSubmenuOpen
        {
            get { return GetImpl().IsSubmenuOpen; }
            set
            {
                if (value) EnsureChildren();
                GetImpl().IsSubmenuOpen = value && GetImpl().HasItems;
            }
        }

        /// <summary>
        /// Closes the submenu after one of its items ran.
        /// </summary>
        public bool IsAutoPopupClosed { get; set; }

        #endregion

        #region ILazyView

        public List<View> Children
        {
            get { return this.children; }
        }

        public string XmlText { get; set; }

        public ILazyViewCreater LazyViewCreater { get; set; }

        #endregion

        #region Events

        public event EventHandler Commanding
        {
            add { this.commanding += value; }
            remove { this.commanding -= value; }
        }

        public event EventHandler BindCommanding
        {
            add { this.bindCommanding += value; }
            remove { this.bindCommanding -= value; }
        }

        /// <summary>
        /// The submenu opened (after its items were built); the sender is the widget.
        /// </summary>
        public event RoutedEventHandler SubmenuOpened;

        #endregion

        #region Items

        /// <summary>
        /// Appends a submenu item running the named command (none for a null or empty name); a
        /// widget that is not a menu item is wrapped first. Returns the item added.
        /// </summary>
        public MenuItemBase Add(Widget widget, string commandName = null)
        {
            MenuItemBase item = ToMenuItem(widget);
            if (item == null) return null;
            if (string.IsNullOrEmpty(commandName) == false && this.Engine.FrameSite != null)
            {
                item.CommandRef = this.Engine.FrameSite.GetCommand(commandName);
            }
            InsertView(this.children.Count, item);
            return item;
        }

        /// <summary>
        /// Appends a button running the named command (none for an empty name).
        /// </summary>
        public MenuItemBase Add(string caption, string commandName, Image image = null, object tag = null)
        {
            return Insert(this.children.Count, caption, commandName, image, tag);
        }

        public MenuItemBase Insert(int index, string caption, string commandName, Image image, object tag = null)
        {
            Button item = Button.Create(this.Engine);
            item.Caption = caption;
            item.Image = image;
            item.Tag = tag;
            item.ContainerType = ContainerType.Submenu;
            if (string.IsNullOrEmpty(commandName) == false && this.Engine.FrameSite != null)
            {
                item.CommandRef = this.Engine.FrameSite.GetCommand(commandName);
            }
            InsertView(Math.Max(0, Math.Min(index, this.children.Count)), item);
            return item;
        }

        public void Clear()
        {
            while (this.children.Count > 0)
            {
                RemoveAt(this.children.Count - 1);
            }
        }

        public void RemoveAt(int index)
        {
            if (index < 0 || index >= this.children.Count) return;
            View child = this.children[index];
            this.children.RemoveAt(index);
            GetImpl().Items.Remove(child.GetNativeImpl());
            child.Dispose();
        }

        /// <summary>
        /// The index of the first submenu item bound to the named command, or -1.
        /// </summary>
        public int FindIndexByCommandName(string commandName)
        {
            for (int i = 0; i < this.children.Count; i++)
            {
                Widget widget = this.children[i] as Widget;
                if (widget != null && widget.CommandRef != null && widget.CommandRef.Name == commandName) return i;
            }
            return -1;
        }

        /// <summary>
        /// The first submenu item showing the caption, or null.
        /// </summary>
        public MenuItemBase FindByCaption(string caption)
        {
            EnsureChildren();
            foreach (View child in this.children)
            {
                MenuItemBase item = child as MenuItemBase;
                if (item != null && item.Caption == caption) return item;
            }
            return null;
        }

        public MenuItemBase FindMenuItem(string id, bool descendant)
        {
            EnsureChildren();
            foreach (View child in this.children)
            {
                MenuItemBase item = child as MenuItemBase;
                if (item == null) continue;
                if (item.Id == id) return item;
                if (descendant)
                {
                    MenuItemBase found = item.FindMenuItem(id, true);
                    if (found != null) return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the submenu from the stored XML once, and shows the items built.
        /// </summary>
        public void EnsureChildren()
        {
            if (this.LazyViewCreater != null && string.IsNullOrEmpty(this.XmlText) == false)
            {
                this.LazyViewCreater.CreateChildViews(this);
            }

            MenuItemBaseImpl menu = GetImpl();
            for (int i = 0; i < this.children.Count; i++)
            {
                FrameworkElement element = this.children[i].GetNativeImpl();
                if (menu.Items.Contains(element) == false)
                {
                    this.children[i].Parent = this;
                    menu.Items.Insert(Math.Min(i, menu.Items.Count), element);
                }
            }
        }

        #endregion

        #region Methods

        public override ITalretecView Find(string id, bool descendant)
        {
            return FindInChildren(this.children, id, descendant);
        }

        public override void Update(int flag)
        {
            base.Update(flag);
            if (GetImpl().IsSubmenuOpen)
            {
                foreach (View child in this.children.ToArray())
                {
                    child.Update(flag);
                }
            }
        }

        public override IMnemonicContainer DoMnemonic()
        {
            OnClick();
            return base.DoMnemonic();
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                if (this.impl != null)
                {
                    this.impl.Click -= impl_Click;
                    this.impl.SubmenuOpened -= impl_SubmenuOpened;
                    this.impl.Items.Clear();
                }
                DisposeChildren(this.children);
                this.children.Clear();
                this.commanding = null;
                this.bindCommanding = null;
                this.SubmenuOpened = null;
                this.Tag = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        /// <summary>
        /// The native menu item the subclass draws with.
        /// </summary>
        protected virtual MenuItemBaseImpl CreateImpl()
        {
            return new MenuItemBaseImpl();
        }

        protected MenuItemBaseImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = CreateImpl();
                this.impl.Click += impl_Click;
                this.impl.SubmenuOpened += impl_SubmenuOpened;
            }
            return this.impl;
        }

        /// <summary>
        /// An item whose submenu is still unbuilt opens it; otherwise the command runs (a command
        /// that fails restores the toggle state) and Commanding is raised, and the owner's submenu
        /// closes when it asks so.
        /// </summary>
        protected virtual void OnClick()
        {
            if (HasSubmenu && GetImpl().HasItems == false && this.CommandRef == null)
            {
                this.IsSubmenuOpen = true;
                return;
            }

            if (this.CommandRef != null)
            {
                bool? before = IsToggle ? !GetImpl().IsChecked : null;
                if (RunCommand() == false && before.HasValue)
                {
                    this.IsChecked = before;
                }
            }

            if (this.bindCommanding != null) this.bindCommanding(this, EventArgs.Empty);
            if (this.commanding != null) this.commanding(this, EventArgs.Empty);

            MenuItemBase owner = this.Parent as MenuItemBase;
            if (owner != null && owner.IsAutoPopupClosed)
            {
                owner.IsSubmenuOpen = false;
            }
        }

        /// <summary>
        /// Raises SubmenuOpened once the submenu items are shown.
        /// </summary>
        protected virtual void OnSubmenuOpened(RoutedEventArgs e)
        {
            RoutedEventHandler handler = this.SubmenuOpened;
            if (handler != null) handler(this, e);
        }

        #endregion

        #region Private

        private void InsertView(int index, MenuItemBase item)
        {
            item.Parent = this;
            this.children.Insert(index, item);
            GetImpl().Items.Insert(Math.Min(index, GetImpl().Items.Count), item.GetNativeImpl());
        }

        private void impl_Click(object sender, RoutedEventArgs e)
        {
            // Clicks bubbling up from the submenu items belong to those items.
            if (e.OriginalSource != sender || this.IsEventLock) return;
            OnClick();
        }

        private void impl_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource == sender)
            {
                EnsureChildren();
                OnSubmenuOpened(e);
            }
        }

        #endregion
    }
}
