using System.Collections.Generic;

namespace BrineVo
{
    public partial class HanjaDicManagerProxy
    {
        /// <summary>
        /// Searches the meanings of a hangul/hanja pair. The result fields are appended to
        /// searchResultSectors when it is given (GetSectorSize fields per entry); the native count
        /// is returned.
        /// </summary>
        public unsafe int SearchMeaning(string hangulKeyword, string hanjaKeyword, List<string> searchResultSectors)
        {
            std.StringVector result = default(std.StringVector);
            int count;
            fixed (char* hangul = hangulKeyword, hanja = hanjaKeyword)
            {
                count = NativeMethods.HanjaDicManager_SearchMeaning(m_Native, (ushort*)hangul, (ushort*)hanja, &result);
            }
            if (searchResultSectors != null)
            {
                searchResultSectors.AddRange(std.StringVector.Items(&result));
            }
            Module1.beb(&result);
            return count;
        }

        /// <summary>
        /// The first meaning field of the search, or null when nothing is found.
        /// </summary>
        public string GetSearchMeaning(string hangulKeyword, string hanjaKeyword, List<string> searchResultSectors)
        {
            List<string> sectors = searchResultSectors ?? new List<string>();
            int first = sectors.Count;
            if (this.SearchMeaning(hangulKeyword, hanjaKeyword, sectors) <= 0 || sectors.Count <= first)
            {
                return null;
            }
            return sectors[first];
        }
    }
}
