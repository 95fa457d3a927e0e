namespace BrineVo
{
    /// <summary>
    /// The cloud drives the suite opens and saves to. Cast straight to the native
    /// TalretecOfficeUtil.CloudServiceType, so the numbers must match it.
    /// </summary>
    public enum CloudServiceType
    {
        Dropbox = 0,
        GoogleDrive = 1,
        YandexDisk = 2
    }
}
