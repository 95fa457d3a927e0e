namespace Hcl.Updater.Data
{
    /// <summary>
    /// Item indexes of the pivot table layout with a meaning of their own.
    /// </summary>
    internal static class Define
    {
        /// <summary>
        /// The position of the values pseudo-field (the data functions) among the row or column
        /// fields; -1 stands for no item.
        /// </summary>
        public const int FUNC_INDEX = -2;
    }
}
