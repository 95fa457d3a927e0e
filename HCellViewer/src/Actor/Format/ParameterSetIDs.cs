namespace Hcl.Actor.Format
{
    /// <summary>
    /// Ids of parameter sets that actors build themselves, grouped by the part that owns them.
    /// </summary>
    internal static class ParameterSetIDs
    {
        /// <summary>
        /// Sets of the chart's own text (titles, labels).
        /// </summary>
        public static class Author
        {
            public const int Text = 41985;
        }
    }
}
