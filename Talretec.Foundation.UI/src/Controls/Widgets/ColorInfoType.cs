namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Whether a ColorInfo holds a fixed colour or a place in the document's colour scheme.
    /// </summary>
    public enum ColorInfoType
    {
        Argb,
        ColorSchemeStyle,
    }
}
