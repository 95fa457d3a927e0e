using System;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Asks to play the animation of the page whose animation mark was clicked.
    /// </summary>
    public class HslPreviewAnimationEventArgs : EventArgs
    {
        public int PageIndex { get; set; }
    }
}
