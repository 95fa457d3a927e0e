namespace Hsl.Controls
{
    /// <summary>
    /// Kind of a tab stop.
    /// </summary>
    public enum UserTabType
    {
        None,
        Left,
        Center,
        Right,
        Decimal,
    }
}
