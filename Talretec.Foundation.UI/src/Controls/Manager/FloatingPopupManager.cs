using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Keeps the menus the user tore off into floating popups: one popup per menu item, shown
    /// while the frame is active and refreshed with it.
    /// </summary>
    public sealed class FloatingPopupManager : IDisposable
    {
        private readonly Dictionary<string, FloatingPopup> popups = new Dictionary<string, FloatingPopup>();
        private FontFamily fontFamily;
        private bool disposed;

        public FloatingPopupManager(Engine engine)
        {
            this.Engine = engine;
        }

        private Engine Engine { get; set; }

        /// <summary>
        /// Opens the submenu of the item as a floating popup at the mouse; an item already torn
        /// off is brought to the front instead.
        /// </summary>
        public void MoveContextMenuItem(MenuItemBase menuItem)
        {
            FloatingPopup popup;
            if (this.popups.TryGetValue(menuItem.Id, out popup))
            {
                popup.Show();
                popup.SetTopMost();
                return;
            }

            ILazyView lazyView = menuItem;
            popup = new FloatingPopup(this.Engine);
            popup.Id = menuItem.Id;
            popup.Caption = menuItem.Caption;
            if (lazyView != null)
            {
                popup.LazyViewCreater = lazyView.LazyViewCreater;
                popup.XmlText = lazyView.XmlText;
            }
            if (this.fontFamily != null)
                popup.FontFamily = this.fontFamily;

            string id = menuItem.Id;
            popup.Closed += (sender, e) => this.popups.Remove(id);
            this.popups.Add(id, popup);

            popup.Show();
            popup.MoveCursorPos(true);
        }

        /// <summary>
        /// Closes the floating popup of the item, or the one the item sits in.
        /// </summary>
        public void CloseContextMenuItem(MenuItemBase menuItem)
        {
            FloatingPopup popup = null;
            if (!this.popups.TryGetValue(menuItem.Id, out popup))
            {
                foreach (FloatingPopup candidate in this.popups.Values)
                {
                    if (candidate.FindIndex(menuItem) >= 0)
                    {
                        popup = candidate;
                        break;
                    }
                }
            }

            if (popup != null)
            {
                this.popups.Remove(popup.Id);
                popup.ClosePopup();
            }
        }

        /// <summary>
        /// Whether the screen point lies on a floating popup.
        /// </summary>
        public bool IsFloatingPopup(Point screenPoint)
        {
            foreach (FloatingPopup popup in this.popups.Values)
            {
                if (popup.IsOpen && popup.GetRect().Contains(screenPoint))
                    return true;
            }
            return false;
        }

        public void Update(int flag)
        {
            foreach (FloatingPopup popup in new List<FloatingPopup>(this.popups.Values))
                popup.Update(flag);
        }

        public void SetFontFamily(FontFamily fontFamily)
        {
            this.fontFamily = fontFamily;
            foreach (FloatingPopup popup in this.popups.Values)
                popup.FontFamily = fontFamily;
        }

        /// <summary>
        /// The popups follow the frame: shown when it is activated, hidden when it is not.
        /// </summary>
        public void Activated()
        {
            foreach (FloatingPopup popup in this.popups.Values)
                popup.Show();
        }

        public void Deactivated()
        {
            foreach (FloatingPopup popup in this.popups.Values)
                popup.Hide();
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            foreach (FloatingPopup popup in new List<FloatingPopup>(this.popups.Values))
                popup.ClosePopup();
            this.popups.Clear();
            this.Engine = null;
            this.disposed = true;
        }
    }
}
