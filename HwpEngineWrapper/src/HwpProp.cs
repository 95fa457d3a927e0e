namespace HwpEngineWrapper
{
    /// <summary>
    /// Document property ids of the engine.
    /// </summary>
    public enum HwpProp
    {
        ePROP_WRITE_DIRECTION = 5101
    }
}
