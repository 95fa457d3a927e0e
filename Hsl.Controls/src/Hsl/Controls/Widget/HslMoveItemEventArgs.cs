using System;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Selected items were dropped at MoveIndex (in SectionIndex, -1 for none; IsMaster in the master view).
    /// </summary>
    public class HslMoveItemEventArgs : EventArgs
    {
        public int MoveIndex { get; set; }
        public int SectionIndex { get; set; }
        public bool IsMaster { get; set; }
    }
}
