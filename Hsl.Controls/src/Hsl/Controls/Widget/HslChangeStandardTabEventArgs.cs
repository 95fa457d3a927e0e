using System;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// The default tab stop of the ruler moved to Position.
    /// </summary>
    public class HslChangeStandardTabEventArgs : EventArgs
    {
        public double Position { get; set; }
    }
}
