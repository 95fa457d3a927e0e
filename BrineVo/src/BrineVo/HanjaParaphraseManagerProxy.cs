using System.Collections.Generic;

namespace BrineVo
{
    public partial class HanjaParaphraseManagerProxy
    {
        /// <summary>
        /// Copies the native list into managed strings and frees the 12-byte vector, which the
        /// callers hand over.
        /// </summary>
        private unsafe List<string> GetConvertList(std.StringVector* list)
        {
            List<string> result = std.StringVector.Items(list);
            Module1.beb(list);
            Module1.delete(list, 12u);
            return result;
        }
    }
}
