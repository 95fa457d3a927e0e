namespace HwordAppModule
{
    /// <summary>
    /// Update flags the framework passes to its updaters for the engine's state.
    /// </summary>
    public enum UpdateType
    {
        UpdateStatusString = 0x00000100,
    }
}
