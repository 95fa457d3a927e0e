namespace HwpEngineWrapper
{
    /// <summary>
    /// Codes of the page information a number field shows.
    /// </summary>
    public static class InsertNumberFormatCode
    {
        public const int PageInfoPageCodeValue = 1;
        public const int PageInfoControlCodeValue = 2;
        public const int PageInfoViewTypeCodeValue = 3;
    }
}
