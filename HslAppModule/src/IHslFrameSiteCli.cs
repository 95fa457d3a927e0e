/*
 * Declares the calls a native frame makes into its window host: window state, per-layout set-up
 * and saving, splitters, rehearsal toolbars, preview, presenter, web and recording show windows,
 * captions, focus, timers, progress and cache resets. Each bool parameter and return value is
 * marshalled as UnmanagedType.U1, a single byte, so both sides agree on a one-byte bool. Window
 * handles come back as raw IntPtr values.
 */
using System;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    /// <summary>
    /// The frame window callbacks of a native frame: window state, layouts, splitters, slide-show frames, captions, timers and progress.
    /// </summary>
    public interface IHslFrameSiteCli
    {
        void ShowWindow([MarshalAs(UnmanagedType.U1)] bool isShow);
        void Activate();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsActivate();
        void Destroy();
        /// <summary>
        /// The result is a one-byte bool. The same int layoutType key is also used by
        /// SetActiveLayout, UpdateLayout, SetThumbnailViewWidth, IsRestoreLayout and RestoreLayout.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool InitLayout(int layoutType, [MarshalAs(UnmanagedType.U1)] bool isAttach);
        void SetActiveLayout(int layoutType, [MarshalAs(UnmanagedType.U1)] bool isRTLView);
        void UpdateLayout(int layoutType, [MarshalAs(UnmanagedType.U1)] bool isRTLView);
        void SetCurrentFrameNoActivate();
        void SetThumbnailViewWidth(int layoutType, int width);
        void SerializeLayout([MarshalAs(UnmanagedType.U1)] bool isSave);
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsRestoreLayout(int layoutType);
        void RestoreLayout(int layoutType);
        void ResetLayout([MarshalAs(UnmanagedType.U1)] bool isInit);
        /// <summary>
        /// The vert flag picks the splitter, and its position travels as a float ratio;
        /// GetSplitterRatio takes the same vert flag to pick the splitter it reads.
        /// </summary>
        void OnChangedSplitter([MarshalAs(UnmanagedType.U1)] bool vert, float ratio);
        float GetSplitterRatio([MarshalAs(UnmanagedType.U1)] bool vert);
        void ToggleShowHideNoteTextView();
        [return: MarshalAs(UnmanagedType.U1)]
        bool ShowRehearsalToolbar([MarshalAs(UnmanagedType.U1)] bool isShow, [MarshalAs(UnmanagedType.U1)] bool isRehearsal);
        [return: MarshalAs(UnmanagedType.U1)]
        bool MoveRehearsalToolbar(int left, int top, [MarshalAs(UnmanagedType.U1)] bool isRehearsal);
        void NotifyAttachDocTemplate();
        [return: MarshalAs(UnmanagedType.U1)]
        bool ProcessShortCut(int mode, int nChar, int scanCode);
        /// <summary>
        /// The int timerKey names the timer, so StopTimer must be given the same key to end it; the
        /// bool result reports whether it started.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool StartTimer(int timerKey, int period);
        void StopTimer(int timerKey);
        /// <summary>
        /// Each show window below has a Create member with a matching Destroy member: preview,
        /// presenter, web show and record show.
        /// </summary>
        void CreateShowPreview([MarshalAs(UnmanagedType.U1)] bool bRTL, [MarshalAs(UnmanagedType.U1)] bool bFixed);
        void DestroyShowPreview();
        void CreatePresentator([MarshalAs(UnmanagedType.U1)] bool isRTLView);
        void DestroyPresentator();
        /// <summary>
        /// The rectangle is passed as four edge ints, and the result is a raw window handle, like
        /// GetWebShowHandle's.
        /// </summary>
        IntPtr ShowPresenterFrame(int left, int top, int right, int bottom);
        void CreateWebShowFrame(int showMode, int left, int top, int right, int bottom);
        void DestroyWebShowFrame();
        void SetWebShowFrameCaption(string caption);
        void CreateRecordShowFrame(int showMode, int left, int top, int right, int bottom, [MarshalAs(UnmanagedType.U1)] bool isRTLView);
        void DestroyRecordShowFrame();
        void ExecuteShowFinishByDispatcher();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsShowContextMenu();
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsOpenAnimationDialog();
        void UpdateToolboxObjectTab(int type, int showTabs, [MarshalAs(UnmanagedType.U1)] bool isSelect);
        void SetCaption(string caption);
        void SetAppCaption(string caption);
        void SetFocusNextView();
        void SetFocusPrevView();
        void ProgressStatus(int value, string text);
        void ResetPropertyCache();
        void ResetBackgroundPropertyCache();
        void UpdateTranslateData(int shapeID);
        IntPtr GetWebShowHandle();
    }
}
