namespace Hsl.Controls
{
    /// <summary>
    /// Look of the ruler.
    /// </summary>
    public enum RulerStyle
    {
        RulerStyleNone,
        Single,
        RulerStyleVert,
    }
}
