namespace Talretec.Controls
{
    /// <summary>
    /// Unit a spin or edit value is shown in.
    /// </summary>
    public enum UnitType
    {
        None,
        Milimeter,
        Centimeter,
        Inch,
        Pica,
        Pixel,
        Point,
        Geup,
        Angle,
        Percentage,
        Second,
        Character,
        Twip,
        Line,
        Time,
    }
}
