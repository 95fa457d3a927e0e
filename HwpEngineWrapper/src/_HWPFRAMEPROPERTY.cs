namespace HwpEngineWrapper
{
    /// <summary>
    /// Frame property ids of the engine.
    /// </summary>
    public enum _HWPFRAMEPROPERTY
    {
        HWPFRM_PROP_EXPIREDLICENSE = 4000
    }
}
