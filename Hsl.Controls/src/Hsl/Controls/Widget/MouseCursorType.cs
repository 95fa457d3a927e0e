namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Cursor asked of the site while dragging; the values are the site's cursor numbers (none, copy, move, no drop).
    /// </summary>
    public enum MouseCursorType
    {
        None = 0,
        CopyMoveCur = 1,
        MoveCur = 2,
        NoDropCur = 3,
    }
}
