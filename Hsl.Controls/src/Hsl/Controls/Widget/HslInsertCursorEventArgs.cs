using System;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// The insert cursor moved between thumbnails: the section and the position it stands before.
    /// </summary>
    public class HslInsertCursorEventArgs : EventArgs
    {
        public int SectionIndex { get; set; }
        public int ThumbnailIndex { get; set; }
        public bool IsValid { get; set; }
    }
}
