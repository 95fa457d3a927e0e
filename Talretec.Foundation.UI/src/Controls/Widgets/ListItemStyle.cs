namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// How a List draws its items.
    /// </summary>
    public enum ListItemStyle
    {
        BottomText,
        LauncherBottomText,
        IconOnly,
        TextOnly,
        IconText,
        FreeIconText,
        IconTextDesc,
        CheckableTextOnly,
        Translation,
        Command,
    }
}
