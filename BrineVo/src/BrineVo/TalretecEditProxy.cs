/*
 * Has only an empty constructor; it holds no state and wraps nothing.
 */
using TalretecOfficeUtil;

namespace BrineVo
{
    public class TalretecEditProxy
    {
        public TalretecEditProxy()
        {
        }
    }
}
