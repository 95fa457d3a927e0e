using AlbeNia;

namespace HslAppModule
{
    public partial class HslBasePath
    {
        /// <summary>
        /// Makes a new, unused path in the temporary folder: prefix, then a number (from
        /// uniqueNumber on), then the extension, as the native temp-path helper does.
        /// </summary>
        public static unsafe string HslMakePathTemp(string prefix, int uniqueNumber, string extension)
        {
            fixed (char* prefixPtr = prefix, extensionPtr = extension)
            {
                return MarshalUtil.ToNetString(Module1.HslMakePathTemp((ushort*)prefixPtr, uniqueNumber, (ushort*)extensionPtr));
            }
        }
    }
}
