namespace HwpEngineWrapper
{
    /// <summary>
    /// Option property ids of the engine.
    /// </summary>
    public enum HwpProperty
    {
        P_OPTION_DOC_setTimeOutAutoSave = 5001,
        P_OPTION_DOC_setTimeOutAutoSaveIdle = 5002,
        P_OPTION_DOC_setTimeOutAutoSaveIdleInterval = 5003
    }
}
