namespace Hcl.Updater.File
{
    /// <summary>
    /// Ids of the application properties the save-to-cloud updaters read.
    /// </summary>
    internal static class PropertyType
    {
        /// <summary>Whether saving to a cloud storage is offered; the other cloud services share it.</summary>
        public const uint SUPPORT_DROPBOX = 150;
    }
}
