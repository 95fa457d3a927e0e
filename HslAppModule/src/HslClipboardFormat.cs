/*
 * Translates each ClipboardFormatType value into the numeric clipboard format id stored in
 * AppModuleGlobals under the matching name. There is one case per alignment, sizing, distribution
 * or move operation. Any value not listed yields 0, so an unknown type gives a plain number rather
 * than an exception.
 */
namespace HslAppModule
{
    public class HslClipboardFormat
    {
        /// <summary>
        /// Static and stateless: the result depends only on the AppModuleGlobals field chosen for
        /// the given type.
        /// </summary>
        public static uint GetClipboardFormat(ClipboardFormatType type)
        {
            switch (type)
            {
                // Each case pairs a CHSL_OOP_ name with the AppModuleGlobals field that has the
                // same suffix, for example ALIGNLEFT to CHSL_CLIPBOARD_ALIGNLEFT. A new enum
                // member needs its own case here, or it maps to 0.
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_ALIGNLEFT:
                    return AppModuleGlobals.CHSL_CLIPBOARD_ALIGNLEFT;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_ALIGNRIGHT:
                    return AppModuleGlobals.CHSL_CLIPBOARD_ALIGNRIGHT;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_ALIGNTOP:
                    return AppModuleGlobals.CHSL_CLIPBOARD_ALIGNTOP;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_ALIGNBOTTOM:
                    return AppModuleGlobals.CHSL_CLIPBOARD_ALIGNBOTTOM;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_HORZCENTER:
                    return AppModuleGlobals.CHSL_CLIPBOARD_HORZCENTER;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_VERTCENTER:
                    return AppModuleGlobals.CHSL_CLIPBOARD_VERTCENTER;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_WIDTHASIS:
                    return AppModuleGlobals.CHSL_CLIPBOARD_WIDTHASIS;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_WIDTHFIT:
                    return AppModuleGlobals.CHSL_CLIPBOARD_WIDTHFIT;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_HEIGHTASIS:
                    return AppModuleGlobals.CHSL_CLIPBOARD_HEIGHTASIS;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_HEIGHTFIT:
                    return AppModuleGlobals.CHSL_CLIPBOARD_HEIGHTFIT;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_DIST_HORZ:
                    return AppModuleGlobals.CHSL_CLIPBOARD_DIST_HORZ;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_DIST_VERT:
                    return AppModuleGlobals.CHSL_CLIPBOARD_DIST_VERT;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_TOLEFT:
                    return AppModuleGlobals.CHSL_CLIPBOARD_TOLEFT;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_TORIGHT:
                    return AppModuleGlobals.CHSL_CLIPBOARD_TORIGHT;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_TOTOP:
                    return AppModuleGlobals.CHSL_CLIPBOARD_TOTOP;
                case ClipboardFormatType.CHSL_OOP_CLIPBOARD_TOBOTTOM:
                    return AppModuleGlobals.CHSL_CLIPBOARD_TOBOTTOM;
                // Covers undefined enum values and any member without a case above.
                default:
                    return 0;
            }
        }
    }
}
