/*
 * Builds context menus from named templates that the engine's frame site loads, keeps a list of
 * the menus it has handed out, and takes down managed ones when they close. Template lookup is by
 * string id; integer ids go through a map that a subclass fills in OnInit during Init. Callers
 * construct the manager with an Engine, may register a factory, call Init, and then use Load,
 * LazyLoad or Open. Items of a native Win32 HMENU can be merged into a menu through user32 calls,
 * and the native menu is then destroyed. The tracked list drives the open-state query, font
 * changes and updates.
 */
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Owns the template cache, the list of handed-out menus and the integer-id map, and subscribes
    /// its own Closed handler to managed menus; Dispose removes those subscriptions.
    /// </summary>
    public class ContextMenuManager : IDisposable
    {
        #region PrivateVariables -------------------------------------------------------------------

        /// <summary>
        /// Template menus keyed by string id. Stays null until the ContextMenus property first
        /// loads it, and Init sets it back to null so the next access loads it again.
        /// </summary>
        private IDictionary<string, ContextMenu> contextMenus;
        /// <summary>
        /// Menus handed out by Load, or by LazyLoad once first opened. Managed menus leave it when
        /// they close; unmanaged ones stay until RemoveLoadedContextMenus or Init.
        /// </summary>
        private List<ContextMenu> loadedContextMenus;
        /// <summary>
        /// Integer menu id to template name. It is empty after construction and after Init unless
        /// an OnInit override adds entries, and in that case every integer Load and Open returns
        /// null or false.
        /// </summary>
        private IDictionary<int, string> menuMap;

        /// <summary>
        /// Makes Dispose(bool) run its cleanup once; later calls return at once.
        /// </summary>
        private bool disposed = false;

        #endregion

        #region PInvoke ----------------------------------------------------------------------------

        /// <summary>
        /// Matches the Win32 MENUITEMINFO layout field by field. As a class it is passed to
        /// GetMenuItemInfo by reference, so the call fills this same instance.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class MENUITEMINFO
        {
            public int cbSize;
            public uint fMask;
            public uint fType;
            public uint fState;
            public uint wID;
            public IntPtr hSubMenu;
            public IntPtr hbmpChecked;
            public IntPtr hbmpUnChecked;
            public IntPtr dwItemData;
            public IntPtr dwTypeData;
            public uint cch;
            public IntPtr hbmpItem;

            public MENUITEMINFO()
            {
                // Win32 requires cbSize to hold the structure's size, or GetMenuItemInfo fails.
                // The mask starts as the MIIM_STRING value, and each loop below replaces it before
                // every call.
                this.cbSize = Marshal.SizeOf(typeof(MENUITEMINFO));
                this.fMask = 0x40;
                this.fType = 0;
                this.dwTypeData = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Win32 MIIM flags that select which MENUITEMINFO fields GetMenuItemInfo fills;
        /// AppendSystemHMENU ORs them together.
        /// </summary>
        private static uint MIIM_CHECKMARKS = 0x00000008;
        private static uint MIIM_DATA = 0x00000020;
        private static uint MIIM_ID = 0x00000002;
        private static uint MIIM_STATE = 0x00000001;
        private static uint MIIM_SUBMENU = 0x00000004;
        private static uint MIIM_BITMAP = 0x00000080;
        private static uint MIIM_STRING = 0x00000040;
        private static uint MIIM_FTYPE = 0x00000100;
        private static uint MIIM_TYPE = 0x00000010;

        /// <summary>
        /// CharSet.Unicode binds the wide-character GetMenuItemInfo, so dwTypeData receives UTF-16
        /// text. That matches the 2-bytes-per-char buffers and PtrToStringUni below.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetMenuItemInfo(IntPtr hMenu, int uItem, bool fByPosition, MENUITEMINFO lpmii);
        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(IntPtr hMenu);
        [DllImport("user32.dll")]
        private static extern int GetMenuItemID(IntPtr hMenu, int nPos);
        [DllImport("user32.dll")]
        private static extern bool DestroyMenu(IntPtr hMenu);

        [DllImport("user32.dll")]
        private static extern IntPtr GetSubMenu(IntPtr hMenu, int nPos);

        #endregion

        #region Properties -------------------------------------------------------------------------

        private Engine Engine { get; set; }
        private IContextMenuFactory Factory { get; set; }

        /// <summary>
        /// Loads the templates from the frame site on first access and reuses them after that. Any
        /// access, including UseRtlLayout, triggers the load.
        /// </summary>
        private IDictionary<string, ContextMenu> ContextMenus
        {
            get
            {
                if (this.contextMenus == null)
                {
                    this.contextMenus = this.Engine.FrameSite.LoadContextMenus();
                }
                return this.contextMenus;
            }
        }

        #endregion

        #region Public - Constructor ---------------------------------------------------------------

        /// <summary>
        /// Factory starts null, so menus are built with the ContextMenu constructor until
        /// RegisterFactory is called; the template cache stays unloaded.
        /// </summary>
        public ContextMenuManager(Engine engine)
        {
            Engine = engine;
            loadedContextMenus = new List<ContextMenu>();
            menuMap = new Dictionary<int, string>();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion

        #region Protected - Dispose ----------------------------------------------------------------

        /// <summary>
        /// Unsubscribing must run before loadedContextMenus is cleared, because UnregisterEvent
        /// walks that list. Once it is cleared, the handlers could no longer be found and would
        /// stay on the menus.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();
                this.Engine = null;
                this.Factory = null;
                if (this.contextMenus != null)
                {
                    this.contextMenus.Clear();
                    this.contextMenus = null;
                }
                if (this.loadedContextMenus != null)
                {
                    this.loadedContextMenus.Clear();
                    this.loadedContextMenus = null;
                }
                if (this.menuMap != null)
                {
                    this.menuMap.Clear();
                    this.menuMap = null;
                }
            }
            disposed = true;
        }

        /// <summary>
        /// Removing a freshly created delegate works because delegates compare equal by target and
        /// method.
        /// </summary>
        private void UnregisterEvent()
        {
            if (this.loadedContextMenus != null)
            {
                foreach (var loadedContextMenu in this.loadedContextMenus)
                {
                    loadedContextMenu.Closed -= new RoutedEventHandler(contextMenu_Closed);
                }
            }
        }

        /// <summary>
        /// Raised after a managed menu has closed, with the menu as sender.
        /// </summary>
        public event RoutedEventHandler Closed;

        /// <summary>
        /// Subscribers are raised first, so they still get the menu before it is detached and
        /// disposed. After that the menu leaves the tracked list, is cleared from its parent widget
        /// and is disposed; senders that are not ContextMenus only trigger the event.
        /// </summary>
        private void contextMenu_Closed(object sender, RoutedEventArgs e)
        {
            RoutedEventHandler closed = this.Closed;
            if (closed != null)
                closed(sender, e);

            ContextMenu contextMenu = sender as ContextMenu;
            if (contextMenu is ContextMenu)
            {
                this.RemoveLoadedContextMenus(contextMenu);
                if (contextMenu.Parent != null)
                {
                    (contextMenu.Parent as Widget).SetContextMenu(null);
                }
                contextMenu.Dispose();
                contextMenu = null;
            }
        }

        #endregion

        #region Deferred Loading Region ------------------------------------------------------------

        /// <summary>
        /// Drops the template cache so it reloads on next use, empties the tracked list and the id
        /// map, and then lets OnInit refill the map. This has to run before any integer-id Load or
        /// Open can find a menu.
        /// </summary>
        public void Init()
        {
            if (this.contextMenus != null)
            {
                this.contextMenus.Clear();
                this.contextMenus = null;
            }
            this.loadedContextMenus.Clear();
            this.menuMap.Clear();
            this.OnInit(this.menuMap);
        }

        /// <summary>
        /// List.Remove takes out the first matching entry and does nothing if the menu is not
        /// tracked.
        /// </summary>
        public void RemoveLoadedContextMenus(ContextMenu menu)
        {
            this.loadedContextMenus.Remove(menu);
        }

        #endregion

        #region Public - Methods -------------------------------------------------------------------

        /// <summary>
        /// Replaces any earlier factory. Passing null goes back to constructing ContextMenu
        /// directly.
        /// </summary>
        public void RegisterFactory(IContextMenuFactory factory)
        {
            Factory = factory;
        }

        /// <summary>
        /// Subclasses add integer-id to template-name pairs here; the dictionary passed in is the
        /// manager's own map, just cleared by Init.
        /// </summary>
        protected virtual void OnInit(IDictionary<int, string> menuMap)
        {
        }

        /// <summary>
        /// Returns an empty shell without checking that the template exists; template data is
        /// copied on the first Openning event. A null from the factory gives null. The isManaged
        /// set here is overwritten by the template's own value when the menu opens.
        /// </summary>
        public ContextMenu LazyLoad(string id, bool isManaged = true)
        {
            ContextMenu lazyContextMenu = null;
            if (Factory != null)
            {
                lazyContextMenu = Factory.Create(id);
            }
            else
            {
                lazyContextMenu = new ContextMenu(this.Engine);
            }

            if (lazyContextMenu == null)
                return null;

            lazyContextMenu.Id = id;
            lazyContextMenu.IsManaged = isManaged;

            lazyContextMenu.Openning += new RoutedEventHandler(contextMenu_Openning);

            return lazyContextMenu;
        }

        /// <summary>
        /// Runs on a shell's first opening. It copies the template data, font and managed flag,
        /// subscribes Closed for managed menus and starts tracking the menu. It then unsubscribes
        /// itself so the copy happens once. If the id has no template it returns before
        /// unsubscribing, so it runs again on every later opening.
        /// </summary>
        private void contextMenu_Openning(object sender, RoutedEventArgs e)
        {
            ContextMenu menu = null;
            ContextMenu lazyContextMenu = sender as ContextMenu;
            if (lazyContextMenu == null)
                return;

            this.ContextMenus.TryGetValue(lazyContextMenu.Id, out menu);
            // TryGetValue leaves menu null when the id is unknown, and then nothing is copied.
            if (menu == null)
                return;
            lazyContextMenu.ContainerType = menu.ContainerType;
            lazyContextMenu.LazyViewCreater = menu.LazyViewCreater;
            lazyContextMenu.XmlText = menu.XmlText;
            lazyContextMenu.IsManaged = menu.IsManaged;

            if (this.Engine.FrameSite.CurrentFontFamily != null)
            {
                lazyContextMenu.FontFamily = this.Engine.FrameSite.CurrentFontFamily;
            }

            if (lazyContextMenu.IsManaged)
            {
                lazyContextMenu.Closed += new RoutedEventHandler(contextMenu_Closed);
            }

            loadedContextMenus.Add(lazyContextMenu);
            lazyContextMenu.Openning -= new RoutedEventHandler(contextMenu_Openning);
        }


        /// <summary>
        /// Unlike LazyLoad, this checks the template before calling the factory, so an unknown id
        /// never creates a menu. Null comes back when the id is unknown or the factory returns
        /// null. The caller's isManaged is used, not the template's.
        /// </summary>
        public ContextMenu Load(string id, bool isManaged = true)
        {
            ContextMenu menu = null;
            this.ContextMenus.TryGetValue(id, out menu);

            if (menu == null)
                    return null;

            ContextMenu newMenu = null;
            if (Factory != null)
            {
                newMenu = Factory.Create(id);
            }
            else
            {
                newMenu = new ContextMenu(this.Engine);
            }

            if (newMenu == null)
                return null;
            
            newMenu.ContainerType = menu.ContainerType;
            newMenu.LazyViewCreater = menu.LazyViewCreater;
            newMenu.XmlText = menu.XmlText;
            newMenu.IsManaged = isManaged;

            // The font is set only when the frame site has one, so a null keeps the control's own
            // font.
            if (this.Engine.FrameSite.CurrentFontFamily != null)
            {
                newMenu.FontFamily = this.Engine.FrameSite.CurrentFontFamily;
            }

            if (isManaged)
            {
                newMenu.Closed += new RoutedEventHandler(contextMenu_Closed);
            }

            // Tracked whether managed or not; only managed menus are removed again by
            // contextMenu_Closed.
            loadedContextMenus.Add(newMenu);
            return newMenu;
        }

        /// <summary>
        /// Fills a menu the caller already has instead of creating one. An unknown id leaves it
        /// untouched and untracked. Unlike the other overloads, the font is assigned even when the
        /// frame site's font is null.
        /// </summary>
        public void Load(ContextMenu contextMenu, string id, bool isManaged = true)
        {
            ContextMenu menu = null;
            this.ContextMenus.TryGetValue(id, out menu);
            if (menu == null)
                return;

            contextMenu.ContainerType = menu.ContainerType;
            contextMenu.LazyViewCreater = menu.LazyViewCreater;
            contextMenu.XmlText = menu.XmlText;
            contextMenu.FontFamily = this.Engine.FrameSite.CurrentFontFamily;
            contextMenu.IsManaged = isManaged;

            if (isManaged)
            {
                contextMenu.Closed += new RoutedEventHandler(contextMenu_Closed);
            }
            loadedContextMenus.Add(contextMenu);
        }

        /// <summary>
        /// Example: if OnInit mapped 5 to "Edit", then Load(5, 0, h) loads "Edit" as a managed
        /// menu, appends h's items and destroys h, then calls OnModify. An unmapped id or unknown
        /// name gives null. A null or zero hMenu skips the merge.
        /// </summary>
        public ContextMenu Load(int id, ulong style, IntPtr? hMenu)
        {
            string name;
            if (!this.menuMap.TryGetValue(id, out name))
                return null;

            ContextMenu menu = this.Load(name);
            if (menu == null)
                return null;

            if (hMenu.HasValue && hMenu.Value != IntPtr.Zero)
            {
                Append(this.Engine, menu, hMenu.Value);
            }

            this.OnModify(menu, id, style);

            return menu;
        }

        /// <summary>
        /// Sets IsOpen on the given menu; returns false only for null.
        /// </summary>
        public bool Open(ContextMenu contextMenu)
        {
            if (contextMenu != null)
            {
                contextMenu.IsOpen = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does not set IsOpen. It only attaches the menu to the parent widget and sets the command
        /// target, and returns true for any non-null menu.
        /// </summary>
        public bool Open(ContextMenu contextMenu, Widget parent, Widget commandTarget)
        {
            if (contextMenu != null)
            {
                if (parent != null)
                {
                    contextMenu.Parent = parent;
                    parent.SetContextMenu(contextMenu);
                }

                if (commandTarget != null)
                {
                    contextMenu.CommandTarget = commandTarget;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Like the overload above, but loads the menu by template id first; returns false when
        /// Load returns null.
        /// </summary>
        public bool Open(string id, Widget parent, Widget commandTarget, bool isManaged = true)
        {
            ContextMenu menu = Load(id, isManaged);
            if (menu != null)
            {
                if (parent != null)
                {
                    menu.Parent = parent;
                    parent.SetContextMenu(menu);
                }

                if (commandTarget != null)
                {
                    menu.CommandTarget = commandTarget;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads a managed menu with the default settings and opens it at once.
        /// </summary>
        public bool Open(string id)
        {
            ContextMenu menu = Load(id);
            if(menu != null)
            {
                menu.IsOpen = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// x and y are not used by this overload; the loaded menu keeps its own placement.
        /// </summary>
        public bool Open(int id, int x = 0, int y = 0, ulong style = 0, IntPtr? hMenu = null)
        {
            ContextMenu menu = this.Load(id, style, hMenu);
            if (menu == null)
                return false;

            return this.Open(menu);
        }

        /// <summary>
        /// Offsets are applied relative to the given placement mode before the menu opens.
        /// </summary>
        public bool Open(int id, PlacementMode placementMode, int x = 0, int y = 0, ulong style = 0, IntPtr? hMenu = null)
        {
            ContextMenu menu = this.Load(id, style, hMenu);
            if (menu == null)
                return false;

            menu.VerticalOffset = y;
            menu.HorizontalOffset = x;
            menu.Placement = placementMode;

            return this.Open(menu);
        }

        /// <summary>
        /// Placement goes on the object from GetImpl(), so the menu opens below the given
        /// rectangle. The tag is attached before opening, so it is set once the menu shows.
        /// </summary>
        public bool Open(int id, Rect rect, ulong style = 0, IntPtr? hMenu = null, IContextMenuData tag = null)
        {
            ContextMenu menu = this.Load(id, style, hMenu);
            if (menu == null)
                return false;

            menu.Tag = tag;
            menu.GetImpl().Placement = PlacementMode.Bottom;
            menu.GetImpl().PlacementRectangle = rect;

            return this.Open(menu);
        }

        /// <summary>
        /// Runs after any native items are merged, so an override sees the final item list.
        /// </summary>
        protected virtual void OnModify(ContextMenu menu, int id, ulong style)
        {
        }

        /// <summary>
        /// Turns the items of a native submenu into children of menuitem, and recurses into nested
        /// submenus of items that have no command. Each pass allocates a 256-char (512-byte) buffer
        /// for the text and frees it at the end of that pass. cch is set again each time because
        /// GetMenuItemInfo overwrites it with the text length. Type values other than exact
        /// separator or string are skipped.
        /// </summary>
        private static void AppendSubMenu(Engine engine, MenuItemBase menuitem, IntPtr hMenu)
        {
            MENUITEMINFO itemInfo = new MENUITEMINFO();
            for (int i = 0; i < GetMenuItemCount(hMenu); i++)
            {
                itemInfo.fMask = 0x00000010; /* MIIM_TYPE */
                itemInfo.cch = 256;
                itemInfo.dwTypeData = Marshal.AllocHGlobal((IntPtr)(itemInfo.cch * 2));

                GetMenuItemInfo(hMenu, i, true, itemInfo);

                if (itemInfo.fType == 0x00000800 /* MFT_SEPARATOR */)
                {
                    Separator separator = new Separator(engine);
                    menuitem.Add(separator, null);
                }
                else if (itemInfo.fType == 0x00000000 /* MFT_STRING */)
                {
                    string caption = Marshal.PtrToStringUni(itemInfo.dwTypeData);
                    string mnemonic = null;
                    // Example: "&Open" gives mnemonic "O" and caption "Open". Only a leading
                    // ampersand before an ASCII letter counts, and the length check leaves a
                    // two-char caption such as "&A" unchanged.
                    if (!string.IsNullOrEmpty(caption) && caption.Length > 2 && caption[0] == '&')
                    {
                        if ('a' <= caption[1] && caption[1] <= 'z' || 'A' <= caption[1] && caption[1] <= 'Z')
                        {
                            mnemonic = caption[1].ToString();
                            caption = caption.Substring(1);
                        }
                    }

                    // GetMenuItemID returns -1 for an item that opens a submenu. Those items, and
                    // items whose id has no command, become plain items that may carry a nested
                    // submenu.
                    int actionId = GetMenuItemID(hMenu, i);
                    Command command = engine.FrameSite.GetCommand(actionId);

                    if (actionId < 0 || command == null)
                    {
                        MenuItemBase menuitemBase = menuitem.Add(caption, string.Empty, null, null);
                        if (menuitemBase != null)
                        {
                            if (!string.IsNullOrEmpty(mnemonic))
                            {
                                menuitemBase.Mnemonic = mnemonic;
                            }

                            IntPtr hSubMenu = GetSubMenu(hMenu, i);
                            if (hSubMenu != IntPtr.Zero)
                            {
                                AppendSubMenu(engine, menuitemBase, hSubMenu);
                            }
                        }
                    }
                    else
                    {
                        // For command items, a leading '*' is removed from the caption and an
                        // empty caption takes the command's own. These items get the command's
                        // name and small image, and any native submenu under them is not read.
                        if (!string.IsNullOrEmpty(caption))
                        {
                            if (caption[0] == '*')
                                caption = caption.Remove(0, 1);
                        }
                        else
                        {
                            caption = command.Caption;
                        }

                        Image image = null;
                        if (!string.IsNullOrEmpty(command.SmallImage))
                        {
                            image = engine.ImageManager.GetImage(command.SmallImage, ImageCategory.Default);
                        }

                        MenuItemBase actionItem = menuitem.Add(caption, command.Name, image, null);

                        if (actionItem != null)
                        {
                            if (!string.IsNullOrEmpty(mnemonic))
                            {
                                actionItem.Mnemonic = mnemonic;
                            }
                        }
                    }
                }

                Marshal.FreeHGlobal(itemInfo.dwTypeData);
            }
        }

        /// <summary>
        /// Version of AppendSubMenu for the system-menu path. Each string item becomes a Button
        /// wired to the caller's handler, and its native id is kept in the Tag so the handler can
        /// tell which item was chosen. Captions are used as they are; there is no mnemonic or
        /// command lookup. Any null or zero argument makes it return without doing anything.
        /// </summary>
        private static void AppendSubMenuSystemHMENU(Engine engine, MenuItemBase menuitem, IntPtr hMenu, EventHandler handler)
        {
            if (engine == null || menuitem == null || hMenu == IntPtr.Zero || handler == null)
                return;

            MENUITEMINFO itemInfo = new MENUITEMINFO();
            for (int i = 0; i < GetMenuItemCount(hMenu); i++)
            {
                itemInfo.fMask = MIIM_TYPE;
                itemInfo.cch = 256;
                itemInfo.dwTypeData = Marshal.AllocHGlobal((IntPtr)(itemInfo.cch * 2));

                GetMenuItemInfo(hMenu, i, true, itemInfo);

                switch (itemInfo.fType)
                {
                    case 0x00000800: // 0x00000800
                        {
                            // MFT_SEPARATOR
                            Talretec.Controls.Widgets.Separator separator = new Talretec.Controls.Widgets.Separator(engine);
                            menuitem.Add(separator, null);
                        }
                        break;
                    case 0x00000000: //0x00000000
                        {
                            // MFT_STRING
                            string caption = Marshal.PtrToStringUni(itemInfo.dwTypeData);
                            int wID = GetMenuItemID(hMenu, i);
                            Button newMenu = new Button(engine);
                            newMenu.Caption = caption;
                            newMenu.Commanding += handler;
                            MenuItemBase menu = menuitem.Add(newMenu, null);

                            if (menu != null)
                            {
                                menu.Tag = new ContextMenuSystemMenuItemInfo(wID);
                                IntPtr hSubMenu = GetSubMenu(hMenu, i);
                                if (hSubMenu != IntPtr.Zero)
                                {
                                    AppendSubMenuSystemHMENU(engine, menu, hSubMenu, handler);
                                }
                            }
                        }
                        break;
                }

                Marshal.FreeHGlobal(itemInfo.dwTypeData);
            }
        }

        /// <summary>
        /// Copies a native system menu's top level into menu as handler-wired buttons, recursing
        /// into submenus. It then destroys hMenu, which in Win32 also destroys its submenus, so the
        /// caller must not use the handle afterwards. The guard returns before that, so on bad
        /// input the handle stays the caller's.
        /// </summary>
        public static void AppendSystemHMENU(Engine engine, ContextMenu menu, IntPtr hMenu, EventHandler handler)
        {
            if (engine == null || menu == null || hMenu == IntPtr.Zero || handler == null)
                return;

            MENUITEMINFO itemInfo = new MENUITEMINFO();

            for (int i = 0; i < GetMenuItemCount(hMenu); i++)
            {
                // MIIM_FTYPE and MIIM_STRING replace the older MIIM_TYPE here, so fType, the text
                // and hbmpItem are all returned; the bitmap becomes the item image.
                itemInfo.fMask = MIIM_CHECKMARKS | MIIM_DATA | MIIM_ID | MIIM_STATE | MIIM_SUBMENU | MIIM_BITMAP | MIIM_STRING | MIIM_FTYPE;
                itemInfo.cch = 256;
                itemInfo.dwTypeData = Marshal.AllocHGlobal((IntPtr)(itemInfo.cch * 2));

                GetMenuItemInfo(hMenu, i, true, itemInfo);

                IntPtr hSubMenu;
                MenuItemBase menuItemBase;
                switch (itemInfo.fType)
                {
                    case 0x00000800:
                        {
                            Separator separator = new Separator(engine);
                            menu.Add(separator, null);
                        }
                        break;
                    case 0x00000000:
                        {
                            // MFT_STRING
                            string caption = Marshal.PtrToStringUni(itemInfo.dwTypeData);
                            int wID = GetMenuItemID(hMenu, i);
                            Image image = null;
                            if (itemInfo.hbmpItem != System.IntPtr.Zero)
                                image = Image.CreateFromSystemHBitmap(engine, itemInfo.hbmpItem);

                            // The pattern is three literal dots. Example: "Save As..." becomes
                            // "Save As" with IsElipsis set, and Replace removes every "..." in the
                            // caption.
                            System.Text.RegularExpressions.Regex rx = new System.Text.RegularExpressions.Regex("[.][.][.]");
                            System.Text.RegularExpressions.Match rm = rx.Match(caption);
                            Button newMenu = new Button(engine);

                            if (rm.Success)
                            {
                                caption = caption.Replace(rm.Value, "");
                                newMenu.IsElipsis = true;
                            }
                            newMenu.Caption = caption;
                            newMenu.Image = image;
                            newMenu.Commanding += handler;
                            menuItemBase = menu.Add(newMenu, null);

                            if (menuItemBase != null)
                            {
                                // The id comes from GetMenuItemID rather than from the filled wID
                                // field, so an item that opens a submenu is tagged with -1.
                                menuItemBase.Tag = new ContextMenuSystemMenuItemInfo(wID);
                                hSubMenu = GetSubMenu(hMenu, i);
                                if (hSubMenu != IntPtr.Zero)
                                {
                                    AppendSubMenuSystemHMENU(engine, menuItemBase, hSubMenu, handler);
                                }
                            }
                        }
                        break;
                }

                Marshal.FreeHGlobal(itemInfo.dwTypeData);
            }
            DestroyMenu(hMenu);
        }

        /// <summary>
        /// Fills the (emptied) menu item with the items of the native hMenu, as submenu items, and
        /// destroys hMenu. False when hMenu has no items to show.
        /// </summary>
        public static bool ReplaceMenu(Engine engine, MenuItemBase menuItem, IntPtr hMenu)
        {
            // hMenu is destroyed on every path that passes this check, even when it has no items;
            // on a failed check it is left alone.
            if (engine == null || menuItem == null || hMenu == IntPtr.Zero)
                return false;

            bool hasItems = GetMenuItemCount(hMenu) > 0;
            if (hasItems)
                AppendSubMenu(engine, menuItem, hMenu);
            DestroyMenu(hMenu);
            return hasItems;
        }

        /// <summary>
        /// Merges a native menu into a loaded ContextMenu and destroys hMenu. Separators and items
        /// without a command are added at the end. The first command item whose name is already in
        /// the menu takes that entry's place, and later command items are each inserted just after
        /// it. Example: replacing index 2 with P, then inserting Q and R at 3, gives P, R, Q.
        /// </summary>
        private static void Append(Engine engine, ContextMenu menu, IntPtr hMenu)
        {
            MENUITEMINFO itemInfo = new MENUITEMINFO();
            int top = -1;
            for (int i = 0; i < GetMenuItemCount(hMenu); i++)
            {
                itemInfo.fMask = 0x00000010; /* MIIM_TYPE */
                itemInfo.cch = 256;
                itemInfo.dwTypeData = Marshal.AllocHGlobal((IntPtr)(itemInfo.cch * 2));

                GetMenuItemInfo(hMenu, i, true, itemInfo);

                if (itemInfo.fType == 0x00000800 /* MFT_SEPARATOR */)
                {
                    Separator separator = new Separator(engine);
                    menu.Add(separator, null);
                }
                else if (itemInfo.fType == 0x00000000 /* MFT_STRING */)
                {
                    string caption = Marshal.PtrToStringUni(itemInfo.dwTypeData);
                    string mnemonic = null;
                    if (!string.IsNullOrEmpty(caption) && caption.Length > 2 && caption[0] == '&')
                    {
                        if ('a' <= caption[1] && caption[1] <= 'z' || 'A' <= caption[1] && caption[1] <= 'Z')
                        {
                            mnemonic = caption[1].ToString();
                            caption = caption.Substring(1);
                        }
                    }

                    int actionId = GetMenuItemID(hMenu, i);
                    Command command = engine.FrameSite.GetCommand(actionId);

                    if (actionId < 0 || command == null)
                    {
                        // Item has no command, so it is added with an empty command name and no
                        // image, and its native submenu, if any, is read through AppendSubMenu.
                        MenuItemBase menuitem = menu.Add(caption, string.Empty, null);
                        if (menuitem != null)
                        {
                            if (!string.IsNullOrEmpty(mnemonic))
                            {
                                menuitem.Mnemonic = mnemonic;
                            }

                            IntPtr hSubMenu = GetSubMenu(hMenu, i);
                            if (hSubMenu != IntPtr.Zero)
                            {
                                AppendSubMenu(engine, menuitem, hSubMenu);
                            }
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(caption))
                        {
                            if (caption[0] == '*')
                                caption = caption.Remove(0, 1);
                        }
                        else
                        {
                            caption = command.Caption;
                        }

                        Image image = null;
                        if (!string.IsNullOrEmpty(command.SmallImage))
                        {
                            image = engine.ImageManager.GetImage(command.SmallImage, ImageCategory.Default);
                        }

                        MenuItemBase actionItem = null;
                        // While no match has been found, top stays -1; each command item then
                        // looks again for a same-named entry and is appended if there is none.
                        if (top == -1)
                        {
                            top = menu.FindIndexByCommandName(command.Name);
                            if (top != -1)
                            {
                                menu.RemoveAt(top);
                                actionItem = menu.Insert(top, caption, command.Name, image);
                            }
                            else
                            {
                                actionItem = menu.Add(caption, command.Name, image);
                            }
                        }
                        else
                        {
                            actionItem = menu.Insert(top + 1, caption, command.Name, image);
                        }
                        if (actionItem != null)
                        {
                            if (!string.IsNullOrEmpty(mnemonic))
                            {
                                actionItem.Mnemonic = mnemonic;
                            }
                        }
                    }
                }

                Marshal.FreeHGlobal(itemInfo.dwTypeData);
            }
            DestroyMenu(hMenu);
        }

        /// <summary>
        /// Sets the direction on the template entries only, and loads them first if needed. Menus
        /// already loaded keep theirs, and the Load methods above copy only container type, view
        /// creator and XML text from a template.
        /// </summary>
        public void UseRtlLayout(bool useRtl)
        {
            foreach (ContextMenu contextMenu in this.ContextMenus.Values)
            {
                contextMenu.FlowDirection = useRtl ? FlowDirection.RightToLeft : FlowDirection.LeftToRight;
            }            
        }

        /// <summary>
        /// Uses the WPF ContextMenuService attached property on the view's native element, which
        /// controls whether that element's context menu can open.
        /// </summary>
        public void SetIsEnabled(View view, bool isEnabled)
        {
            System.Windows.Controls.ContextMenuService.SetIsEnabled(view.GetNativeImpl(), isEnabled);
        }

        #endregion

        #region Public - Console Methods -----------------------------------------------------------

        /// <summary>
        /// Looks only at tracked menus. With the flag set, a menu whose IsClosed is still false
        /// also counts as open, which covers the time between hiding and its Closed event.
        /// </summary>
        public bool IsOpenedContextMenu(bool isCheckedClosedEvent = false)
        {
            foreach (ContextMenu contextMenu in this.loadedContextMenus)
            {
                if (contextMenu != null)
                {
                    if (contextMenu.IsOpen)
                        return true;
                    if (isCheckedClosedEvent && contextMenu.IsClosed == false)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Changes loaded menus only. Menus loaded later take the frame site's current font
        /// instead.
        /// </summary>
        public void SetFontFamily(FontFamily fontFamily)
        {
            foreach (ContextMenu contextMenu in this.loadedContextMenus)
            {
                if (contextMenu != null)
                {
                    contextMenu.FontFamily = fontFamily;
                }
            }
        }

        /// <summary>
        /// Forwards the flag only to tracked menus that are open at the moment; closed ones are
        /// skipped.
        /// </summary>
        public void Update(int flag)
        {
            foreach (ContextMenu contextMenu in this.loadedContextMenus)
            {
                if (contextMenu != null && contextMenu.IsOpen)
                {
                    contextMenu.Update(flag);
                }
            }
        }

        #endregion
    }
}
