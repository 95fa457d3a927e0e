namespace HwpEngineWrapper
{
    /// <summary>
    /// Property ids of the engine site.
    /// </summary>
    public enum HwpEngineSite
    {
        PROP_ONLINE_SERVICE_DISABLED = 6001
    }
}
