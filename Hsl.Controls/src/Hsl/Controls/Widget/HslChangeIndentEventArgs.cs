using System;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// An indent marker of the ruler moved: which indent and its new position.
    /// </summary>
    public class HslChangeIndentEventArgs : EventArgs
    {
        public IndentType IndentType { get; set; }
        public double Position { get; set; }
        public bool Handled { get; set; }
    }
}
