/*
 * Declares what a view layout must support: applying its frame with a right-to-left flag, moving
 * focus among views, saving or restoring layout state, reacting to resize and idle events, and
 * handling raw mouse-wheel messages.
 */
namespace Hsl.Layout
{
    public interface IHslViewLayout
    {
        void SetActiveLayout(bool isRTLView);
        void UpdateLayoutFrame(bool isRTLView);
        void UpdateSizeLayout();
        void SetThumbnailViewWidth(double width);
        void SetFocusEditorView();
        void SetFocusActiveView();
        void Serialize(bool isSave);
        bool IsRestoreLayout();
        void RestoreLayout();
        void DestroyMediaController();
        void InvalidateView();
        void ChangedSkin();
        void SetFocusNextView();
        void SetFocusPrevView();
        object GetView(int viewStyle);
        System.Windows.Point GetScrollDevicePos(int pageIndex);
        void OnIdle();
        bool OnEnterSizeMove();
        /// <summary>
        /// The handled flag is passed by reference so the layout can mark the wheel message as
        /// consumed.
        /// </summary>
        void OnMouseWheel(int msg, System.IntPtr wParam, System.IntPtr lParam, ref bool handled);
        void ResizingStarted();
        void ResizingCompleted();
        void ResizingDelta();
        void ToggleShowHideNoteTextView();
        bool IsShowSlideNoteTextView();
    }
}
