namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// What dragging a time line bar does: move it, or stretch its start or end.
    /// </summary>
    public enum TimeLineAction
    {
        Move,
        StretchStart,
        StretchEnd,
    }
}
