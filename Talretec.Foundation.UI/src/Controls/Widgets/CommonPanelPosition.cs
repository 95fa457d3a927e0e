namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Where a common panel sits next to its content.
    /// </summary>
    public enum CommonPanelPosition
    {
        Bottom,
        Top,
        Right,
    }
}
