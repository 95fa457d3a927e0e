namespace Talretec.Controls
{
    /// <summary>
    /// Launcher app group: the office apps or the utilities.
    /// </summary>
    public enum AppType
    {
        Essential,
        Utility,
    }
}
