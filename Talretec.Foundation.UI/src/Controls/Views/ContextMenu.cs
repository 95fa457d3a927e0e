using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 팝업 메뉴. 항목은 XML에서 처음 열릴 때 만들어진다(ILazyView).
    /// </summary>
    public class ContextMenu : View, ITalretecContextMenu, ILazyView
    {
        private ContextMenuImpl impl;
        /// <summary>
        /// The list is created on first access through Children, and set to null again on Dispose.
        /// </summary>
        private List<View> children;
        private bool disposed = false;

        public ContextMenu(Engine engine)
            : base(engine)
        {
            // IsClosed turns false only when the native menu raises Openning.
            this.ContainerType = ContainerType.Submenu;
            this.IsClosed = true;
        }

        #region Events

        /// <summary>
        /// 열리기 직전. 처리기가 항목을 채울 수 있다.
        /// </summary>
        public event RoutedEventHandler Openning;

        public event RoutedEventHandler Closed;

        /// <summary>
        /// 닫히기 직전
        /// </summary>
        public event RoutedEventHandler Closing
        {
            // Subscribing to Closing creates the native menu.
            add { this.GetImpl().Closing += value; }
            remove { this.GetImpl().Closing -= value; }
        }

        #endregion

        #region Properties

        public ContainerType ContainerType { get; set; }

        /// <summary>
        /// 관리자가 닫힐 때 정리할 메뉴인지
        /// </summary>
        public bool IsManaged { get; set; }

        /// <summary>
        /// 닫혀 있는지 (Closed 이벤트가 처리된 뒤 true)
        /// </summary>
        public bool IsClosed { get; private set; }

        /// <summary>
        /// 메뉴 명령이 실행될 대상 위젯
        /// </summary>
        public Widget CommandTarget { get; set; }

        /// <summary>
        /// 메뉴를 띄운 대상(앱이 정하는 개체)
        /// </summary>
        public object ContextMenuableTarget { get; set; }

        public object Tag { get; set; }

        public bool IsOpen
        {
            get { return this.GetImpl().IsOpen; }
            set
            {
                // Items are attached before opening, so lazily built items exist when the menu
                // appears.
                if (value)
                    this.EnsureChildren();
                this.GetImpl().IsOpen = value;
            }
        }

        public bool StaysOpen
        {
            get { return this.GetImpl().StaysOpen; }
            set { this.GetImpl().StaysOpen = value; }
        }

        public PlacementMode Placement
        {
            get { return this.GetImpl().Placement; }
            set { this.GetImpl().Placement = value; }
        }

        public UIElement PlacementTarget
        {
            get { return this.GetImpl().PlacementTarget; }
            set { this.GetImpl().PlacementTarget = value; }
        }

        public double HorizontalOffset
        {
            get { return this.GetImpl().HorizontalOffset; }
            set { this.GetImpl().HorizontalOffset = value; }
        }

        public double VerticalOffset
        {
            get { return this.GetImpl().VerticalOffset; }
            set { this.GetImpl().VerticalOffset = value; }
        }

        public FontFamily FontFamily
        {
            get { return this.GetImpl().FontFamily; }
            set
            {
                // A null font is ignored and the current font is kept.
                if (value != null)
                    this.GetImpl().FontFamily = value;
            }
        }

        public FlowDirection FlowDirection
        {
            get { return this.GetImpl().FlowDirection; }
            set { this.GetImpl().FlowDirection = value; }
        }

        #endregion

        #region ILazyView

        public ILazyViewCreater LazyViewCreater { get; set; }

        public string XmlText { get; set; }

        public List<View> Children
        {
            get
            {
                if (this.children == null)
                    this.children = new List<View>();
                return this.children;
            }
        }

        #endregion

        #region Items

        /// <summary>
        /// 위젯을 항목으로 더한다. 메뉴 항목이 아닌 위젯은 감싼다. 더한 항목을 돌려준다.
        /// </summary>
        public MenuItemBase Add(Widget widget, object tag)
        {
            MenuItemBase item = MenuItemBase.ToMenuItem(widget);
            // A widget that cannot become a menu item adds nothing. A null tag keeps the item's
            // own tag.
            if (item == null)
                return null;
            if (tag != null)
                item.Tag = tag;
            this.InsertView(this.Children.Count, item);
            return item;
        }

        /// <summary>
        /// 명령을 실행하는 단추 항목을 더한다 (이름이 비면 명령 없음).
        /// </summary>
        public MenuItemBase Add(string caption, string commandName, Image image, object tag = null)
        {
            return this.Insert(this.Children.Count, caption, commandName, image, tag);
        }

        public MenuItemBase Insert(int index, string caption, string commandName, Image image, object tag = null)
        {
            Widgets.Button item = Widgets.Button.Create(this.Engine);
            item.Caption = caption;
            item.Image = image;
            item.Tag = tag;
            item.ContainerType = ContainerType.Submenu;
            // A command is looked up only for a non-empty name with a frame site present.
            // Otherwise the button has no command.
            if (!string.IsNullOrEmpty(commandName) && this.Engine.FrameSite != null)
                item.CommandRef = this.Engine.FrameSite.GetCommand(commandName);
            // The index is clamped: with 4 items, -3 inserts at 0 and 99 at 4.
            this.InsertView(Math.Max(0, Math.Min(index, this.Children.Count)), item);
            return item;
        }

        public void RemoveAt(int index)
        {
            if (index < 0 || index >= this.Children.Count)
                return;
            View child = this.Children[index];
            this.Children.RemoveAt(index);
            // The item leaves both the list and the native menu before it is disposed.
            this.GetImpl().Items.Remove(child.GetNativeImpl());
            child.Dispose();
        }

        /// <summary>
        /// 명령 이름이 같은 첫 항목의 위치. 없으면 -1.
        /// </summary>
        public int FindIndexByCommandName(string commandName)
        {
            // Lazily built items are made first, so they are searched too.
            this.EnsureChildren();
            for (int i = 0; i < this.Children.Count; i++)
            {
                Widget widget = this.Children[i] as Widget;
                if (widget != null && widget.CommandRef != null && widget.CommandRef.Name == commandName)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// 명령 이름이 같은 첫 항목. descendant이면 하위 메뉴도 찾는다.
        /// </summary>
        public MenuItemBase FindByCommandName(string commandName, bool descendant)
        {
            this.EnsureChildren();
            return FindByCommandName(this.Children, commandName, descendant);
        }

        private static MenuItemBase FindByCommandName(List<View> views, string commandName, bool descendant)
        {
            foreach (View child in views)
            {
                MenuItemBase item = child as MenuItemBase;
                if (item == null)
                    continue;
                if (item.CommandRef != null && item.CommandRef.Name == commandName)
                    return item;
                if (descendant)
                {
                    // Searching descendants makes each submenu build its own items.
                    item.EnsureChildren();
                    MenuItemBase found = FindByCommandName(item.Children, commandName, true);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        public MenuItemBase FindMenuItem(string id, bool descendant = true)
        {
            this.EnsureChildren();
            foreach (View child in this.Children)
            {
                MenuItemBase item = child as MenuItemBase;
                if (item == null)
                    continue;
                if (item.Id == id)
                    return item;
                if (descendant)
                {
                    MenuItemBase found = item.FindMenuItem(id, true);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        /// <summary>
        /// 요소를 품은 항목 (요소가 항목의 native 요소이거나 그 안에 있을 때). descendant이면 하위 메뉴도 찾는다.
        /// </summary>
        public MenuItemBase FindByFrameworkElement(FrameworkElement element, bool descendant)
        {
            if (element == null)
                return null;
            this.EnsureChildren();
            return FindByFrameworkElement(this.Children, element, descendant);
        }

        private static MenuItemBase FindByFrameworkElement(List<View> views, FrameworkElement element, bool descendant)
        {
            foreach (View child in views)
            {
                MenuItemBase item = child as MenuItemBase;
                if (item == null)
                    continue;
                // Sub-items are checked before the item itself. When both hold the element, the
                // deepest item is returned.
                if (descendant)
                {
                    MenuItemBase found = FindByFrameworkElement(item.Children, element, true);
                    if (found != null)
                        return found;
                }
                FrameworkElement native = item.GetNativeImpl();
                // This matches the element itself or anything below it in the visual tree.
                if (native == element || (native != null && native.IsAncestorOf(element)))
                    return item;
            }
            return null;
        }

        public void HideMenuItem(string id, bool hide = true)
        {
            MenuItemBase item = this.FindMenuItem(id, true);
            // Hiding collapses the item, so it takes no space in the menu.
            if (item != null)
                item.Visibility = hide ? AttrType.Visibility.Collapse : AttrType.Visibility.Show;
        }

        public void EnableMenuItem(string id, bool enable)
        {
            MenuItemBase item = this.FindMenuItem(id, true);
            if (item != null)
                item.IsEnabled = enable;
        }

        public void CheckMenuItem(string id, bool check)
        {
            MenuItemBase item = this.FindMenuItem(id, true);
            if (item != null)
                item.IsChecked = check;
        }

        public void HideCommandItem(string commandName, bool hide)
        {
            MenuItemBase item = this.FindByCommandName(commandName, true);
            if (item != null)
                item.Visibility = hide ? AttrType.Visibility.Collapse : AttrType.Visibility.Show;
        }

        public void EnableCommandItem(string commandName, bool enable)
        {
            MenuItemBase item = this.FindByCommandName(commandName, true);
            if (item != null)
                item.IsEnabled = enable;
        }

        public void CheckCommandItem(string commandName, bool check)
        {
            MenuItemBase item = this.FindByCommandName(commandName, true);
            if (item != null)
                item.IsChecked = check;
        }

        /// <summary>
        /// 보관한 XML로 항목을 한 번 만들고, 만든 항목을 메뉴에 붙인다.
        /// </summary>
        private void EnsureChildren()
        {
            // Items are built from XML only when both a creator and XML text are present.
            if (this.LazyViewCreater != null && !string.IsNullOrEmpty(this.XmlText))
                this.LazyViewCreater.CreateChildViews(this, this.ContainerType);

            ContextMenuImpl menu = this.GetImpl();
            // Every child missing from the native menu is inserted at its list position. Children
            // added directly through Children also appear. With native items [a] and children [a,
            // b, c], b goes to 1 and c to 2.
            for (int i = 0; i < this.Children.Count; i++)
            {
                FrameworkElement element = this.Children[i].GetNativeImpl();
                if (!menu.Items.Contains(element))
                {
                    this.Children[i].Parent = this;
                    // Min keeps the position valid when the native menu holds fewer items than i.
                    menu.Items.Insert(Math.Min(i, menu.Items.Count), element);
                }
            }
        }

        private void InsertView(int index, View item)
        {
            // The view is put in the list first. EnsureChildren then mirrors it into the native
            // menu at the same position.
            item.Parent = this;
            this.Children.Insert(index, item);
            this.EnsureChildren();
        }

        #endregion

        #region View

        public ContextMenuImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new ContextMenuImpl(this.Engine);
                // This gives the native menu a back reference to this view.
                this.impl.LogicalParent = this;
                this.impl.Openning += impl_Openning;
                this.impl.Closed += impl_Closed;
            }
            return this.impl;
        }

        private void impl_Openning(object sender, RoutedEventArgs e)
        {
            this.IsClosed = false;
            RoutedEventHandler handler = this.Openning;
            if (handler != null)
                handler(this, e);
            // Items are attached after the Openning handlers run, so items they add are shown.
            // Update then refreshes every item before display.
            this.EnsureChildren();
            this.Update(0);
        }

        private void impl_Closed(object sender, RoutedEventArgs e)
        {
            this.IsClosed = true;
            RoutedEventHandler handler = this.Closed;
            if (handler != null)
                handler(this, e);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            this.EnsureChildren();
            return FindInChildren(this.Children, id, descendant);
        }

        public override void Update(int flag)
        {
            // This uses the field, so Update never creates the children list.
            UpdateChildren(this.children, flag);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                if (this.impl != null)
                {
                    // Handlers come off before the menu is closed. Setting IsOpen to false
                    // therefore cannot raise Closed into a menu being disposed.
                    this.impl.Openning -= impl_Openning;
                    this.impl.Closed -= impl_Closed;
                    this.impl.IsOpen = false;
                    // Native items are cleared before the child views are disposed.
                    this.impl.Items.Clear();
                    this.impl.Dispose();
                    this.impl = null;
                }
                DisposeChildren(this.children);
                // After this, reading Children returns a new empty list.
                this.children = null;
                this.CommandTarget = null;
                this.ContextMenuableTarget = null;
            }
            // The flag is set before the base runs, so a re-entrant Dispose returns at once.
            this.disposed = true;
            base.Dispose(disposing);
        }

        #endregion
    }
}
