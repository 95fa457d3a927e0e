namespace HclAppModule
{
    /// <summary>
    /// The states of a translation (the translate manager's state field): none, items added, session created; the engine's
    /// later states (translating, error, done) follow CREATE, and CANCELING comes after them.
    /// </summary>
    public enum TRANSLATE_STATE
    {
        TR_STATE_NONE = 0,
        TR_STATE_ADDED = 1,
        TR_STATE_CREATE = 2,
        TR_STATE_CANCELING = 6
    }
}
