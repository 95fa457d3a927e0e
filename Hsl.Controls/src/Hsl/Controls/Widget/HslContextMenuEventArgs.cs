using System;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Asks for the context menu of the kind of item that was right-clicked.
    /// </summary>
    public class HslContextMenuEventArgs : EventArgs
    {
        public SelectItemType ItemType { get; set; }
    }
}
