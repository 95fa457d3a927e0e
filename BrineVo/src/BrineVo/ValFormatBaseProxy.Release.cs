using TalretecOfficeUtil;

namespace BrineVo
{
    public partial class ValFormatBaseProxy
    {
        /// <summary>
        /// Frees the native format base, if any; the pointer is cleared so a second call does
        /// nothing.
        /// </summary>
        unsafe void EmptyImplementEx()
        {
            if (valFormatBase != null)
            {
                Module1.delete(valFormatBase, (uint)sizeof(CValFormatBase));
                valFormatBase = null;
            }
        }
    }
}
