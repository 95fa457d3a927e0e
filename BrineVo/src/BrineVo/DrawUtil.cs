namespace BrineVo
{
    public class DrawUtil
    {
        /// <summary>
        /// Whether the engine may load the file at path, that is, the import filter for its type
        /// is not turned off by the security policy.
        /// </summary>
        public static unsafe bool IsImageFilterEnabled(string path)
        {
            fixed (char* p = path)
            {
                return Module1.DrawUtilIsImageFilterEnabled((ushort*)p);
            }
        }
    }
}
