namespace HslAppModule
{
    /// <summary>
    /// The private clipboard formats of the presentation engine that HslClipboardFormat maps to
    /// their registered format ids.
    /// </summary>
    public enum ClipboardFormatType
    {
        CHSL_OOP_CLIPBOARD_ALIGNLEFT = 0,
        CHSL_OOP_CLIPBOARD_ALIGNRIGHT,
        CHSL_OOP_CLIPBOARD_ALIGNTOP,
        CHSL_OOP_CLIPBOARD_ALIGNBOTTOM,
        CHSL_OOP_CLIPBOARD_HORZCENTER,
        CHSL_OOP_CLIPBOARD_VERTCENTER,
        CHSL_OOP_CLIPBOARD_WIDTHASIS,
        CHSL_OOP_CLIPBOARD_WIDTHFIT,
        CHSL_OOP_CLIPBOARD_HEIGHTASIS,
        CHSL_OOP_CLIPBOARD_HEIGHTFIT,
        CHSL_OOP_CLIPBOARD_DIST_HORZ,
        CHSL_OOP_CLIPBOARD_DIST_VERT,
        CHSL_OOP_CLIPBOARD_TOLEFT,
        CHSL_OOP_CLIPBOARD_TORIGHT,
        CHSL_OOP_CLIPBOARD_TOTOP,
        CHSL_OOP_CLIPBOARD_TOBOTTOM,
    }
}
