namespace Hcl
{
    /// <summary>
    /// Update flags of the app's commands.
    /// </summary>
    internal static class HclUpdateFlag
    {
        /// <summary>
        /// Every update: an updater with this flag, or an update asked with it, always runs.
        /// </summary>
        public const int AllUpdate = -1;
    }
}
