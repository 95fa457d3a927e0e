using System;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// A page was clicked: how it joins the selection (Type) and which page.
    /// </summary>
    public class HslAddSelectPageEventArgs : EventArgs
    {
        public AddSelectType Type { get; set; }
        public string PageGuid { get; set; }
    }
}
