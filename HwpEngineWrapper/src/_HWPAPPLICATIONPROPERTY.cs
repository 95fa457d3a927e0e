namespace HwpEngineWrapper
{
    /// <summary>
    /// Application property ids of the engine.
    /// </summary>
    public enum _HWPAPPLICATIONPROPERTY
    {
        HWPAPP_PROP_ANYIMAGEREMOVED = 3001
    }
}
