namespace Talretec.Foundation.UI.Addin
{
    using Talretec.Frame;

    /// <summary>
    /// Addin 단축키 관리자
    /// </summary>
    internal class AddinShortcutManager
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddinShortcutManager"/> class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        public AddinShortcutManager(FrameEngine engine)
        {
        }
    }
}
