/*
 * A TreeViewItem subclass that adds only the dispose pattern: the first Dispose sets a flag and
 * releases nothing, and the protected virtual Dispose(bool) is the point where derived types can
 * add their own cleanup.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Xml.XPath;

using Talretec.Controls.Widgets;
using Talretec.Controls.Manager;
using Talretec.Controls;
using TreeViewItem = System.Windows.Controls.TreeViewItem;

namespace Hsl.Controls.Widget
{
    public class HslMemoTreeViewItem : TreeViewItem, IDisposable
    {
        public HslMemoTreeViewItem()
            : base()
        {

        }

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Calls after the first return at once; apart from the flag, nothing changes here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
        }
    }
}
