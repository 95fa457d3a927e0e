namespace HwordAppModule
{
    /// <summary>
    /// Scroll bar ids (as the Win32 SB_HORZ and SB_VERT) and the document types that
    /// HwordDocProxy.GetDocumentType gives.
    /// </summary>
    public static class HwordAppConstants
    {
        public const int SI_HORIZONTAL = 0;
        public const int SI_VERTICAL = 1;

        public const uint DOCUMENT_TYPE_HWP = 1;
        public const uint DOCUMENT_TYPE_TEXT = 2;
        public const uint DOCUMENT_TYPE_HTML = 4;
        public const uint DOCUMENT_TYPE_PDF = 8;
        public const uint DOCUMENT_TYPE_DOCX = 16;
    }
}
