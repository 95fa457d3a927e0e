namespace Talretec.Controls
{
    /// <summary>
    /// Result of the internet check run before an online command.
    /// </summary>
    public enum EnableWebState
    {
        NoCheck,
        Success,
        Fail,
        Cancel,
        OfflineMode,
    }
}
