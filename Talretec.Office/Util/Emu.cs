namespace Talretec.Office.Util
{
    /// <summary>
    /// English Metric Units, the logical unit of the drawing engines.
    /// </summary>
    public static class Emu
    {
        /// <summary>
        /// EMUs in one inch (12700 per point).
        /// </summary>
        public const int Length = 914400;
    }
}
