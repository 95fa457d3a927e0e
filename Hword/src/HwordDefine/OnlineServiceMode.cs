namespace HwordDefine
{
    /// <summary>
    /// Values of the DisableOnlineService option.
    /// </summary>
    public enum OnlineServiceMode
    {
        ENABLE = 0,
        DISABLE = 1,
    }
}
