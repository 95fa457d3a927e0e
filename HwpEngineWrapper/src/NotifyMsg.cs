/*
 * Numbers the notifications the engine sends its frame about documents, links, fields, spell
 * checks, controls, the mouse and scrolling.
 */
namespace HwpEngineWrapper
{
    /// <summary>
    /// Notifications the engine sends the frame.
    /// </summary>
    public enum NotifyMsg
    {
        /// <summary>
        /// Values run from 1 to 13, so 0 matches no notification.
        /// </summary>
        NOTIFY_DOC_OPENED = 1,
        NOTIFY_DOC_SAVED = 2,
        NOTIFY_APP_QUIT = 3,
        NOTIFY_HYPERLINK_CLICKED = 4,
        NOTIFY_HYPERLINK_MODIFIED = 5,
        NOTIFY_FIELD_CLICKHERE_CLICKED = 6,
        NOTIFY_SPELLCHECK_COMPLETED = 7,
        NOTIFY_CTRL_INSERTED = 8,
        NOTIFY_CTRL_DELETED = 9,
        NOTIFY_CTRL_UPDATED = 10,
        NOTIFY_MOUSEDOWN = 11,
        NOTIFY_MOUSEUP = 12,
        NOTIFY_VIEW_SCROLLED = 13
    }
}
