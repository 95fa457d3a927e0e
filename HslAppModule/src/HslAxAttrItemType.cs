namespace HslAppModule
{
    /// <summary>
    /// The kind of value an ActiveX attribute item holds, as HslAxAttrItem.GetItemType maps the
    /// native type codes.
    /// </summary>
    public enum HslAxAttrItemType
    {
        None = 0,
        Int,
        Bool,
        String,
        Color,
        Enum,
        Font,
        Float,
        Picture,
    }
}
