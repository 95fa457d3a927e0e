/*
 * Static helpers that forward to native calls and return their unsigned results cast to int;
 * _TALRETEC_NOERROR is zero.
 */
namespace AlbeNia
{
    public class BaseUtil
    {
        public static int _TALRETEC_NOERROR = 0;

        static public int GetError()
        {
            return (int)Module1.TalretecGetError();
        }
        static public int GetMstMode()
        {
            uint m_EditingMode = Module1.TalretecGetMstMode();
            return (int)m_EditingMode;
        }
    }
}
