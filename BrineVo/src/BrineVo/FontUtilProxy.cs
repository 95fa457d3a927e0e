/*
 * Forwards the add-in font usability check to native code and returns its answer.
 */
namespace BrineVo
{
    public class FontUtilProxy
    {
        public static bool IsUsableAddInFont()
        {
            return NativeMethods.FontUtil_IsUsableAddInFont();
        }
    }
}
