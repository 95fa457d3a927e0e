namespace HwpEngineWrapper
{
    /// <summary>
    /// Type codes of parameter set items.
    /// </summary>
    public static class HParamItemCode
    {
        public const int PIT_BSTR = 1;
    }
}
