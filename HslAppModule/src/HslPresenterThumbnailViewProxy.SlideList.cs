/*
 * Answers the presenter's slide list queries about page size, page GUIDs, titles, flags and
 * thumbnails. Each page query fetches the native marker through GetNativeMarker at the time of the
 * call, and falls back to null, 0, -1, false or IntPtr.Zero when there is none. InitNativeView
 * stores the show navigator in m_pNaviagtor. IsAvailableUpdate only reports whether that lookup
 * found one, so it answers false until InitNativeView has run and found a navigator. Thumbnails
 * come back as native pointers wrapped in IntPtr.
 */
using System;
using AlbeNia;

namespace HslAppModule
{
    /// <summary>
    /// The presenter's slide list: the show navigator of the presenter and the page data its
    /// thumbnails read, through the presenter's marker.
    /// </summary>
    public partial class HslPresenterThumbnailViewProxy
    {
        /// <summary>Gets the show navigator of the presenter's show manager for this view style.</summary>
        public unsafe void InitNativeView()
        {
            IHslFrameShowManager* showManager = GetNativeFrameShowManager();
            // With no show manager, the navigator is cleared to null, and IsAvailableUpdate then
            // reports false.
            m_pNaviagtor = (showManager != null) ? Module1.GetShowNavigator(showManager, m_ViewStyle) : null;
        }

        public unsafe float GetPageSizeRatio()
        {
            IHslMarker* marker = GetNativeMarker();
            return (marker != null) ? Module1.GetPageSizeRatio(marker) : 0f;
        }

        public unsafe string GetPageGUID(int pageIndex)
        {
            IHslMarker* marker = GetNativeMarker();
            return (marker != null) ? MarshalUtil.ToNetString(Module1.GetMarkerPageGUID(marker, pageIndex)) : null;
        }

        public unsafe int GetPageIndex(string pageGuid)
        {
            IHslMarker* marker = GetNativeMarker();
            // -1 stands for no page, both when there is no marker and when the GUID is null.
            if (marker == null || pageGuid == null)
                return -1;

            fixed (char* guid = pageGuid)
            {
                // The pinned UTF-16 characters of the .NET string are handed over as 16-bit units,
                // and the string's terminating null ends them.
                return Module1.GetMarkerPageIndex(marker, (ushort*)guid);
            }
        }

        public unsafe string GetThumbnailTooltip(int pageIndex)
        {
            IHslMarker* marker = GetNativeMarker();
            return (marker != null) ? MarshalUtil.ToNetString(Module1.GetMarkerPageTitle(marker, pageIndex)) : null;
        }

        public unsafe bool IsDelayLoad(int pageIndex)
        {
            return false;
        }

        public unsafe bool IsHideSlide(int pageIndex)
        {
            IHslMarker* marker = GetNativeMarker();
            return marker != null && Module1.IsMarkerPageHidden(marker, pageIndex);
        }

        public unsafe bool IsAnimationTransition(int pageIndex)
        {
            IHslMarker* marker = GetNativeMarker();
            return marker != null && Module1.IsMarkerPageTransition(marker, pageIndex);
        }

        public unsafe bool IsEditedSlide(int pageIndex)
        {
            IHslMarker* marker = GetNativeMarker();
            return marker != null && Module1.IsMarkerPageEdited(marker, pageIndex);
        }

        /// <summary>The page's thumbnail bitmap; IntPtr.Zero when none is drawn.</summary>
        public unsafe IntPtr GetThumbnailImage(int pageIndex)
        {
            IHslMarker* marker = GetNativeMarker();
            // Passes a width and height of 0, the same values the sized overload sends when its
            // size is not a System.Windows.Size.
            return (marker != null) ? new IntPtr(Module1.GetMarkerThumbnail(marker, pageIndex, 0, 0)) : IntPtr.Zero;
        }

        public unsafe IntPtr GetThumbnailImage(int pageIndex, ValueType size)
        {
            IHslMarker* marker = GetNativeMarker();
            if (marker == null)
                return IntPtr.Zero;

            // The size arrives boxed, so anything other than a System.Windows.Size, null included,
            // becomes 0 by 0. For example, 120.7 by 90.2 is truncated to 120 by 90 by the casts
            // below.
            System.Windows.Size itemSize = (size is System.Windows.Size) ? (System.Windows.Size)size : new System.Windows.Size(0, 0);
            return new IntPtr(Module1.GetMarkerThumbnail(marker, pageIndex, (int)itemSize.Width, (int)itemSize.Height));
        }

        public IntPtr GetCacheThumbnailImage(int pageIndex)
        {
            // Draws the thumbnail the same way as GetThumbnailImage; no cache is kept here.
            return GetThumbnailImage(pageIndex);
        }

        public unsafe bool IsAvailableUpdate()
        {
            return m_pNaviagtor != null;
        }
    }
}
