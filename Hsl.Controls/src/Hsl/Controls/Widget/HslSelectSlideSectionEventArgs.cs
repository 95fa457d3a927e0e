using System;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// A section heading was selected.
    /// </summary>
    public class HslSelectSlideSectionEventArgs : EventArgs
    {
        public int SectionIndex { get; set; }
    }
}
