namespace Hcl.Updater.Tool
{
    /// <summary>
    /// Ids of the application properties the tool updaters read.
    /// </summary>
    internal static class PublicConstants
    {
        /// <summary>The launcher version; absent when no launcher is installed.</summary>
        public const uint HCL_APROPPTY_LAUNCHER_VER = 137;
    }
}
