/*
 * Frees the native thesaurus; clearing the pointer makes later calls do nothing.
 */
using TalretecOfficeUtil;

namespace BrineVo
{
    public partial class DicThesaurusProxy
    {
        unsafe void NativeDispose()
        {
            if (m_NativePointer != null)
            {
                DicHanThesaurus.Delete(m_NativePointer);
                m_NativePointer = null;
            }
        }
    }
}
