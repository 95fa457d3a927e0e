namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Icon of a time line bar's play button. none is a bar without one: an effect or trigger bar.
    /// </summary>
    public enum ButtonIconType
    {
        none,
        media_play,
        media_pause,
    }
}
