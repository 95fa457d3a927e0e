namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Kinds of advertisement pages a WebViewAD shows.
    /// </summary>
    public static class WebViewADUtil
    {
        /// <summary>
        /// The start screen advertisement of each viewer.
        /// </summary>
        public enum AdType
        {
            None,
            AdScreenHwpViewer,
            AdScreenHwordViewer,
            AdScreenHcellViewer,
            AdScreenMelvanorViewer,
        }
    }
}
