namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// How many items a List lets the user select.
    /// </summary>
    public enum ListSelectionMode
    {
        Single,
        Multiple,
        Extended,
        Disable,
    }
}
