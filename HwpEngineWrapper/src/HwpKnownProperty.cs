namespace HwpEngineWrapper
{
    /// <summary>
    /// Well-known engine site properties.
    /// </summary>
    public static class HwpKnownProperty
    {
        public const int EPP_FACTORY_TYPE = 0x1839;
    }
}
