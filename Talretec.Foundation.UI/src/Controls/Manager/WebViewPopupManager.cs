/*
 * Tracks the OfficeAIPopup windows created through it in openPopups and lets callers find, show,
 * hide, move, resize and close them by instance or by id. Create reuses a tracked popup with the
 * same id or makes a new one and subscribes popup_ClosedEventHandler, which removes the popup from
 * the list when it closes. The close methods that trim the list themselves unsubscribe that
 * handler first. Show by id falls back to the OfficeAIManager to create an untracked popup, or
 * refreshes the URL of a tracked one. Hiding a popup also asks the AIEditViewButtonManager to
 * unhide its button.
 */
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace Talretec.Controls.Manager
{
    public sealed class WebViewPopupManager : IDisposable
    {
        private Engine Engine { get; set; }

        private List<OfficeAIPopup> openPopups;
        private Boolean disposed;
        
        public WebViewPopupManager(Engine engine)
        {
            this.Engine = engine;
            this.openPopups = new List<OfficeAIPopup>();

            // Init only clears openPopups, which is already empty at this point.
            Init();
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        private void Dispose(bool disposing)
        {
           if (this.disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                if (openPopups != null)
                {
                    // Loops over a copy because Close raises Closed, and its handler removes the
                    // popup from openPopups while the loop runs.
                    foreach (OfficeAIPopup popup in openPopups.ToArray())
                    {
                        popup.Close();
                    }
                    openPopups.Clear();
                    openPopups = null;
                }
                this.Engine = null;
            }
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
            if (openPopups != null)
            {
                foreach (OfficeAIPopup popup in openPopups)
                {
                }
            }
        }

        /// <summary>
        /// The direct Id match is tested before searching inside the popup, and the first hit in
        /// list order wins; with descendant false only top-level ids are checked.
        /// </summary>
        public ITalretecView Find(string id, bool descendant)
        {
            foreach (var popup in this.openPopups)
            {
                if (popup.Id == id)
                {
                    return popup;
                }

                if (descendant)
                {
                    ITalretecView retDlg = popup.Find(id, descendant);
                    if (retDlg != null)
                    {
                        return retDlg;
                    }
                }
            }
            return null;
        }

        public void Update(int flag)
        {
            foreach (var popup in this.openPopups)
            {
                popup.Update(flag);
            }
        }

        public void Init()
        {
            this.openPopups.Clear();
        }

        public OfficeAIPopup Create(string id, string source)
        {
            // Rejects only when both id and source are empty. A null id never equals a tracked Id,
            // so it always creates a new popup.
            if ((string.IsNullOrEmpty(id) == true) && (string.IsNullOrEmpty(source) == true))
                return null;
            
            OfficeAIPopup popup;

            foreach (var registerPopup in this.openPopups)
            {
                if (registerPopup.Id != null && registerPopup.Id.Equals(id))
                {
                    return registerPopup;
                }
            }

            popup = new OfficeAIPopup(this.Engine, source);
            popup.Id = id;
            this.openPopups.Add(popup);
            popup.Closed += popup_ClosedEventHandler;
            return popup;
        }

        /// <summary>
        /// Position, Show and Resize run later on the dispatcher with the NaN defaults passed
        /// through to Resize. The method returns false on every path, including after queuing the
        /// show.
        /// </summary>
        public bool Show(OfficeAIPopup dlg, double x, double y, double width = Double.NaN, double height = Double.NaN)
        {
            if (dlg == null)
                return false;

            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                if (dlg != null)
                {
                    dlg.Left = x;
                    dlg.Top = y;
                    dlg.Show();
                    dlg.Resize(width, height);
                }
            }));
            
            return false;
        }

        public bool Show(string id, double x, double y, double width = Double.NaN, double height = Double.NaN)
        {
            var popup = GetPopup(id);
            if (popup == null)
            {
                popup = this.Engine.OfficeAIManager.CreatePopup(id);
            }
            else
            {
                popup.Url = this.Engine.OfficeAIManager.GetUrl(id);
            }
            
            // A popup already showing is hidden first, then shown again at the new position.
            if (popup.IsShow == true)
            {
                Hide(popup);
            }

            return Show(popup, x, y, width, height);
        }

        public void Hide(OfficeAIPopup dlg)
        {
            if (dlg == null || dlg.IsShow == false)
                return;

            // The button is unhidden before the popup hides; SetIsHide itself returns early when
            // the feature is off or the current frame has no button.
            this.Engine.AIEditViewButtonManager.SetIsHide(false);

            dlg.Hide();
        }

        public void Hide(string id)
        {
            var popup = GetPopup(id);
            if (popup != null)
            {
                Hide(popup);
            }
        }

        public void Hide(Window owner)
        {
            if (owner == null || this.openPopups == null) return;
            
            try
            {
                // Walks from the newest popup back, hides only the first shown popup owned by
                // owner, then stops; any exception is swallowed.
                for (int index = this.openPopups.Count - 1; index >= 0; --index)
                {
                    OfficeAIPopup popup = this.openPopups[index];
                    if (popup != null && popup.IsShow == true && (popup.Owner == owner))
                    {
                        Hide(popup);
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void HideAll()
        {
            // Popups already hidden are skipped by Hide's own IsShow guard.
            for (int index = this.openPopups.Count - 1; index >= 0; --index)
            {
                OfficeAIPopup popup = this.openPopups[index];
                Hide(popup);
            }
        }

        public void Close(OfficeAIPopup dlg)
        {
            if (dlg == null)
                return;

            // For popups made by Create, the Closed handler then removes the popup from
            // openPopups.
            dlg.Close();
        }

        public void Close(string id)
        {
            var popup = GetPopup(id);
            if (popup != null)
            {
                Close(popup);
            }
        }

        public void ClosePopupInFrame(FrameWindow frame)
        {
            if (frame == null)
            {
                return;
            }

            // A backward loop keeps RemoveAt from shifting entries not yet visited. The handler is
            // removed first so the list is changed only by the RemoveAt here.
            for (int index = this.openPopups.Count - 1; index >= 0; --index)
            {
                OfficeAIPopup popup = this.openPopups[index];
                if (popup.FrameWindowRef == frame)
                {
                    popup.Closed -= popup_ClosedEventHandler;
                    popup.Close();
                    this.openPopups.RemoveAt(index);
                }
            }
        }

        public void CloseAll()
        {
            for (int index = this.openPopups.Count - 1; index >= 0; --index)
            {
                OfficeAIPopup popup = this.openPopups[index];
                // The handler is detached before each Close, and the list is cleared once after
                // the loop.
                popup.Closed -= popup_ClosedEventHandler;
                popup.Close();
            }
            this.openPopups.Clear();
        }

        public void CloseByStatus(Command command)
        {
            if (command == null)
                return;
        }

        public bool Move(OfficeAIPopup dlg, double x, double y)
        {
            if (dlg == null)
                return false;

            dlg.Move(x, y);

            // Move and ResizeView return false on every path, even after moving or resizing.
            return false;
        }

        public bool Move(string id, double x, double y)
        {
            OfficeAIPopup popup = GetPopup(id);
            if (popup == null)
                return false;

            return Move(popup, x, y);
        }

        public bool ResizeView(OfficeAIPopup dlg, double width, double height)
        {
            if (dlg == null)
            {
                Base.Type.Debug.OutputDebugString(this.Engine, "WebViewPopupManager::ResizeView:: dlg == null");
                return false;
            }

            dlg.ResizeView(width, height);

            return false;
        }

        public OfficeAIPopup GetPopup(string id)
        {
            foreach(var popup in this.openPopups)
            {
                // Returns the first popup with a non-null Id equal to id, so a null id never
                // matches.
                if (popup.Id != null && popup.Id.Equals(id))
                {
                    return popup;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns the first active popup in list order, or null when none is active.
        /// </summary>
        public OfficeAIPopup GetActivatedPopup()
        {
            foreach(var popup in this.openPopups)
            {
                if(popup.IsActive == true)
                {
                    return popup;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first popup in list order whose IsShow is true, not the most recent one.
        /// </summary>
        public OfficeAIPopup GetOpenedPopup()
        {
            foreach(var popup in this.openPopups)
            {
                if(popup.IsShow == true)
                {
                    return popup;
                }
            }
            return null;
        }

        private void popup_ClosedEventHandler(Dialog dlg)
        {
            // The Dialog is cast with as, so a dialog that is not an OfficeAIPopup leaves the list
            // unchanged; the handler then detaches itself.
            this.openPopups.Remove(dlg as OfficeAIPopup);
            dlg.Closed -= popup_ClosedEventHandler;
        }
    }
}
