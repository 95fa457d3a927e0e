using System;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Asks to run the named command.
    /// </summary>
    public class HslActionEventArgs : EventArgs
    {
        public string Command { get; set; }
    }
}
