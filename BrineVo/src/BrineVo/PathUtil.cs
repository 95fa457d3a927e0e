using AlbeNia;

namespace BrineVo
{
    /// <summary>
    /// Paths with the engine's ${...} folder placeholders.
    /// </summary>
    public class PathUtil
    {
        public static unsafe string PathToAbsolute(string path)
        {
            fixed (char* text = path)
            {
                return MarshalUtil.ToNetString(NativeMethods.PathUtil_PathToAbsolute((ushort*)text));
            }
        }
    }
}
