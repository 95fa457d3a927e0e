namespace HwordAppModule
{
    /// <summary>
    /// Window messages the engine view posts to its frame, their sub ids, and the native results.
    /// </summary>
    public static class HwordEventDefine
    {
        /// <summary>
        /// Messages from the engine (WM_USER + 0x100 upward).
        /// </summary>
        public enum WM_HWORD_EVENT_ID
        {
            WM_HWORD_EVENT_CLOSE_DOCUMENT = 0x0500,
            WM_HWORD_EVENT_RULLER_NOTI,
            WM_HWORD_EVENT_CLOSE,
            WM_HWORD_EVENT_DROPFILES,
            WM_HWORD_EVENT_MOUSE,
            WM_HWORD_EVENT_VIEWER_MSG,
            WM_HWORD_EVENT_CB_ERROR,
            WM_HWORD_EVENT_ACTION,
            WM_HWORD_EVENT_KEYMESSAGE,
        }

        /// <summary>
        /// Sub ids of WM_HWORD_EVENT_MOUSE.
        /// </summary>
        public enum WM_HWORD_EVENT_MOUSE_MESSAGE_ID
        {
            WM_HWORD_EVENT_MOUSE_MESSAGE_MOUSEENTER = 1,
            WM_HWORD_EVENT_MOUSE_MESSAGE_LRBUTTONDOWN,
        }

        /// <summary>
        /// What a native message handler returns.
        /// </summary>
        public enum NativeRet
        {
            NATIVE_FUNC_FAIL = 0,
            NATIVE_FUNC_SUCCESS = 1,
        }
    }
}
