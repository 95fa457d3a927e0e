namespace HwordAppModule
{
    /// <summary>
    /// Steps of a DRM conversion that the engine site reports (CHwordEngineSiteProxy.NotifyDRMMessage).
    /// </summary>
    public enum DRMProgressType
    {
        DRM_SET_FILE_NAME = 0,
        DRM_READ_PDF_START = 1,
        DRM_WRITE_START = 2,
    }
}
