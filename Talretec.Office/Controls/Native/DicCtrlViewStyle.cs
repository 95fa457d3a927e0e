using System;

namespace Talretec.Office.Controls.Native
{
    /// <summary>
    /// The kinds of content a dictionary entry shows, as bits of the dictionary manager's
    /// enable and check states.
    /// </summary>
    [Flags]
    public enum DicCtrlViewStyle
    {
        DIC_CONTENT_MEAN = 0x01,
        DIC_CONTENT_EXAMPLE = 0x02,
        DIC_CONTENT_IDEOM = 0x04,
        DIC_CONTENT_DERIV = 0x08,
        DIC_CONTENT_REFER = 0x10,
        DIC_CONTENT_WORD = 0x20,
        DIC_CONTENT_ALL = DIC_CONTENT_MEAN | DIC_CONTENT_EXAMPLE | DIC_CONTENT_IDEOM | DIC_CONTENT_DERIV | DIC_CONTENT_REFER | DIC_CONTENT_WORD,
    }
}
