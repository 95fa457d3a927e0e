namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// How a Combo draws its items.
    /// </summary>
    public enum ComboItemStyle
    {
        IconOnly,
        IconText,
        LargeIconText,
    }
}
