using System.Collections.Generic;

namespace BrineVo
{
    public partial class ForeignWordManagerProxy
    {
        /// <summary>
        /// The fields of every match, GetSectorSize fields per entry; see IsValidSearch.
        /// </summary>
        public unsafe List<string> GetSearchResult(string keyword, int option)
        {
            std.StringVector result = default(std.StringVector);
            fixed (char* text = keyword)
            {
                m_Native->Search((ushort*)text, option, &result);
            }
            List<string> list = std.StringVector.Items(&result);
            std.StringVector.Destroy(&result);
            return list;
        }
    }
}
