namespace Talretec.Controls
{
    /// <summary>
    /// Item of the launcher body that LauncherManager.RunBodyPanel runs.
    /// </summary>
    public enum LauncherBodyType
    {
        None,
        NewDocument,
        ViewAllApps,
        ContentsDownload,
        Charge,
    }
}
