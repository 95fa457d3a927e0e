
/*
 * Declares the delegate signatures for the thumbnail view control's events. Each takes the sender
 * plus a dedicated event-args type, and the class holds nothing else.
 */
namespace Hsl.Controls.Widget
{
    public class HslThumbnailViewCtrlEvent
    {
        #region Delegates
        public delegate void SectionExpandedHandler(object sender, HslSectionExpandedEventArgs e);
        public delegate void SelectSlideSectionHandler(object sender, HslSelectSlideSectionEventArgs e);
        public delegate void AddSelectPageHandler(object sender, HslAddSelectPageEventArgs e);
        public delegate void ActionHandler(object sender, HslActionEventArgs e);
        public delegate void InsertCursorHandler(object sender, HslInsertCursorEventArgs e);
        public delegate void ContextMenuHandler(object sender, HslContextMenuEventArgs e);
        public delegate void MoveItemHandler(object sender, HslMoveItemEventArgs e);
        /// <summary>
        /// Shares HslMoveItemEventArgs with MoveItemHandler, so section moves and item moves carry
        /// the same argument type.
        /// </summary>
        public delegate void MoveSectionItemHandler(object sender, HslMoveItemEventArgs e);
        public delegate void PreviewAnimationHandler(object sender, HslPreviewAnimationEventArgs e);
        #endregion
    }
}
