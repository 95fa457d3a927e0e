namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// How a ListView draws its items.
    /// </summary>
    public enum ListViewItemStyle
    {
        BottomText,
        IconOnly,
        TextOnly,
        IconText,
        CheckableIconText,
        Content,
        View,
        IconTextDesc,
        Title,
    }
}
