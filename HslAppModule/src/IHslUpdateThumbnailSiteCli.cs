/*
 * Declares what a thumbnail updater asks of a page source: images as raw IntPtr values, page
 * indexes looked up from string guids, per-page bool flags marshalled as one byte, and tooltip,
 * transition-time and image-path strings.
 */
using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The page data a thumbnail updater reads from a view, preview or presenter.
    /// </summary>
    public interface IHslUpdateThumbnailSiteCli
    {
        IntPtr GetThumbnailImage(int pageIndex);
        /// <summary>
        /// The size is taken as a boxed ValueType, so the signature does not fix which struct type
        /// it holds.
        /// </summary>
        IntPtr GetThumbnailImage(int pageIndex, ValueType size);
        IntPtr GetCacheThumbnailImage(int pageIndex);
        int GetPageIndex(string pageGuid);
        int GetMasterPageIndex(string pageGuid);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsDelayLoad(int pageIndex);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsAnimationTransition(int pageIndex);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsHideSlide(int pageIndex);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsEditedSlide(int pageIndex);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsPreserveMaster(int pageIndex);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsAvailableUpdate();
        string GetThumbnailTooltip(int pageIndex);
        string GetAutoTransitionTime(int pageIndex);
        string GetThumbnailImagePath(int pageIndex);
    }
}
