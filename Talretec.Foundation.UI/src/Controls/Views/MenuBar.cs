/*
 * Builds the frame's menu bar from a lazily created MenuBarImpl. It keeps its own list of items,
 * and each added item goes both into that list and into the native control's Items, so the two
 * stay in the same order. Menu tabs are the MainMenuItem entries, and ItemStyle sorts them into
 * Normal, User and object-style groups; the show and hide methods filter on those groups.
 * Selecting a tab checks only that tab's native MenuItem and records its ID, plus the Normal-tab
 * ID when the tab is Normal. The focus helpers try the selected tab first and fall back to the
 * first visible, enabled tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 프레임 메뉴 표시줄: 메뉴 탭(MainMenuItem)들과 빠른 검색, 접기/문서 닫기 단추
    /// </summary>
    public class MenuBar : View
    {
        /// <summary>
        /// Created on the first GetImpl call, which also happens when a visibility property, event
        /// or context menu is first touched; it is reset to null on Dispose.
        /// </summary>
        private MenuBarImpl impl;
        /// <summary>
        /// Its order is the display order, because Add appends here and to the native Items in the
        /// same call; MenuItems, FindMenuItem and GetDefaultToolBoxId all walk this order.
        /// </summary>
        private readonly List<MenuItemBase> children = new List<MenuItemBase>();
        /// <summary>
        /// Written only by SelectMenuItem after the ID is found, so an unknown ID leaves the
        /// previous selection in place.
        /// </summary>
        private string selectedMenuId;
        private bool disposed = false;

        public MenuBar(Engine engine, FrameWindow frame)
            : base(engine)
        {
            // The frame is read later in GetImpl to pass its native element to MenuBarImpl; a null
            // frame passes null.
            this.Frame = frame;
        }

        #region Properties

        public FrameWindow Frame { get; private set; }

        /// <summary>
        /// 메뉴 표시줄의 모든 항목
        /// </summary>
        public List<MenuItemBase> Children
        {
            get { return this.children; }
        }

        /// <summary>
        /// 메뉴 탭(MainMenuItem)만, 표시 순서대로
        /// </summary>
        public List<MenuItemBase> MenuItems
        {
            // Builds a new filtered list on each read, so adding to or removing from the result
            // does not change the bar.
            get { return this.children.Where(i => i is MainMenuItem).ToList(); }
        }

        public int Count
        {
            get { return this.children.Count; }
        }

        /// <summary>
        /// 선택된 메뉴 탭의 ID
        /// </summary>
        public string SelectedMenuId
        {
            get { return this.selectedMenuId; }
        }

        /// <summary>
        /// 마지막으로 선택된 Normal 메뉴 탭의 ID. 개체 탭이 닫히면 이 탭으로 돌아간다.
        /// </summary>
        public string LastSelectedNormalMenuId { get; set; }

        public bool SearchVisibility
        {
            // Only Visible counts as true, so Hidden also reads as false; the setters use
            // Collapsed, which frees the layout space.
            get { return this.GetImpl().SearchVisibility == System.Windows.Visibility.Visible; }
            set { this.GetImpl().SearchVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        public bool FoldVisibility
        {
            get { return this.GetImpl().FoldVisibility == System.Windows.Visibility.Visible; }
            set { this.GetImpl().FoldVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        public bool CloseDocVisibility
        {
            get { return this.GetImpl().CloseDocVisibility == System.Windows.Visibility.Visible; }
            set { this.GetImpl().CloseDocVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }

        #endregion

        #region Events

        public event StringEventHandler SearchTextChanged
        {
            // Subscribing forwards straight to the native control and creates it if it does not
            // exist yet.
            add { this.GetImpl().SearchTextChanged += value; }
            remove { this.GetImpl().SearchTextChanged -= value; }
        }

        public event MouseWheelEventHandler PreviewMouseWheel
        {
            add { this.GetImpl().PreviewMouseWheel += value; }
            remove { this.GetImpl().PreviewMouseWheel -= value; }
        }

        #endregion

        #region Items

        public void Add(MenuItemBase item)
        {
            if (item == null)
                return;
            // Parent is set before the item joins the list, so the item already knows its owner
            // when its native element is created and added.
            item.Parent = this;
            this.children.Add(item);
            this.GetImpl().Items.Add(item.GetNativeImpl());
        }

        public MainMenuItem FindMenuItem(string key)
        {
            // Linear scan that returns the first MainMenuItem with a matching Id; other item types
            // are skipped even when their Id matches.
            foreach (MenuItemBase item in this.children)
            {
                MainMenuItem menuItem = item as MainMenuItem;
                if (menuItem != null && menuItem.Id == key)
                    return menuItem;
            }
            return null;
        }

        /// <summary>
        /// 메뉴 탭을 선택 상태로 만든다. 없는 ID면 null.
        /// </summary>
        public MainMenuItem SelectMenuItem(string menuId)
        {
            MainMenuItem target = this.FindMenuItem(menuId);
            if (target == null)
                return null;

            // Sets IsChecked on every MainMenuItem backed by a native MenuItem, so exactly one tab
            // ends up checked: the target.
            foreach (MenuItemBase item in this.children)
            {
                MenuItem native = item.GetNativeImpl() as MenuItem;
                if (native != null && item is MainMenuItem)
                    native.IsChecked = (item == target);
            }

            this.selectedMenuId = menuId;
            // For example, selecting an Object tab after a Normal tab "Home" leaves
            // LastSelectedNormalMenuId as "Home", which is the tab to return to.
            if (target.ItemStyle == MainMenuItemStyle.Normal)
                this.LastSelectedNormalMenuId = menuId;
            return target;
        }

        public void EnableMainMenuItem(string key, bool isEnabled)
        {
            MainMenuItem menuItem = this.FindMenuItem(key);
            if (menuItem != null)
                menuItem.IsEnabled = isEnabled;
        }

        /// <summary>
        /// 주어진 개체 탭들을 보인다. forceCollapse이면 나머지 개체 탭은 숨긴다.
        /// </summary>
        public void ShowMenuItems(string[] menuIds, bool forceCollapse)
        {
            // Touches only object-style tabs: Normal and User tabs, and non-MainMenuItem items,
            // are skipped. menuIds must not be null, because Contains is called on it.
            foreach (MenuItemBase item in this.children)
            {
                MainMenuItem menuItem = item as MainMenuItem;
                if (menuItem == null || menuItem.ItemStyle == MainMenuItemStyle.Normal || menuItem.ItemStyle == MainMenuItemStyle.User)
                    continue;
                // With ids {"A"} and forceCollapse false, only A is shown and the other object
                // tabs keep their state; with forceCollapse true, the others are collapsed.
                if (menuIds.Contains(menuItem.Id))
                    menuItem.Visibility = AttrType.Visibility.Show;
                else if (forceCollapse)
                    menuItem.Visibility = AttrType.Visibility.Collapse;
            }
        }

        /// <summary>
        /// 사용자 메뉴 탭을 보이거나 숨긴다.
        /// </summary>
        public void ShowUserMenuItems(bool isShow)
        {
            foreach (MenuItemBase item in this.children)
            {
                MainMenuItem menuItem = item as MainMenuItem;
                if (menuItem != null && menuItem.ItemStyle == MainMenuItemStyle.User)
                    menuItem.Visibility = isShow ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            }
        }

        /// <summary>
        /// Normal과 사용자 탭을 뺀 메뉴 탭(개체 탭 등)을 모두 숨긴다.
        /// </summary>
        public void HideMenuItemsExcludeNormal()
        {
            foreach (MenuItemBase item in this.children)
            {
                MainMenuItem menuItem = item as MainMenuItem;
                if (menuItem != null && menuItem.ItemStyle != MainMenuItemStyle.Normal && menuItem.ItemStyle != MainMenuItemStyle.User)
                    menuItem.Visibility = AttrType.Visibility.Collapse;
            }
        }

        /// <summary>
        /// F10: 마지막으로 선택한 메뉴 탭(없으면 첫 탭)에 포커스를 준다.
        /// </summary>
        public void OpenLastOpendMenu()
        {
            // The fallback is used when nothing has been selected or the selected tab cannot take
            // focus.
            if (!this.FocusSelectedMenuTab())
                this.FocusFirstMenuTab();
        }

        /// <summary>
        /// 선택된 메뉴 탭에 포커스를 준다. 줄 수 없으면 false.
        /// </summary>
        public bool FocusSelectedMenuTab()
        {
            MainMenuItem menuItem = this.FindMenuItem(this.selectedMenuId);
            return menuItem != null && FocusItem(menuItem);
        }

        /// <summary>
        /// 보이고 쓸 수 있는 첫 메뉴 탭에 포커스를 준다.
        /// </summary>
        public bool FocusFirstMenuTab()
        {
            foreach (MenuItemBase item in this.MenuItems)
            {
                // The Show and IsEnabled checks come before FocusItem, so hidden or disabled tabs
                // are never given focus even if their native element is focusable.
                if (item.Visibility == AttrType.Visibility.Show && item.IsEnabled && FocusItem(item))
                    return true;
            }
            return false;
        }

        private static bool FocusItem(MenuItemBase item)
        {
            FrameworkElement native = item.GetNativeImpl();
            // Thanks to short-circuiting, Focus is called only on a focusable, visible element,
            // and its result reports whether focus was actually taken.
            return native != null && native.Focusable && native.IsVisible && native.Focus();
        }

        /// <summary>
        /// 메뉴 표시줄을 오른쪽 단추로 누르면 도구 상자 접기/펴기 메뉴를 띄운다.
        /// </summary>
        public void SetContextMenu()
        {
            // Replaces any context menu set earlier with a newly built one.
            this.GetImpl().ContextMenu = CreateToolContextMenu(this.Engine);
        }

        /// <summary>
        /// 도구 영역(메뉴/도구 상자/도구 모음)이 함께 쓰는 접기/펴기 메뉴
        /// </summary>
        internal static System.Windows.Controls.ContextMenu CreateToolContextMenu(Engine engine)
        {
            // Builds a new menu on each call, so menu bars and tool areas never share menu
            // instances.
            System.Windows.Controls.ContextMenu contextMenu = new System.Windows.Controls.ContextMenu();
            MenuItem toggleItem = new MenuItem();
            toggleItem.Header = engine.StringManager.GetString("IDS_ToggleToolBar", false);
            toggleItem.Click += (sender, e) =>
            {
                // The current frame is looked up when the item is clicked, not when the menu is
                // built, so the action goes to whichever frame is current at that moment.
                FrameWindow frame = engine.FrameSite.CurrentFrame;
                if (frame != null)
                    frame.MenuTabDoubleClick();
            };
            contextMenu.Items.Add(toggleItem);
            return contextMenu;
        }

        /// <summary>
        /// 메뉴 표시줄의 팝업 메뉴(오른쪽 단추)를 쓸지 정한다.
        /// </summary>
        public void SetShowContextMenu(bool show)
        {
            this.GetImpl().IsShowContextMenu = show;
        }

        /// <summary>
        /// 개체 탭(Object, ObjectLeft, ObjectRight)을 모두 숨긴다.
        /// </summary>
        public void HideObjectMenuItems()
        {
            foreach (MenuItemBase item in this.children)
            {
                MainMenuItem menuItem = item as MainMenuItem;
                // Narrower than HideMenuItemsExcludeNormal, which collapses every style other than
                // Normal and User; this one collapses only the three object styles.
                if (menuItem != null && (menuItem.ItemStyle == MainMenuItemStyle.Object || menuItem.ItemStyle == MainMenuItemStyle.ObjectLeft || menuItem.ItemStyle == MainMenuItemStyle.ObjectRight))
                    menuItem.Visibility = AttrType.Visibility.Collapse;
            }
        }

        /// <summary>
        /// 처음 보일 도구 상자: 보이고 쓸 수 있는 첫 Normal 메뉴 탭의 도구 상자. 없으면 null.
        /// </summary>
        public string GetDefaultToolBoxId()
        {
            // The first match in display order wins; a Normal tab with no ToolBoxId is passed
            // over.
            foreach (MenuItemBase item in this.children)
            {
                MainMenuItem menuItem = item as MainMenuItem;
                if (menuItem != null && menuItem.ItemStyle == MainMenuItemStyle.Normal && menuItem.IsEnabled
                    && menuItem.Visibility == AttrType.Visibility.Show && !string.IsNullOrEmpty(menuItem.ToolBoxId))
                    return menuItem.ToolBoxId;
            }
            return null;
        }

        public void MoveFocusQuickSearchEdit()
        {
            this.GetImpl().MoveFocusQuickSearchEdit();
        }

        #endregion

        #region View

        /// <summary>
        /// Lazy creation: the native frame element is passed in only if a frame is set at the time
        /// of the first call.
        /// </summary>
        private MenuBarImpl GetImpl()
        {
            if (this.impl == null)
                this.impl = new MenuBarImpl(this.Engine, this.Frame != null ? this.Frame.GetNativeImpl() : null);
            return this.impl;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return FindInChildren(this.children, id, descendant);
        }

        public override void Update(int flag)
        {
            UpdateChildren(this.children, flag);
        }

        /// <summary>
        /// The disposed flag makes repeated calls no-ops. Children are disposed before the native
        /// control, and the frame reference is dropped last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                DisposeChildren(this.children);
                this.children.Clear();
                if (this.impl != null)
                {
                    this.impl.Dispose();
                    this.impl = null;
                }
                this.Frame = null;
            }
            this.disposed = true;
            base.Dispose(disposing);
        }

        #endregion
    }
}
