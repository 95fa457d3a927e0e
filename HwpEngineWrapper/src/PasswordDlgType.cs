namespace HwpEngineWrapper
{
    /// <summary>
    /// Kinds of the document password dialog.
    /// </summary>
    public static class PasswordDlgType
    {
        public const int Reading_Writing = 0;
        public const int Writing = 1;
        public const int PDF = 2;
    }
}
