/*
 * Connects the managed preview frame to its native counterpart. SetShowPreviewSite wraps a managed
 * site in an 8-byte native object and registers it. The page queries convert between page index
 * and GUID and return tooltips and thumbnail bitmaps. Each query answers -1, null or IntPtr.Zero
 * when no native frame exists.
 */
using System;
using AlbeNia;

namespace HslAppModule
{
    /// <summary>The preview frame's site and the page data its thumbnails read.</summary>
    public partial class HslShowPreviewProxy
    {
        /// <summary>The preview site: a native site object with the managed preview's cell at +4.</summary>
        public unsafe void SetShowPreviewSite(IHslShowPreviewSiteCli site)
        {
            // This runs before anything else, even when the new site is null, and the managed site
            // is stored even when no native object is built.
            this.FreeUnManagedResource();
            this.m_Site = site;
            if (site == null || this.m_Native == null)
                return;

            // A native object is made only when both a site and a native frame exist; it holds the
            // SiteCell handle of the managed site and is kept in m_NativeSite.
            HslShowPreviewSiteProxy* nativeSite = (HslShowPreviewSiteProxy*)Module1.@new(8u);
            nativeSite->site = SiteCell.Alloc(site);
            this.m_NativeSite = nativeSite;
            Module1.SetShowPreviewSite(this.m_Native, nativeSite);
        }

        public unsafe int GetPageIndex(string pageGuid)
        {
            CHslShowPagePreviewFrame* native = this.m_Native;
            if (native == null || pageGuid == null)
                return -1;

            // The GUID string is pinned for the call; the null check above keeps a null GUID from
            // reaching the native lookup.
            fixed (char* guid = pageGuid)
            {
                return Module1.GetPreviewPageIndex(native, (ushort*)guid);
            }
        }

        public unsafe string GetPageGUID(int pageIndex)
        {
            CHslShowPagePreviewFrame* native = this.m_Native;
            return (native != null) ? MarshalUtil.ToNetString(Module1.GetPreviewPageGUID(native, pageIndex)) : null;
        }

        public unsafe string GetThumbnailTooltip(int pageIndex)
        {
            CHslShowPagePreviewFrame* native = this.m_Native;
            return (native != null) ? MarshalUtil.ToNetString(Module1.GetPreviewPageTitle(native, pageIndex)) : null;
        }

        /// <summary>The page's thumbnail bitmap; IntPtr.Zero when none is drawn.</summary>
        public unsafe IntPtr GetThumbnailImage(int pageIndex)
        {
            CHslShowPagePreviewFrame* native = this.m_Native;
            // Passing 0 by 0 is the same request the sized overload makes when its argument is not
            // a Size.
            return (native != null) ? new IntPtr(Module1.GetPreviewThumbnail(native, pageIndex, 0, 0)) : IntPtr.Zero;
        }

        public unsafe IntPtr GetThumbnailImage(int pageIndex, ValueType size)
        {
            CHslShowPagePreviewFrame* native = this.m_Native;
            if (native == null)
                return IntPtr.Zero;

            // A boxed value of any other type falls back to 0 by 0; the casts truncate, so 120.7
            // by 90.2 asks for 120 by 90.
            System.Windows.Size itemSize = (size is System.Windows.Size) ? (System.Windows.Size)size : new System.Windows.Size(0, 0);
            return new IntPtr(Module1.GetPreviewThumbnail(native, pageIndex, (int)itemSize.Width, (int)itemSize.Height));
        }

        public IntPtr GetCacheThumbnailImage(int pageIndex)
        {
            // There is no separate cache call here: the result is whatever GetThumbnailImage
            // returns.
            return GetThumbnailImage(pageIndex);
        }

        public unsafe bool IsAvailableUpdate()
        {
            // True exactly when a native frame exists; the frame itself is not asked.
            return this.m_Native != null;
        }
    }
}
