namespace Hsl.Controls.Widget
{
    /// <summary>
    /// What a mouse move does in the animation list.
    /// </summary>
    public enum MouseMoveStyle
    {
        Default,
        Selection,
        Drag,
    }
}
