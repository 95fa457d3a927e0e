namespace Talretec.Util
{
    using System.Text;

    /// <summary>
    /// Turns printf-style string table formats ("%s", "%d", "%%") into .NET composite formats.
    /// </summary>
    public static class StringFormatConverter
    {
        private const string Conversions = "sdiufxXcgeE";
        private const string FlagsAndWidth = "-+ #0123456789.l";

        /// <summary>
        /// "%sx%s" gives "{0}x{1}"; braces are escaped. Null when format is null or holds a '%'
        /// that starts no known conversion.
        /// </summary>
        public static string ToCSharpFormat(string format)
        {
            if (format == null)
            {
                return null;
            }

            StringBuilder result = new StringBuilder();
            int argIndex = 0;
            for (int i = 0; i < format.Length; ++i)
            {
                char c = format[i];
                if (c == '{' || c == '}')
                {
                    result.Append(c).Append(c);
                }
                else if (c != '%')
                {
                    result.Append(c);
                }
                else if (i + 1 < format.Length && format[i + 1] == '%')
                {
                    result.Append('%');
                    ++i;
                }
                else
                {
                    int j = i + 1;
                    while (j < format.Length && FlagsAndWidth.IndexOf(format[j]) >= 0)
                    {
                        ++j;
                    }

                    if (j >= format.Length || Conversions.IndexOf(format[j]) < 0)
                    {
                        return null;
                    }

                    result.Append('{').Append(argIndex++).Append('}');
                    i = j;
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Formats the arguments with the converted format; the format itself when it cannot be
        /// converted.
        /// </summary>
        public static string ToCSharpFormat(string format, params object[] args)
        {
            string cSharpFormat = ToCSharpFormat(format);
            return cSharpFormat != null ? string.Format(cSharpFormat, args) : format;
        }
    }
}
