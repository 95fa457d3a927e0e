namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A change applied to a base colour; the numbers follow the document engines' effect list.
    /// </summary>
    public enum ColorEffectType
    {
        Tint,
        Shade,
        Luminance,
    }
}
