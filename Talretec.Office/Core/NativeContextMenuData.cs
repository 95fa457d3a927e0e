using System;
using Talretec.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The native menu data (IContextMenuData*) a native engine opens a context menu with; the
    /// menu keeps it as its Tag for the actors of its commands.
    /// </summary>
    internal sealed class NativeContextMenuData : Talretec.Controls.IContextMenuData
    {
        public NativeContextMenuData(IntPtr handle)
        {
            Handle = handle;
        }

        /// <summary>
        /// The native pointer; the engine owns it.
        /// </summary>
        public IntPtr Handle { get; private set; }
    }
}
