namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The places of a document colour scheme: dark and light text and background colours, six
    /// accents and the link colours, in scheme order.
    /// </summary>
    public enum ColorSchemeStyle
    {
        dk1,
        lt1,
        dk2,
        lt2,
        accent1,
        accent2,
        accent3,
        accent4,
        accent5,
        accent6,
        hlink,
        folHlink,
    }
}
