namespace Hsl.Controls
{
    /// <summary>
    /// Indent marker of the ruler.
    /// </summary>
    public enum IndentType
    {
        None,
        All,
        Space,
        Tab,
    }
}
