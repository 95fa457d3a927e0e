/*
 * Defines the kinds of view update and the interface a view implements to repaint regions, rebuild
 * or switch pages, and refresh previews and thumbnails.
 */
using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// Values are sequential codes, not bit flags: TrackingChanged (3) equals
    /// DocumentChanged|SelectChanged (1|2), so combining them gives a different state.
    /// </summary>
    public enum ViewUpdateState
    {
        None = 0x00000000,
        DocumentChanged = 0x00000001,
        SelectChanged = 0x00000002,
        TrackingChanged = 0x00000003,
        TableCellSelectChanged = 0x00000004,
        StateEditorBounds = 0x00000005,
        ViewInvalidate = 0x00000006,
        PageSelectChanged = 0x00000007,
        eUpdateScreenPage = 0x00000008,
        eUpdateView = 0x00000009,
        /// <summary>
        /// An alias that shares the value 6, so Enum.ToString on 6 may return either name.
        /// </summary>
        CALLONERASE = ViewInvalidate,
    }

    // INTERFACE for BrineVo
    public interface IHslViewUpdateCli
    {
        // on HslView
        void Update(ViewUpdateState state, Int32 left, Int32 top, Int32 width, Int32 height, [MarshalAs(UnmanagedType.U1)] bool isErase);
        void UpdateResetPage([MarshalAs(UnmanagedType.U1)] bool isAsync, [MarshalAs(UnmanagedType.U1)] bool isNotInvalidate);
        void UpdateChangePage([MarshalAs(UnmanagedType.U1)] bool isReDraw);
        void UpdateLivePreview();
        void UpdateThumbnailPage(Int32 index);
    }
}
