namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Unit of the time line ruler's marks.
    /// </summary>
    public enum TimeLineViewLevel
    {
        Milliseconds,
        Seconds,
        Minutes,
        Hours,
        Days,
        Weeks,
        Months,
        Years,
    }
}
