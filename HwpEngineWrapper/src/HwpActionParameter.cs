namespace HwpEngineWrapper
{
    /// <summary>
    /// Item ids of the file open action's parameter set.
    /// </summary>
    public static class HwpActionParameter
    {
        public const int FilePath = 1;
        public const int OpenFlagType = 2;
        public const int PopupParam = 3;
    }
}
