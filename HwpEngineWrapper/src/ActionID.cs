namespace HwpEngineWrapper
{
    /// <summary>
    /// Engine action ids of the file dialogs and the preview.
    /// </summary>
    public static class ActionID
    {
        public const int SaveOption = 0x8aad;
        public const int SaveOptionImage = 0x8aae;
        public const int SaveOptionPdf = 0x8aaf;
        public const int SaveAsWebPageAdjust = 0x8ab0;
        public const int DocPassword = 0x8ab1;
        public const int DocPasswordCreate = 0x8ab2;
        public const int DocPasswordRem = 0x8ab3;
        public const int DocPasswordTransaction = 0x8ab4;
        public const int PreviewCancel = 0x8ab5;
    }
}
