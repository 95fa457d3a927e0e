namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The kind of main menu tab: a fixed tab, a case tab shown with its context, or an object tab.
    /// </summary>
    public enum MainMenuItemStyle
    {
        Normal,
        Case,
        CaseFixed,
        Object,
        ObjectLeft,
        ObjectRight,
        User,
        Standard,
        DirectAppear,
        DirectBack,
        DirectFront,
        ChartDesignTool,
        ChartFormatTool,
        PictureEditTool,
    }
}
