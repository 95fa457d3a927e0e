namespace Talretec.Controls.Frameworks
{
    /// <summary>
    /// Update flags of the framework itself for Framework.Update; the apps' own updater flags use
    /// the lower bits (see the apps' *UpdaterFlag classes).
    /// </summary>
    public static class FrameworkUpdateFlags
    {
        /// <summary>
        /// The frame's layout changed (items added, removed or moved).
        /// </summary>
        public const int Layout = 0x10000000;
    }
}
