/*
 * Declares a callback interface whose bool arguments and results are all marshalled as one byte
 * (U1), not as the default four-byte Win32 BOOL, so native callers must pass and read that size.
 */
using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The show preview window callbacks of the native preview frame.
    /// </summary>
    public interface IHslShowPreviewSiteCli
    {
        void ShowView([MarshalAs(UnmanagedType.U1)] bool isShow);
        void SetFixed([MarshalAs(UnmanagedType.U1)] bool isFixed);
        void SyncPage(int pageIndex);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsShowFrame();
        void SetWindowPos(int left, int top, int width, int height);
        [return: MarshalAs(UnmanagedType.U1)]
        bool ExecuteAction(int actionID, BriraTor.TalretecParameterSet set);
    }
}
