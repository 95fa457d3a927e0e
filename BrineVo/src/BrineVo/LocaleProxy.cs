/*
 * Reads the negative-currency mode as an int at a fixed byte offset into the native locale object,
 * and also reads the registered locale ID.
 */
using TalretecOfficeUtil;

namespace BrineVo
{
    public class LocaleProxy
    {
        public static unsafe int GetNegCurMode()
        {
            return *(int*)((byte*)TalretecLocale.GetLocale() + 0x884);
        }
        public static unsafe int GetRegLocaleID()
        {
            TalretecLocale.GetLocale();
            return (int)TalretecLocale.GetLocaleID();
        }

    }
}
