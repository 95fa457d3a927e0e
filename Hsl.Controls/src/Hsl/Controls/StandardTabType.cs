namespace Hsl.Controls
{
    /// <summary>
    /// Default tab stop marker of the ruler.
    /// </summary>
    public enum StandardTabType
    {
        None,
        Standard,
    }
}
