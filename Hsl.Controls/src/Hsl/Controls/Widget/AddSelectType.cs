namespace Hsl.Controls.Widget
{
    /// <summary>
    /// How a clicked page joins the selection; the engine reads the value as an int.
    /// </summary>
    public enum AddSelectType
    {
        None,
        Default,
        Shift,
        Ctrl,
    }
}
