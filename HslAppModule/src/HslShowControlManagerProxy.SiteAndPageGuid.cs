using AlbeNia;

namespace HslAppModule
{
    public partial class HslShowControlManagerProxy
    {
        /// <summary>The remote-control site: a native site object with the managed manager's cell at +4.</summary>
        public unsafe void SetShowControlManagerSite(IHslShowControlManagerSiteCli site)
        {
            this.FreeUnManagedResource();
            this.m_Site = site;
            CHslShowControlManager* native = this.m_Native;
            if (site == null || native == null)
                return;

            HslShowControlManagerSiteProxy* nativeSite = (HslShowControlManagerSiteProxy*)Module1.@new(8u);
            nativeSite->site = SiteCell.Alloc(site);
            this.m_NativeSite = nativeSite;
            native->SetSiteShowControlManager(nativeSite);
        }

        /// <summary>The GUID of the show's page; null when there is none.</summary>
        public unsafe string GetPageGuidString(int pageIndex)
        {
            CHslShowControlManager* native = this.m_Native;
            return (native != null) ? MarshalUtil.ToNetString(Module1.GetShowPageGuid(native, pageIndex)) : null;
        }
    }
}
