namespace Talretec.Controls
{
    /// <summary>
    /// What the launcher offers for an app: download it, install it, or run it.
    /// </summary>
    public enum InstallationType
    {
        None,
        Download,
        Install,
        Execute,
    }
}
