namespace HwpEngineWrapper
{
    /// <summary>
    /// The program a document is kept compatible with.
    /// </summary>
    public static class CompatibleDocTarget
    {
        public const int NONE = 0;
        public const int TALRETEC = 1;
        public const int MS = 2;
        public const int ETC = 3;
    }
}
