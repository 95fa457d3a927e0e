using System;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// A tab stop of the ruler was added, moved or removed: its kind, position and index (-1 for a new one).
    /// </summary>
    public class HslChangeUserTabEventArgs : EventArgs
    {
        public UserTabType UserTabType { get; set; }
        public double Position { get; set; }
        public bool Handled { get; set; }
        public int UserTabIndex { get; set; } = -1;
    }
}
