/*
 * Declares the scrollbar contract a view host implements: setting content and page extents, moving
 * and reading positions, and querying limits, viewport size and visibility, mostly for the one
 * scrollbar chosen by the bar argument.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    // INTERFACE for BrineVo
    public interface IHslViewScrollSiteCli
    {
        // on HslViewScrollSite
        void SetScrollSize(Int32 totalX, Int32 totalY, Int32 pageX, Int32 pageY);
        void ResetScrollSize(Int32 totalX, Int32 totalY, Int32 pageX, Int32 pageY);
        void ResetScrollPos(Int32 index);
        void ResetScrollPos();
        Int32 GetScrollLimit(Int32 bar);
        Int32 GetScrollMin(Int32 bar);
        Int32 GetViewportSize(Int32 bar);
        /// <summary>
        /// U1 marshals the bool result as one byte instead of the default four-byte interop
        /// boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsEnableScrollbar(Int32 bar);
        void SetScrollPos(Int32 bar, Int32 pos);
        Int32 GetScrollPos(Int32 bar);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsVisibleScrollbar(Int32 bar);
        Size GetScrollSize(Int32 bar);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsAlwaysShowScrollBar(Int32 bar);
        Int32 GetTrackPos(Int32 bar);
    }
}
