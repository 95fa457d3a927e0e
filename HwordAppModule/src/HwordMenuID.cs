namespace HwordAppModule
{
    /// <summary>
    /// Ids of the popup menus the engine asks the frame to open.
    /// </summary>
    public static class HwordMenuID
    {
        public const int MenuZoomAreaPop = 0x7001;
        public const int MenuViewerZoomAreaPop = 0x7002;
    }
}
