namespace HwpEngineWrapper
{
    /// <summary>
    /// Engine action ids the app runs by name.
    /// </summary>
    public enum HwpActionID
    {
        HAI_FILE_PUBLIC_INFO_SAFE = 35201,
        HAI_SCAN_SMARTSCANNING = 35202,
        HAI_QUICKFIND_NEXTTEXT = 35203,
        HAI_HWPVIEW_COMMAND_OLEINPLACEACTIVE = 35204
    }
}
