/*
 * Event arguments carrying a cursor name; the info control sets it to "HandFinger" on mouse enter.
 */
using System;

namespace Lannelia.Controls.Widget
{
    public class LanneliaChangeCursorEventArgs : EventArgs
    {
        public string Name { get; set; }
        public LanneliaChangeCursorEventArgs()
        {

        }
    }
}
