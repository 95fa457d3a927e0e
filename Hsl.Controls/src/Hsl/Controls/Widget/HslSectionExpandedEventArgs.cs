using System;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// A section was expanded or collapsed.
    /// </summary>
    public class HslSectionExpandedEventArgs : EventArgs
    {
        public int SectionIndex { get; set; }
        public bool IsExpanded { get; set; }
    }
}
