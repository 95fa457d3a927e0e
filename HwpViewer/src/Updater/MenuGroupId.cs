namespace Hwp.Updater
{
    /// <summary>
    /// Engine action ids of status bar items that stand for a group rather than one command.
    /// </summary>
    internal enum MenuGroupId
    {
        /// <summary>
        /// The add-on loading indicator (count of loaded add-on modules).
        /// </summary>
        AddOnLoadingIndexor = 0x9F01,
    }
}
