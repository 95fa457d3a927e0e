/*
 * Provides a WPF context menu that exposes its items to UI Automation, raises its own Openning and
 * Closing events, passes a resize mode to its PopupBorder template part, and handles keyboard
 * input itself. Each IsOpen change raises one of the two events, and on open the template is
 * forced so that PopupBorder exists. The preview key handler routes mnemonics, and OnKeyDown adds
 * Home/End focus moves. When IsGotKeyboardFocus is set, the frame window captured at construction
 * can take focus back. Dispose detaches references and clears the items.
 */
namespace Talretec.Controls.Native
{
    using Talretec.Controls.Manager;
    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;
    using Talretec.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ContextMenu = System.Windows.Controls.ContextMenu;

    #region ContextMenuImplAutomationPeer

    /// <summary>
    /// Context메뉴 창을 나타냅니다.
    /// </summary>
    public class ContextMenuImplAutomationPeer : FrameworkElementAutomationPeer
    {
        public ContextMenuImplAutomationPeer(ContextMenuImpl owner) : base(owner) { }

        protected override string GetClassNameCore()
        {
            return "ContextMenuImpl";
        }

        protected override string GetNameCore()
        {
            return "ContextMenu";
        }

        /// <summary>
        /// Builds one peer for each item that can supply one. Items that are neither
        /// MenuItemBaseImpl nor UIElement, such as plain data objects, add nothing. Returns null
        /// rather than an empty list when the owner is missing, has no items, or no item produced a
        /// peer.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            ContextMenuImpl menu = this.Owner as ContextMenuImpl;
            if (menu == null || menu.Items == null || menu.Items.Count < 1)
            {
                return null;
            }

            List<AutomationPeer> children = new List<AutomationPeer>();
            AutomationPeer peer;
            MenuItemBaseImpl menuItem;

            foreach (object item in menu.Items)
            {
                peer = null;
                if (item is MenuItemBaseImpl)
                {
                    menuItem = item as MenuItemBaseImpl;
                    // A menu item with a header is exposed through its header element. If the
                    // header is not a UIElement, the menu item itself is exposed.
                    if (menuItem.Header is UIElement)
                    {
                        peer = CreatePeerForElement(menuItem.Header as UIElement);
                    }
                    else
                    {
                        peer = CreatePeerForElement(menuItem);
                    }
                }
                else if (item is UIElement)
                {
                    peer = CreatePeerForElement(item as UIElement);
                }

                // CreatePeerForElement can return null for an element that supplies no peer; such
                // items are left out of the list.
                if (peer != null)
                {
                    children.Add(peer);
                }
            }

            if (children.Count <= 0)
            {
                return null;
            }

            return children;
        }
    }
    #endregion

    #region ContextMenuImpl
    public sealed class ContextMenuImpl : ContextMenu, IDisposable
    {
        /// <summary>
        /// Runs once for the type. It gives the control its own default style key and re-registers
        /// IsOpen for this type so that bindings to it are two-way by default. ContextMenu's
        /// default value and change callback are kept, so the base open/close handling still runs.
        /// </summary>
        static ContextMenuImpl()
        {
            ContextMenu.DefaultStyleKeyProperty.OverrideMetadata(typeof(ContextMenuImpl), new FrameworkPropertyMetadata(typeof(ContextMenuImpl)));
            var metaData = IsOpenProperty.GetMetadata(typeof(ContextMenu)) as FrameworkPropertyMetadata;
            ContextMenu.IsOpenProperty.OverrideMetadata(typeof(ContextMenuImpl), new FrameworkPropertyMetadata(metaData.DefaultValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, metaData.PropertyChangedCallback));
        }

        #region 생성자 Constructors
        /// <summary>
        /// The engine may be null or have no current frame; then frameWindowRef stays null and
        /// OnPreviewGotKeyboardFocus never moves focus to a frame window. The frame is looked up
        /// only here, so a later change of current frame is not seen.
        /// </summary>
        public ContextMenuImpl(Engine engine)
        {
            this.Engine = engine;

            // 컨텍스트 창이 OnKeyDown 이벤트를 수행하려면 FWindow가 여기서 캡쳐 되어야 합니다.
            if (this.Engine != null && this.Engine.FrameSite != null &&
                this.Engine.FrameSite.CurrentFrame != null)
            {
                this.frameWindowRef = this.Engine.FrameSite.CurrentFrame.GetNativeImpl() as FrameWindowImpl;
            }
        }
        #endregion Constructors

        #region 멤버변수 Member Variables
        private FrameWindowImpl frameWindowRef;
        private ResizeType resizeType;
        private Engine Engine { get; set; }
        public PopupBorder PopupBorder { get; set; }
        /// <summary>
        /// The getter prefers the value on PopupBorder once the template has supplied it. The
        /// setter always stores the value locally too, so a value set before the template is
        /// applied is pushed to the border by OnApplyTemplate.
        /// </summary>
        public ResizeType ResizeType
        {
            get
            {
                if (PopupBorder != null)
                {
                    return this.PopupBorder.ResizeType;
                }

                return this.resizeType;
            }
            set
            {
                this.resizeType = value;
                if (this.PopupBorder != null)
                {
                    this.PopupBorder.ResizeType = value;
                }
            }
        }

        public Views.View LogicalParent { get; set; }

        public event RoutedEventHandler Openning;
        public event RoutedEventHandler Closing;

        /// <summary>
        /// Cached by OnCreateAutomationPeer so the same peer instance is returned on every call
        /// until Dispose drops it.
        /// </summary>
        private AutomationPeer automationPeer;

        /// <summary>
        /// 키보드 포커스가 메뉴 밖으로 이동할 때 프레임 창으로 포커스를 돌려줄지 여부입니다.
        /// </summary>
        public bool IsGotKeyboardFocus { get; set; }
        #endregion Member Variables

        #region 소멸자 Dispose

        /// <summary>
        /// Disposes the instance.  Call this method when you are finished using this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed;
        /// <summary>
        /// Second and later calls return at once because of the disposed flag. Clearing Items
        /// removes every entry, so a disposed menu has nothing left to show.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                UnregisterEvent();
                this.frameWindowRef = null;
                this.Engine = null;
                this.PopupBorder = null;
                if (this.Items != null)
                {
                    this.Items.Clear();
                }
                this.automationPeer = null;
                this.LogicalParent = null;
            }

            disposed = true;
        }

        private void UnregisterEvent()
        {
            this.Openning.Dispose();
            this.Closing.Dispose();
        }
        #endregion Dispose

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            if (this.automationPeer == null)
            {
                this.automationPeer = new ContextMenuImplAutomationPeer(this);
            }
            return this.automationPeer;
        }

        /// <summary>
        /// Looks up the PART_PopupBorder part and hands it the resize mode stored so far; this is
        /// how a ResizeType set before the template existed takes effect.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.PopupBorder = this.GetTemplateChild("PART_PopupBorder") as PopupBorder;
            this.PopupBorder.ResizeType = this.resizeType;
        }

        /// <summary>
        /// Openning and Closing fire before ContextMenu's own IsOpen handling in the base call
        /// runs, and both pass null event args.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // IsOpen 속성이 변경될 때 Open/Close 이벤트를 처리합니다. 
            if (e.Property == ContextMenu.IsOpenProperty)
            {
                if ((bool)e.NewValue)
                {
                    if (this.Openning != null)
                        this.Openning(this, null);
                }
                else if (!(bool)e.NewValue)
                {
                    if (this.Closing != null)
                        this.Closing(this, null);
                }
            }

            base.OnPropertyChanged(e);

            // This runs after the base has processed the open. It needs PopupBorder to be set, so
            // the template is applied first; on a first open it may not have been yet.
            if (e.Property == ContextMenu.IsOpenProperty && (bool)e.NewValue)
            {
                this.ApplyTemplate();
                if (this.PopupBorder != null)
                    this.PopupBorder.IsDefaultMeasured = true;
            }
        }

        /// <summary>
        /// Acts only when IsGotKeyboardFocus is set and a frame window was found at construction.
        /// If keyboard focus is at this point neither within the menu nor on the frame window,
        /// focus is given to the frame window.
        /// </summary>
        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnPreviewGotKeyboardFocus(e);
            if (this.IsGotKeyboardFocus && this.frameWindowRef != null)
            {
                if (!this.IsKeyboardFocusWithin &&
                    !this.frameWindowRef.IsKeyboardFocused)
                {
                    this.frameWindowRef.Focus();
                }
            }
        }

        /// <summary>
        /// Returns unhandled when any WPF window of the application is active, or when the key
        /// comes from an EditImpl, so typed text is not taken as a mnemonic. Otherwise the mnemonic
        /// goes to AccessKeyManager scoped to a focused ButtonImpl whose submenu is open, else to
        /// the nearest logical ButtonImpl parent of the focused item, else to the menu itself.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            string mnemonic;

            foreach (var win in Application.Current.Windows)
            {
                if (((Window)win).IsActive)
                {
                    return;
                }
            }

            if (e.Source is EditImpl)
            {
                return;
            }

            // A null result leaves the key unhandled here, for the base class and OnKeyDown to
            // process.
            mnemonic = MnemonicManager.ToMnemonicChar(e.GetRealKey());

            if (mnemonic == null)
            {
                return;
            }
            else
            {
                MenuItemBaseImpl menuItem = null;
                if (System.Windows.Input.Keyboard.FocusedElement is ButtonImpl)
                {
                    menuItem = (System.Windows.Input.Keyboard.FocusedElement) as ButtonImpl;
                    if (menuItem.IsSubmenuOpen)
                    {
                        System.Windows.Input.AccessKeyManager.ProcessKey(menuItem, mnemonic, false);
                        e.Handled = true;
                        return;
                    }
                }
                else
                {
                    menuItem = Util.FindParent<WidgetMenuItemImpl>(System.Windows.Input.Keyboard.FocusedElement as FrameworkElement);

                    if (menuItem == null)
                    {
                        System.Windows.Input.AccessKeyManager.ProcessKey(this, mnemonic, false);
                        e.Handled = true;
                        return;
                    }
                }

                if (menuItem != null)
                {
                    var button = Util.FindLogicalParent<ButtonImpl>(menuItem);
                    if(button !=null)
                    {
                        System.Windows.Input.AccessKeyManager.ProcessKey(button, mnemonic, false);
                    }
                    else{
                       System.Windows.Input.AccessKeyManager.ProcessKey(this, mnemonic, false);
                    }
                    // Marked handled in both branches, so the key counts as handled for the rest
                    // of its routing.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Home and End move focus first, and base.OnKeyDown still runs afterwards, so the base
        /// menu's handling of the key applies too. Keys from an EditImpl skip both.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Source is EditImpl)
            {
                return;
            }

            // 메뉴의 처음
            if (e.Key == Key.Home)
            {
                this.FocusFirstSubmenu();
            }
            // 메뉴의 마지막
            else if (e.Key == Key.End)
            {
                this.FocusLastSubmenu();
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Scans from the top and stops at the first item that qualifies; if none does, focus does
        /// not move. With items Separator, disabled item, enabled item A, focus goes to A.
        /// </summary>
        private void FocusFirstSubmenu()
        {
            // Items that are not MenuItems are skipped, as are disabled, hidden and
            // non-focusable items.
            foreach (MenuItem item in this.Items.OfType<MenuItem>())
            {
                if (item.Focusable && item.IsEnabled &&
                    item.Visibility == System.Windows.Visibility.Visible)
                {
                    item.Focus();
                    break;
                }
            }
        }

        /// <summary>
        /// Same test as FocusFirstSubmenu, scanning from the last index down to 0. An empty menu
        /// skips the loop.
        /// </summary>
        private void FocusLastSubmenu()
        {
            MenuItem item;
            for (int i = this.Items.Count - 1; i >= 0; --i)
            {
                // A non-MenuItem becomes null here and is skipped.
                item = this.Items[i] as MenuItem;
                if (item != null && item.Focusable && item.IsEnabled &&
                    item.Visibility == System.Windows.Visibility.Visible)
                {
                    item.Focus();
                    break;
                }
            }
        }
    }
    #endregion
}
