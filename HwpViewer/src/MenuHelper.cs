/*
 * Copies a native Win32 menu into widget menu items. AppendMenu reads the item at position 0 of
 * hMenu as the top item, sets its caption and command, then hands that item's submenu to
 * AppendSubMenu. AppendSubMenu walks each position and calls itself for nested submenus. Items
 * whose ID maps to an engine command through FrameSite.GetCommand become command entries, and the
 * others become caption-only containers.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Hwp;
using System;
using System.Runtime.InteropServices;

namespace Hwp
{
    class MenuHelper
    {
        private const uint MaxCaptionLength = 30;
        public static void AppendMenu(Engine engine, Talretec.Controls.Widgets.MenuItemBase menuItem, IntPtr hMenu)
        {
            // A 60-byte unmanaged buffer backs the MENUITEMINFO wrapper; the wrapper is disposed
            // before the buffer is freed.
            IntPtr menuInfoPtr = Marshal.AllocHGlobal(60);
            var menuInfo = new MENUITEMINFO(menuInfoPtr);
            menuInfo.fMask = MenuMask.MIIM_TYPE;
            // cch is set before the query so the call has room for up to 256 caption characters.
            menuInfo.cch = 256;
            NativeMethods.GetMenuItemInfo(hMenu, 0, true, menuInfo);
            // Only a plain string item is converted (fType 0 is MFT_STRING in Win32), so
            // separators, bitmaps and owner-drawn items here add nothing.
            if (menuInfo.fType != 0)
                return;
            string captionText = menuInfo.GetCaption();
            menuItem.Caption = captionText;
            int menuItemCommand = NativeMethods.GetMenuItemID(hMenu, 0);
            // GetMenuItemID returns -1 for an item that opens a submenu, so such an item gets no
            // CommandRef.
            if (menuItemCommand != -1)
            {
                menuItem.CommandRef = engine.FrameSite.GetCommand(menuItemCommand);
            }
            IntPtr hSubMenu = NativeMethods.GetSubMenu(hMenu, 0);
            AppendSubMenu(engine, menuItem, hSubMenu);
            menuInfo.Dispose();
            Marshal.FreeHGlobal(menuInfoPtr);
        }

        public static void AppendSubMenu(Engine engine, Talretec.Controls.Widgets.MenuItemBase menuItem, IntPtr hMenu)
        {
            IntPtr menuInfoPtr = Marshal.AllocHGlobal(60);
            var menuInfo = new MENUITEMINFO(menuInfoPtr);
            // GetMenuItemCount is called on every pass. Its -1 failure result makes the loop run
            // zero times.
            for (int i = 0; i < NativeMethods.GetMenuItemCount(hMenu); i++)
            {
                // fMask and cch are reset on every pass because GetMenuItemInfo can overwrite them
                // on the previous item.
                menuInfo.fMask = MenuMask.MIIM_TYPE;
                menuInfo.cch = 256;
                NativeMethods.GetMenuItemInfo(hMenu, i, true, menuInfo);
                if (menuInfo.fType == MenuType.MFT_SEPARATOR)
                {
                    Separator separator = Separator.Create(engine);
                    menuItem.Add(separator);
                    continue;
                }
                if (menuInfo.fType != 0)
                    continue;
                string captionText = menuInfo.GetCaption();
                int id = NativeMethods.GetMenuItemID(hMenu, i);
                var command = engine.FrameSite.GetCommand(id);
                // An item with no ID or no known command becomes a caption-only entry. If it has a
                // submenu, that submenu is filled recursively into the new entry.
                if ((id < 0) || (command == null))
                {
                    var tempItem = menuItem.Add(captionText, string.Empty);
                    if (tempItem != null)
                    {
                        var hSubMenu = NativeMethods.GetSubMenu(hMenu, i);
                        if (hSubMenu != IntPtr.Zero)
                        {
                            AppendSubMenu(engine, tempItem, hSubMenu);
                        }
                    }
                    continue;
                }
                // A leading '*' is dropped from the native caption, and an empty caption falls
                // back to the command's own caption.
                if (!string.IsNullOrEmpty(captionText))
                {
                    if (captionText[0] == '*')
                        captionText = captionText.Remove(0, 1);
                }
                else
                {
                    captionText = command.Caption;
                }
                menuItem.Add(captionText, command.Name);
            }
            menuInfo.Dispose();
            Marshal.FreeHGlobal(menuInfoPtr);
        }

        /// <summary>
        /// Win32 DestroyMenu also destroys the menu's submenus.
        /// </summary>
        public static bool DestroyHMenu(IntPtr hMenu)
        {
            return NativeMethods.DestroyMenu(hMenu);
        }

        public static class NativeMethods
        {
            [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
            internal static extern bool GetMenuItemInfo(IntPtr hMenu, int uItem, bool fByPosition, MENUITEMINFO lpmii);

            [DllImport("user32.dll")]
            internal static extern int GetMenuItemCount(IntPtr hMenu);

            [DllImport("user32.dll")]
            internal static extern int GetMenuItemID(IntPtr hMenu, int nPos);
            [DllImport("user32.dll")]
            internal static extern bool DestroyMenu(IntPtr hMenu);

            [DllImport("user32.dll")]
            internal static extern IntPtr GetSubMenu(IntPtr hMenu, int nPos);
        }

    }
}
