namespace HclAppModule
{
    /// <summary>
    /// The states of a translation (the translate manager's state field, numbered as
    /// TranslateManager.TranslateState): none, items added, session created; the engine's later
    /// states (translating, error, done) follow CREATE, and CANCELING comes after them.
    /// </summary>
    public enum TRANSLATE_STATE
    {
        TR_STATE_NONE = TranslateManager.TranslateState.None,
        TR_STATE_ADDED = TranslateManager.TranslateState.Loading,
        TR_STATE_CREATE = TranslateManager.TranslateState.TranslateRequest,
        TR_STATE_CANCELING = TranslateManager.TranslateState.Abort
    }
}
