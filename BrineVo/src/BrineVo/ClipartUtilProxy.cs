/*
 * Starts the native key search for a process id, reporting success only when the result is 1.
 */
namespace BrineVo
{
    public class ClipartUtilProxy
    {
        public static bool InitKeySearch(int pid)
        {
            return NativeMethods.KeySearch_Init(pid) == 1;
        }
    }
}
