namespace HwordAppModule
{
    /// <summary>
    /// Mouse modes of a marker (HwordMarkerProxy.SetMouseMode).
    /// </summary>
    public enum MouseHandlerType
    {
        PreviousHandler = 0,
        SelectionMode = 1,
    }
}
