/*
 * CMathDataSet holds an untyped native pointer given at construction and returns it unchanged;
 * MathEditorProxy has only an empty constructor.
 */
using AlbeNia;
using TalretecOfficeUtil;

namespace BrineVo
{
    public class CMathDataSet
    {
        unsafe void* m_Native;

        unsafe public CMathDataSet(void* native)
        {
            m_Native = native;
        }
        unsafe public void* GetNative()
        {
            return m_Native;
        }
    }

    public class MathEditorProxy
    {
        public MathEditorProxy()
        {
        }
    }

}
