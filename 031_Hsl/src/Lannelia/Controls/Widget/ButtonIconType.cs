namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Icon of a time line bar's play button.
    /// </summary>
    public enum ButtonIconType
    {
        media_play,
        media_pause,
    }
}
