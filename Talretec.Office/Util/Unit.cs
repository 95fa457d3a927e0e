namespace Talretec.Office.Util
{
    /// <summary>
    /// A logical length unit, given by how many of it make one inch (its "DPI"): 914400 for EMU,
    /// 7200 for the word processor's unit, 1440 for twips.
    /// </summary>
    public sealed class Unit
    {
        private Unit(int dpi)
        {
            Dpi = dpi;
        }

        /// <summary>
        /// Logical units per inch.
        /// </summary>
        public int Dpi { get; private set; }

        public static Unit Create(int dpi)
        {
            return new Unit(dpi);
        }
    }
}
