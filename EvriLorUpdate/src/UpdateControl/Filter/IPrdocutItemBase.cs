namespace EvriLor.Update.UpdateControl.Filter
{
    /// <summary>
    /// One product of a package's update list, as the research, space check and apply phases
    /// see it.
    /// </summary>
    public interface IPrdocutItemBase
    {
        string GetProductName();
        string GetName();
        bool IsEnableUserSelect();
        int GetBeginDeltaIndex();
        int GetEndDeltaIndex();
        bool IsPossibleMain();
        bool IsInstalled();
        bool IsNewReleae();
        bool IsRemoveMark();
        string GetInstalledPath();
        int GetDownloadCount();
        long GetDownloadSize();
        bool IsShowItem();
        System.Uri GetUpdateInfoUri();
        string GetOldVersion();
        string GetNewVersion();
    }

    /// <summary>
    /// One program of an external package's update list.
    /// </summary>
    public interface IExternalPackageItemBase
    {
        string GetProductName();
        string GetName();
        bool IsInstalled();
        bool IsNewReleae();
        string GetInstalledPath();
        long GetDownloadSize();
        string GetSetupPath();
    }
}
