namespace HwpEngineWrapper
{
    /// <summary>
    /// Variant property ids of the engine.
    /// </summary>
    public enum _VARIANTPROPID
    {
        varDumpConfig = 6101
    }
}
