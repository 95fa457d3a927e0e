/*
 * Integer bit flags, one power of two per kind of frame object tab, so kinds can be combined with
 * OR and tested with AND.
 */
namespace Hsl.Define
{
    internal static class HslFrameObjectTabDef
    {
        /// <summary>
        /// Bit 0; for example, Chart | Table gives 2 | 32 = 34.
        /// </summary>
        public const int VTChart = 1;
        public const int Chart = 1 << 1;
        public const int Wordshop = 1 << 2;
        public const int Video = 1 << 3;
        public const int Audio = 1 << 4;
        public const int Table = 1 << 5;
        public const int Picture = 1 << 6;
        public const int Shape = 1 << 7;
        public const int Diagram = 1 << 8;
        public const int PictureBackgroundRemoval = 1 << 9;
    }
}
