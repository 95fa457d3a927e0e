using System.Collections.Generic;

namespace Hcl.Define
{
    /// <summary>
    /// Paper sizes of the page setup: the paper numbers (the printer's DMPAPER_* values) behind the
    /// rows of the paper-size list, and the image each row shows.
    /// </summary>
    public static class HclPageDef
    {
        /// <summary>
        /// The paper number of each row of the paper-size list, in row order. PaperSizeListUpdater
        /// fills it with the list; the paper-size actor reads the number of the chosen row.
        /// </summary>
        public static class PaperNumberList
        {
            public static List<int> list = new List<int>();

            /// <summary>
            /// The paper number of the row at index, or 0 (no paper) when no such row is listed.
            /// </summary>
            public static int GetPaperNumber(int index)
            {
                if (index < 0 || index >= list.Count)
                {
                    return 0;
                }
                return list[index];
            }
        }

        /// <summary>
        /// Index of a paper's image in the IDD_PaperSize data source: one image for each common paper,
        /// image 0 for every other size.
        /// </summary>
        public static class PaperSizeImageUtil
        {
            // DMPAPER_LETTER, LEGAL, EXECUTIVE, A3, A4, A5, B4, B5 in image order from 1.
            private static readonly int[] paperNumbers = { 1, 5, 7, 8, 9, 11, 12, 13 };

            public static int GetPaperSizeImageIndex(int paperNumber)
            {
                int index = System.Array.IndexOf(paperNumbers, paperNumber);
                return index < 0 ? 0 : index + 1;
            }
        }
    }
}
