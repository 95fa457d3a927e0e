namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// How a Tab draws its item headers.
    /// </summary>
    public enum TabHeaderStyle
    {
        Default,
        Radio,
        Scroll,
    }
}
