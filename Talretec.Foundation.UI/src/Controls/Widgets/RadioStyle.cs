namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// How a Radio draws its caption and image.
    /// </summary>
    public enum RadioStyle
    {
        None,
        BottomText,
        IconOnly,
    }
}
