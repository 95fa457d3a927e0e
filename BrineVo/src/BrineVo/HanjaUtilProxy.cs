namespace BrineVo
{
    public partial class HanjaUtilProxy
    {
        /// <summary>
        /// Looks up the words of source that the hanja dictionary knows, up to count of them. On a
        /// match, result receives the converted text; the number of matches is returned.
        /// </summary>
        public static unsafe int SearchMatchWord(ref string result, string source, int count, InputHanjaType inputType)
        {
            std.WideString converted = default(std.WideString);
            int found;
            fixed (char* text = source)
            {
                found = NativeMethods.HanjaUtil_SearchMatchWord((ushort*)text, count, (int)inputType, &converted);
            }
            if (found > 0)
            {
                result = AlbeNia.MarshalUtil.ToNetString(new System.IntPtr(&converted));
            }
            return found;
        }
    }
}
