namespace Talretec.Controls
{
    /// <summary>
    /// What made a command run: the kind of widget or event, a preview, or a chat command.
    /// </summary>
    public enum CommandType
    {
        None,
        Button,
        Check,
        ToolBar,
        Changing,
        Changed,
        SelectionChanged,
        HoverChanged,
        HoverOutChanged,
        Done_Click,
        Previous,
        CHATCOMMAND,
        MENUITEM,
        Ctx,
        CtxMenu,
        Trigger,
        Left,
        Right,
        Changed2,
        ExpandUp,
        ExpandDown,
        MouseCapturedExpandUp,
        MouseCapturedExpandDown,
        ExpandStateChange,
        CollapseStateChange,
        DoneCommentText,
        DoneCommentReply,
        CommentRemoveRequest,
    }
}
