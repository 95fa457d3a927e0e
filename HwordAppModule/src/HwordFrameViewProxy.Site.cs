namespace HwordAppModule
{
    public partial class HwordFrameViewProxy
    {
        /// <summary>
        /// Keeps the frame view's managed site in a native site cell the engine calls through.
        /// </summary>
        public unsafe void SetFrameViewSiteProxy(IHwordFrameViewSiteProxy site)
        {
            m_Site = site;
            if (m_NativeSite == null)
                m_NativeSite = HwordAppModuleApi.NativeHeap.New<HwordFrameViewSiteProxy>(site);
        }

        public IHwordFrameViewSiteProxy GetFrameViewSite()
        {
            return m_Site;
        }

        private static unsafe void delete(HwordFrameViewSiteProxy* site)
        {
            HwordAppModuleApi.NativeHeap.Delete(site);
        }
    }
}
