namespace HwordDefine
{
    /// <summary>
    /// How a colour parameter set gives its colour.
    /// </summary>
    public enum ColorType
    {
        ColorTypeAuto = 0,
        ColorTypeRGB = 1,
        ColorTypeScheme = 2,
        ColorTypeSystem = 3,
    }
}
