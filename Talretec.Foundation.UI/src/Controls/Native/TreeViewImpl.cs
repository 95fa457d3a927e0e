/*
 * A WPF TreeView tied to a widget-level TreeView owner. It raises ItemsChanged when its own item
 * collection changes and when the public OnItemsChanged is called. While IsEventLock is set, both
 * paths are muted. Dispose detaches the ItemsChanged subscribers and the owner.
 */
using System;
using System.Windows.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// TreeView 위젯의 구현
    /// </summary>
    public class TreeViewImpl : System.Windows.Controls.TreeView, IDisposable, IEventLocker
    {
        private bool disposed = false;

        public TreeViewImpl()
        {
        }

        public TreeViewImpl(Widgets.TreeView owner)
        {
            this.Owner = owner;
        }

        /// <summary>
        /// 이 구현을 가진 위젯
        /// </summary>
        public Widgets.TreeView Owner { get; private set; }

        public bool IsEventLock { get; set; }

        /// <summary>
        /// 하위 항목(어느 깊이든)이 바뀌었을 때
        /// </summary>
        public event EventHandler ItemsChanged;

        /// <summary>
        /// 하위 TreeViewItemImpl의 항목이 바뀌었음을 알린다.
        /// </summary>
        public void OnItemsChanged()
        {
            // While locked, changes are dropped rather than queued, so lifting the lock raises no
            // catch-up event.
            if (this.IsEventLock)
                return;
            EventHandler handler = this.ItemsChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            // Top-level collection changes go through the same lock check as calls made from
            // outside.
            this.OnItemsChanged();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing. Handlers and the owner are only cleared when disposing
            // is true.
            if (this.disposed)
                return;
            if (disposing)
            {
                this.ItemsChanged = null;
                this.Owner = null;
            }
            this.disposed = true;
        }
    }
}
